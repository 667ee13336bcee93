/*
 * Defines an abstract permission pair that ties a "What" entity to an optional "When" entity, with
 * area flags (arm, disarm, grant access) and door flags (entry, exit, two badge control) stored as
 * columns. Assigning What through this class on a new pair resets the flags or turns them on to
 * suit the entity kind. The same kind tests decide which flags count when two pairs are compared
 * for equivalence. A pair is shown three ways: a readable sentence from ToString, a compact cached
 * code from GetSQLCompatibleDescription, and SQL text from a static helper that builds the same
 * compact code for each matching row in the database. The compact code and the SQL share the label
 * helpers, so their wording matches.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Linq;
using System.Text;
using static IXLAVO.Util.Extensions;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayNameAttribute("Permission", "Permissions")]
    public abstract partial class PermissionQPair : QPair  
    {
		#region Constructors

		protected PermissionQPair()
		{
		}

		#endregion

		#region Column Properties

        /// <summary>
        /// The property hides the base What with new, so the defaults logic runs only when the pair
        /// is reached through a PermissionQPair-typed reference. Assignments made through a QPair
        /// reference go straight to base.What. The setter reads the old value before storing the
        /// new one, because the defaults depend on the kind the pair is changing from.
        /// </summary>
        [IRDescription("Select the entity to be used as the “What” for this Permission.")]
        [IRDisplayName("What")]
        [TypeFilter(typeof(PermissionGroup), typeof(DoorList), typeof(AreaList), typeof(MenuGroup), typeof(Door), typeof(Area), typeof(Locker), typeof(LockerBank), typeof(LiftCar), typeof(LiftCarList), typeof(LiftFloor), typeof(LiftFloorList))]
        public new Entity What
        {
            get { return base.What; }
            set
            {
                CalculateDefaultsOnWhatChange(base.What, value);
                base.What = value;
            }
        }

        /// <summary>
        /// As an overriding auto-property, this keeps its value in a field of this class, and any
        /// reads of When go through it.
        /// </summary>
        [IRDisplayName("When")]
        [IRDescription("If the “What” entity selected is not “Always” allowed, you will need to select a “When” entity.")]
        public override Entity When
        {
            get;
            set;
        }
        
        
        [IRDescription("On control (Arm) allowed.")]
		[Column()]
		[IRDisplayName("Arm Area")]
		public bool Arm
        {
            get;
            set;
        }
        
        
        [IRDescription("Off  control (Disarm) allowed.")]
		[Column()]
		[IRDisplayName("Disarm Area")]
		public bool Disarm
        {
            get;
            set;
        }
        
        
		[IRDisplayName("Grant Access To Area")]
		[Column()]
        [IRDescription("Allow a User to gain entry through a Door into an Area that is allowed, regardless of whether the Door is allowed.")]
        public bool GrantAccess
        {
            get;
            set;
        }
        
        
		[IRDisplayName("Entry Permitted")]
		[IRDescription("Access via an Entry Reader is permitted.")]
		[Column()]
		public bool DoorEntryPermitted
        {
            get;
            set;
        }

		[IRDisplayName("Exit Permitted")]
		[Column()]
		[IRDescription("Access via an Exit Reader is permitted.")]
		public bool DoorExitPermitted
        {
            get;
            set;
        }

		[IRDisplayName("2 Badge Control")]
		[Column()]
		[IRDescription("2 Badge Control is permitted for this door.")]
		public bool TwoBadgeControl
        {
            get;
            set;
		}

        #endregion

        /// <summary>
        /// When takes priority over Invert: a pair with any When is Variable, even if Invert is
        /// set. Only a pair with no When is split by Invert, into Never (inverted) or Always.
        /// </summary>
        public virtual ConditionType GetConditionStatementType()
        {
            if (When != null) return ConditionType.Variable;
            if (Invert) return ConditionType.Never;
            return ConditionType.Always;
        }

		#region Method

		public bool HasAreaOptions()
        {
            return HasAreaOptions(What);
        }

        public bool HasDoorOptions()
        {
            return HasDoorOptions(What);
        }

        /// <summary>
        /// Area options exist only for an Area or an AreaList. A null entity gives false, so a pair
        /// without a What has neither area nor door options.
        /// </summary>
        private static bool HasAreaOptions(Entity what)
        {
            return what is Area || what is AreaList;
        }

        private static bool HasDoorOptions(Entity what)
        {
            return what is Door || what is DoorList;
        }

        /// <summary>
        /// This is called from the What setter before the new value is stored, so oldWhat is still
        /// the current entity.
        /// </summary>
        private void CalculateDefaultsOnWhatChange(Entity oldWhat, Entity newWhat)
        {
            // No default calculations if we are loading the pair from the DB.
            if (!IsNew()) return;

            // Leaving area kinds clears all three area flags. For example, a new pair changing
            // from Area to Door ends with Arm, Disarm and GrantAccess all false.
            if (!HasAreaOptions(newWhat)) // Not an area object
            {
                Arm = false;
                Disarm = false;
                GrantAccess = false;
            }
            else if (!HasAreaOptions(oldWhat) && HasAreaOptions(newWhat)) // We didn't have an Area Object before, but do now.
            {
                // The flags are switched on only when moving into an area kind. A move from Area
                // to AreaList keeps whatever Arm and Disarm already hold, and GrantAccess is never
                // turned on here.
                Arm = true;
                Disarm = true;
            }

            // Door flags follow the same rule separately, so one change of What can clear the area
            // flags and set the door flags in the same call.
            if (!HasDoorOptions(newWhat)) // Not a door object
            {
                DoorEntryPermitted = false;
                DoorExitPermitted = false;
                TwoBadgeControl = false;
            }
            else if (!HasDoorOptions(oldWhat) && HasDoorOptions(newWhat)) // We didn't have an Door Object before, but do now.
            {
                DoorEntryPermitted = true;
                DoorExitPermitted = true;
                TwoBadgeControl = true;
            }
        }

        /// <summary>
        /// Builds a SQL Server scalar expression that joins one compact code per matching
        /// permission row. Format slots are: 0 for the deleted-entity name, 1 for the table, 2 for
        /// the owner expression, 3 for the row's owner column, and 4 to 8 for the deny, when,
        /// always, never and invalid labels.
        /// </summary>
        internal static string BuildXmlPermissionSummarySql(string dbObjName, string description, string entityIdPropertyName)
        {
            // Adding the bit columns to 0 turns them into integers, so a sum other than zero means
            // at least one flag is set. FOR XML PATH joins the ", "-prefixed pieces in Target_ID,
            // Qualifier_ID order. STUFF(...,1,2,'') then strips the first two characters, which
            // are the leading ", ". An example piece is "Front Door <IO> (Always label)".
            return string.Format(@"^
                STUFF( ( 
		        Select ', ' 
			        + case when up.DenyTarget <> 0 then '{4}' + ' ' else '' end
			        + isnull(upWhat.name, '{0}') 
			        + case when (0 + up.Arm + up.Disarm + up.GrantAccess) <> 0 then ' <' 
														        + case when up.Arm         > 0 then 'A' else '' end
														        + case when up.Disarm      > 0 then 'D' else '' end
														        + case when up.GrantAccess > 0 then 'G' else '' end
														        + '>' else '' end
			        + case when (0 + up.DoorEntryPermitted + up.DoorExitPermitted) <> 0 then ' <' 
														        + case when up.DoorEntryPermitted > 0 then 'I' else '' end
														        + case when up.DoorExitPermitted  > 0 then 'O' else '' end
														        + '>' else '' end
			        + ' (' 
			        + case when upWhen.ID is null and up.InvertQualifier = 0  then '{6}'
					        when upWhen.ID is null and up.InvertQualifier <> 0 then '{7}'
					        when up.InvertQualifier = 0                        then '{5}' + ' ' + isnull(upWhen.name, '{0}') 
					        else '{5}' + ' ' + isnull(upWhen.name, '{0}') + ' ' + '{8}' 
				        end
			        + ')'
		        From {1} up 
		        left join entity upWhat on upWhat.ID = up.Target_ID 
		        left join entity upWhen on upWhen.ID = up.Qualifier_ID
		        Where {2} = up.{3} order by up.Target_ID, up.Qualifier_ID For XML Path('') ,TYPE
	        ).value('(./text())[1]','NVARCHAR(MAX)' ) , 1, 2, '')
            ",
            Entity.GetDeletedDisplayName(),
            dbObjName,
            description,
            entityIdPropertyName,
            GetDenyLabel(),
            GetWhenLabel(),
            GetAlwaysLabel(),
            GetNeverLabel(),
            GetIsInvalidLabel()
            );
        }

        #region SQL SPROC String(not used) 

        internal static string BuildStringAggPermissionSql(string dbObjName, string description, string entityIdPropertyName)
        {
            return string.Format(@"^(select STRING_AGG(a.r1, ',') 
                from (select STRING_AGG((case when up.DenyTarget then '{4}' || ' ' else '' end 
                            || coalesce(upWhat.name, '{0}')
                            || case when(up.Arm or up.Disarm or up.GrantAccess) then ' <'
                                || case when up.Arm   then 'A' else '' end
                                || case when up.Disarm  then 'D' else '' end
                                || case when up.GrantAccess  then 'G' else '' end
                                || '>' 
                            else '' end
                            || case when(up.DoorEntryPermitted or up.DoorExitPermitted) then ' <'
                                || case when up.DoorEntryPermitted  then 'I' else '' end
                                || case when up.DoorExitPermitted   then 'O' else '' end
                                || '>' 
                            else '' end
                            || ' (' 
                            || case when upWhen.ID is null and up.InvertQualifier = false  then '{6}'
                                    when upWhen.ID is null and up.InvertQualifier  then '{7}'
                                    when up.InvertQualifier = false then('{5}' || ' ' || coalesce(upWhen.name, '{0}'))
					           else '{5}' || ' ' || coalesce(upWhen.name, '{0}') || ' ' || '{8}'
                            end || ')'), ',') as r1
                From dbo.{1} up
                left join dbo.entity upWhat on upWhat.ID = up.Target_ID
                left join dbo.entity upWhen on upWhen.ID = up.Qualifier_ID
                Where {2} = up.{3} 
                GROUP BY up.Target_ID, up.Qualifier_ID
                order by up.Target_ID, up.Qualifier_ID) as a)",
            Entity.GetDeletedDisplayName(),
            dbObjName,
            description,
            entityIdPropertyName,
            GetDenyLabel(),
            GetWhenLabel(),
            GetAlwaysLabel(),
            GetNeverLabel(),
            GetIsInvalidLabel()
            );
        }

#endregion SQL SPROC String

        internal static string GetDenyLabel()
        {
            return TS.Translate("[DENY]");
        }

        internal static string GetWhenLabel()
        {
            return TS.Translate("when");
        }

        internal static string GetAlwaysLabel()
        {
            return TS.Translate("Always");
        }

        internal static string GetNeverLabel()
        {
            return TS.Translate("Never");
        }

        internal static string GetIsInvalidLabel()
        {
            return TS.Translate("is invalid");
        }

        // ReSharper disable once InconsistentNaming
        private string m_cachedSQLDescription = "!";
        /// <summary>
        /// The result is built on the first call and stored in the field. Later calls return the
        /// stored text, and nothing in this class resets it, so flag changes made after the first
        /// call do not appear in the result.
        /// </summary>
        public string GetSQLCompatibleDescription()
        {
            // "!" marks that no description has been built yet.
            if (m_cachedSQLDescription != "!") return m_cachedSQLDescription;

            var builder = new StringBuilder();
            if (Deny)
            {
                builder.AppendFormat("{0} ", GetDenyLabel());
            }
            // A missing What appears under the deleted-entity display name, the same as the isnull
            // fallback in the SQL.
            builder.Append((What == null ? Entity.GetDeletedDisplayName() : What.Name));
            // Area letters come in a fixed order, A then D then G. With Arm and GrantAccess set,
            // this appends "<AG>".
            if (Arm || Disarm || GrantAccess)
            {
                builder.AppendFormat("<{0}{1}{2}>", ((Arm)? "A" : ""), ((Disarm)? "D" : ""), ((GrantAccess)? "G" : ""));
            }
            if (DoorEntryPermitted || DoorExitPermitted)
            {
                builder.AppendFormat("<{0}{1}>", ((DoorEntryPermitted)? "I" : ""), ((DoorExitPermitted)? "O" : ""));
            }
            // This value is only used when When is set, so the deleted-name fallback here does not
            // reach the output.
            var whenName = (When == null ? Entity.GetDeletedDisplayName() : When.Name);
            builder.Append(" (");
            if (When == null)
            {
                builder.Append(Invert ? GetNeverLabel() : GetAlwaysLabel());
            }
            else
            {
                // Without Invert, the format has two slots, and string.Format ignores the unused
                // third argument, the invalid label.
                builder.AppendFormat(Invert ? "{0} {1} {2}" : "{0} {1}", GetWhenLabel(), whenName, GetIsInvalidLabel());
            }
            builder.Append(")");
            m_cachedSQLDescription = builder.ToString();
            return m_cachedSQLDescription;
        }

		/// <summary>
        /// We need to override IsEquivilentTo because a Permission
        /// should be considered different if other column values are different.
        /// </summary>
        public override bool IsEquivilentTo(QPair o)
        {
            // The shared base checks run first. A pair that passes them can still differ in its
            // flag columns.
            if (!base.IsEquivilentTo(o)) return false;

            if (!(o is PermissionQPair pqp)) return false;

            // Flags are compared only for the kinds that this pair's own What supports. Flags of
            // an unused kind are ignored, even if they differ.
            if (HasAreaOptions())
            {
                if (Arm != pqp.Arm || Disarm != pqp.Disarm || GrantAccess != pqp.GrantAccess) return false;
            }

            if (HasDoorOptions())
            {
                if (DoorEntryPermitted != pqp.DoorEntryPermitted || DoorExitPermitted != pqp.DoorExitPermitted || TwoBadgeControl != pqp.TwoBadgeControl) return false;
            }

            return true;
        }

        public override string ToString()
        {
            // A pair with no What shows as an empty string, whatever its flags are.
            if (What == null) return "";

            string whenString;
            // Invert switches between the "never" and "invalid" wording. When decides between the
            // constant phrase and the one that names When.
            if (Invert)
            {
                whenString = (When == null) ? TS.Translate("NEVER") : TS.TranslateFS("when {0} is invalid", When.ToString());
            }
            else
            {
                whenString = (When == null) ? TS.Translate("at all times") : TS.TranslateFS("when {0} is valid", When.ToString());
            }

            // Options are listed in a fixed order: door entry, door exit, two badge control, arm,
            // disarm and access. A comma and space go before each item after the first.
            string additional = "";
            if (DoorEntryPermitted)
            {
                additional = additional + (additional.Length > 0 ? ", " : "") + TS.Translate("Door Entry");
            }
            if (DoorExitPermitted)
            {
                additional = additional + (additional.Length > 0 ? ", " : "") + TS.Translate("Door Exit");
            }
            if (TwoBadgeControl)
            {
                additional = additional + (additional.Length > 0 ? ", " : "") + TS.Translate("2 Badge Control");
            }
            if (Arm)
            {
                additional = additional + (additional.Length > 0 ? ", " : "") + TS.Translate("Arm");
            }
            if (Disarm)
            {
                additional = additional + (additional.Length > 0 ? ", " : "") + TS.Translate("Disarm");
            }
            if (GrantAccess)
            {
                additional = additional + (additional.Length > 0 ? ", " : "") + TS.Translate("Access");
            }
            // The parentheses and trailing space are added only when at least one option is
            // present. With Entry and Arm set, the text is "(Door Entry, Arm) ", which fills slot
            // 2 before "permission". With no options, slot 2 is empty.
            if (additional.Length > 0)
            {
                additional = "(" + additional + ") ";
            }

            // Deny only picks the leading verb. The entity, the timing phrase and the option list
            // are built the same way in both cases.
            if (Deny)
            {
                return TS.TranslateFS("Deny {2}permission to {0} {1}", What.ToString(), whenString, additional);
            }
            return TS.TranslateFS("Grant {2}permission to {0} {1}", What.ToString(), whenString, additional);
        }

        /// <summary>
        /// What is assigned first, through the overriding setter, so the defaults it sets on a new
        /// pair are then overwritten by the copied flags, and every flag keeps the source value.
        /// </summary>
        public void CloneFrom(PermissionQPair qPair)
        {
            What = qPair.What;
            Arm = qPair.Arm;
            Deny = qPair.Deny;
            Disarm = qPair.Disarm;
            GrantAccess = qPair.GrantAccess;
            Invert = qPair.Invert;
            When = qPair.When;
            DoorEntryPermitted = qPair.DoorEntryPermitted;
            DoorExitPermitted = qPair.DoorExitPermitted;
            TwoBadgeControl = qPair.TwoBadgeControl;
        }

        #endregion
        
    }
}
