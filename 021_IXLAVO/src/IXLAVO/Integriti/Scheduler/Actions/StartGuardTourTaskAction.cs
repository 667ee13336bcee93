/*
 * Defines a scheduled task action that starts a guard tour for a chosen tour definition and guard.
 * The definition comes either from a specific serialized reference or from the tour in the current
 * GuardTourContext, as chosen by DefinitionSource. The guard is the context's user unless a
 * nonzero GuardID names one, which is then loaded from a scheduler session. Failures are logged as
 * warnings and reported by returning false, and IsPropertyVisible hides Definition unless
 * DefinitionSource is Specific.
 */
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using Scheduling;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public class StartGuardTourTaskAction : TaskAction, IDynamicPropertyVisibility
    {
        public StartGuardTourTaskAction() : base()
        {
            // A new instance defaults to Specific, while SetInitialConfig switches it to
            // FromContext.
            DefinitionSource = GuardTourDefinitionSource.Specific;
        }

        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.StartGuardTour;
            }
        }

        [IRCategory("Configuration"), IRDisplayName("Guard Tour Definition Source"),
        IRDescription("The Source of the Guard Tour Definition to start.")]
        public GuardTourDefinitionSource DefinitionSource { get; set; }


        [IRCategory("Configuration"), IRDisplayName("Guard Tour Definition"),
        IRDescription("The Definition of the Guard Tour to be started.")]
        public SerializedIntegritiObjectRef<GuardTourDefinition> Definition { get; set; }

        /// <summary>
        /// Convenience view of Definition's ID, giving Guid.Empty when Definition is null.
        /// </summary>
        public Guid DefinitionID
        {
            get
            {
                var tmp = Definition?.ID;
                return tmp is Guid ? (Guid)tmp : Guid.Empty;
            }
            set
            {
                // The setter always replaces Definition with a fresh reference that carries only
                // the ID, so its Name is unset and ToString falls back to the generic label.
                var tmp = new SerializedIntegritiObjectRef<GuardTourDefinition>();
                tmp.ID = value;
                Definition = tmp;
            }
        }

        /// <summary>
        /// XmlSerializer's ShouldSerialize pattern keeps DefinitionID out of the XML, so only
        /// Definition is persisted.
        /// </summary>
        public bool ShouldSerializeDefinitionID()
        {
            return false;
        }

        [IRCategory("Configuration"), IRDisplayName("Guard (optional)"),
        IRDescription("The User to perform the selected Tour.\n" +
        "  If not specified, the user from the current context will automatically be used.")]
        [DisplayFormat(NullDisplayText = "Use From Context")]
        public SerializedEntityRef<User> Guard { get; set; }

        /// <summary>
        /// Reads as 0 when Guard is null, and Execute treats 0 as "use the context user".
        /// </summary>
        public long GuardID
        {
            get
            {
                var _var = Guard;
                if (_var == null)
                {
                    return default(long);
                }
                return _var.ID;
            }
            set
            {
                SerializedEntityRef<User> _var = new SerializedEntityRef<User>();
                _var.ID = value;
                // The name is only the numeric ID as text, so an ID of 42 is shown as "42".
                _var.Name = value.ToString();
                Guard = _var;
            }
        }

        /// <summary>
        /// Keeps GuardID out of the serialized XML so that only Guard is stored.
        /// </summary>
        public bool ShouldSerializeGuardID()
        {
            return false;
        }

        protected override void SetInitialConfig()
        {
            DefinitionSource = GuardTourDefinitionSource.FromContext;
            base.SetInitialConfig();
        }

        public override void Validate()
        {
            base.Validate();
            if (this.DefinitionSource == GuardTourDefinitionSource.Specific)
            {
                // Only a null reference is rejected here, while an empty ID is caught later by
                // Execute.
                if (this.Definition == null)
                {
                    throw new InvalidOperationException(StringLoader.GetString("Missing_Guard_Tour_Definition"));
                }
            }
        }

        public override bool Execute(ContextBase context)
        {
            // Checked before the try block, so anything this call raises is not caught by the
            // logging handler below.
            IntegritiLicense.CurrentValidatedLicense.RequiresFeature(Integriti.Common.Licensing.FeatureType.GuardTour);
            Guid guardTourDefinition = Guid.Empty;
            if (this.DefinitionSource == GuardTourDefinitionSource.Specific)
            {
                var tmp = Definition?.ID;
                Guid guid;
                // A reference whose ID is Guid.Empty counts as missing.
                if (tmp is Guid tmpGuid && tmpGuid != Guid.Empty)
                    guid = tmpGuid;
                else
                {
                    // Failed to get the id
                    Log.Write(LogLevel.WARNING, "You_have_to_have_a_GuardTour_Definition_selected");
                    return false;
                }
                guardTourDefinition = guid;
            }
            else if (this.DefinitionSource == GuardTourDefinitionSource.FromContext)
            {
                // Try and find the guard tour definition
                if (!(context is GuardTourContext guardTourContext))
                {
                    Log.Write(LogLevel.WARNING, "Cannot_start_a_guard_tour_when_we_are_not_in_a_guard_tour_context");
                    return false;
                }

                // Either a missing Tour or a missing Definition ends in the same warning.
                var definition = guardTourContext.Tour?.Definition;
                if (definition == null)
                {
                    Log.Write(LogLevel.WARNING, "Cannot_get_a_guard_tour_definition_from_the_guard_tour_context");
                    return false;
                }
                guardTourDefinition = definition.ID;
            }

            try
            {
                using (var session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
                {
                    // The context user is the default guard, and a nonzero GuardID overrides it
                    // with the user loaded from the session.
                    var guard = context?.User;
                    if (this.GuardID != 0)
                    {
                        guard = session.GetObject<User>(Guard.ID);
                    }
                    if (guard == null)
                    {
                        Log.Write(LogLevel.WARNING, "User_not_specified_when_starting_Guard_Tour");
                        return false;
                    }
                    // The session stays open while the tour is started and is disposed when any of
                    // the returns leaves the using block.
                    GuardTourStarter.StartTour(session, guardTourDefinition, guard);
                    return true;
                }
            }
            catch (Exception exc)
            {
                // Exceptions from the session or the starter are logged and turned into a false
                // result.
                Log.WriteException(LogLevel.WARNING, exc, "Error_starting_Guard_Tour_from_Scheduled_Task");
            }
            return false;
        }

        public bool IsPropertyVisible(string propertyName)
        {
            // string.Equals compares ordinally, so only the exact name "Definition" matches.
            if (string.Equals(propertyName, nameof(Definition)))
            {
                return this.DefinitionSource == GuardTourDefinitionSource.Specific;
            }

            return true;
        }

        public override string ToString()
        {
            // Falls back to the generic "Specific_Guard_Tour" text when no definition or name is
            // set.
            return StringLoader.GetString("Start_Guard_Tour_Named_X", new object[] { this.Definition?.Name ?? StringLoader.GetString("Specific_Guard_Tour") });
        }
    }
}
