/*
 * Declares the reporting part of the ProcessGroup entity as properties, each marked with the ORM
 * Column attribute so it is stored with the entity. EntityLabel attributes give display text where
 * present. The class attributes tie it to its entity type, table and display names.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[TypeId(EntityType.ProcessGroup)]
	[Table]
	[EntityDisplayName("Process Group", "Process Groups")]
	public partial class ProcessGroup : GlobalEntity
	{
		[EntityLabel("Qualifier 1")]
		[IXLAVO.ORM.Mapping.Column]
		public Entity Qualifier { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		[EntityLabel("Invert Qualifier 1?")]
		public bool InvertQualifier { get; set; }

		/// <summary>
		/// Points to another ProcessGroup, so groups can reference one another.
		/// </summary>
		[IXLAVO.ORM.Mapping.Column]
		[EntityLabel("Alternate Process Group")]
		public ProcessGroup AlternateProcessGroup { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public ZoneStates MessageEnableStates { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public MessageCategory MessageCategories { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public ZoneStates ReportingStates { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public CommsTaskGroup CommsTaskGroups { get; set; }

		/// <summary>
		/// The label differs from the property name, so a search for the screen text won't find
		/// ReportEntry.
		/// </summary>
		[EntityLabel("Email On Report?")]
		[IXLAVO.ORM.Mapping.Column]
		public bool ReportEntry { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public bool CommsOnExit { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public bool NoRestore { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public bool DelayReport { get; set; }

		/// <summary>
		/// Stored as a byte, so the value is limited to 0 through 255.
		/// </summary>
		[IXLAVO.ORM.Mapping.Column]
		public byte MaxSwinger { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public ushort CIDMessage { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		public SIAReportType SiaType { get; set; }

		/// <summary>
		/// Shown as SIA 2 Module Type, not ReportType.
		/// </summary>
		[EntityLabel("SIA 2 Module Type")]
		[IXLAVO.ORM.Mapping.Column]
		public GenericReportType ReportType { get; set; }

		[IXLAVO.ORM.Mapping.Column]
		[EntityLabel("SMS Phone Number")]
		public Entity SmsPhoneNumber { get; set; }
	}
}
