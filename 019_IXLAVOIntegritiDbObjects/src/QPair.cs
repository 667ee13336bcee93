/*
 * Stores a persisted rule that pairs a target entity (What) with an optional qualifier entity
 * (When), plus flags that deny the target or invert the qualifier. The constructor gives each
 * instance its own Guid key. IsEquivilentTo compares two rules by what they refer to, not by that
 * key.
 */
using System;

using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	public abstract class QPair : IXLAVO.ORM.DBObject
	{
		public QPair()
		{
			// Each new instance gets a fresh Guid, so two pairs built for the same target still
			// have distinct primary keys.
			this.ID = Guid.NewGuid();
		}

		[IXLAVO.ORM.Mapping.PrimaryKey]
		public Guid ID { get; set; }

		[ManyToOne(ColumnName = "Target_ID")]
		[IRDescription("The entity to allow or deny.")]
		public virtual Entity What { get; set; }

		[Column(ColumnName = "DenyTarget")]
		[IRDescription("Allow or deny the \"What\" entity.")]
		[IRDisplayName("Deny")]
		public bool Deny { get; set; }

		[ManyToOne(ColumnName = "Qualifier_ID")]
		[TypeFilter(new Type[]
		{
			typeof (TimePeriod),
			typeof (Qualifications.UserQualification),

			typeof (Schedule),
			typeof (Holiday),

			typeof (Input),
			typeof (Auxiliary),
			typeof (AuxiliaryList),
			typeof (Door),
			typeof (DoorList),
			typeof (Area),
			typeof (AreaList),
			typeof (MenuGroup),
		})]
		[IRDescription("The \"When\" entity.\r\n\r\nThe default option is Always.")]
		public virtual Entity When { get; set; }

		[Column(ColumnName = "InvertQualifier")]
		[IRDescription("Invert the state of the \"When\" entity")]
		[IRDisplayName("Invert")]
		public bool Invert { get; set; }

		/// <summary>
		/// Returns true unless a subclass overrides it.
		/// </summary>
		public virtual bool BelongsInControllers() => true;

		/// <summary>
		/// Compares meaning, not identity: the Guid ID is ignored, and only target and qualifier
		/// IDs plus the Deny and Invert flags are compared; a null What or When counts as ID 0, so
		/// two pairs with no qualifier match.
		/// </summary>
		public virtual bool IsEquivilentTo(QPair o)
		{
			if (o == null)
			{
				return false;
			}

			long oldTarget = What != null ? What.ID : 0, oldQ = When != null ? When.ID : 0;
			long newTarget = o.What != null ? o.What.ID : 0, newQ = o.When != null ? o.When.ID : 0;

			return oldTarget == newTarget && oldQ == newQ && Invert == o.Invert && Deny == o.Deny;
		}
	}
}
