/*
 * Holds part of the alarm reporting comms task programming class: the EN50131 settings for groups
 * 5 to 8. Each group gets a byte verify group stored as a plain column. Groups 5 to 7 also get two
 * fault inputs, stored as many-to-one references to Input records through explicitly named ID
 * columns. Properties share display names across groups, so the Display GroupName path is what
 * separates them in the property editor.
 */
namespace IXLAVO.Integriti.DbObjects
{
	using System;
	using IXLAVO.Util.Translation;
	using IXLAVO.ORM;
	using IXLAVO.ORM.Mapping;
	using System.ComponentModel.DataAnnotations;

	public partial class AlarmReportingCTProgramming : IXLAVO.Integriti.DbObjects.CommsTaskProgramming, IDynamicPropertyVisibility
	{
		#region EN50131 Config
		/// <summary>
		/// The column attribute has no arguments, unlike the Input references below, which name
		/// their columns explicitly.
		/// </summary>
		[IRDisplayName(@"Verify Group")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Verify group used to compare against the area verify group configuration")]
		[ColumnAttribute()]
		[Display(GroupName = "EN50131 Config/Group 5/")]
		public System.Byte Group5VerifyGroup { get; set; }

		/// <summary>
		/// The foreign key column drops the word Fault that appears in the property name. Renaming
		/// the property leaves the column alone, but ColumnName must keep matching the database.
		/// </summary>
		[IRDisplayName(@"All Path Fault Input")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Set the Input to be used in the case of an all path fault (for review, not physical input)
Must be configured for this EN Group to be valid")]
		[ManyToOneAttribute(ColumnName="Group5AllPathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 5/")]
		public IXLAVO.Integriti.DbObjects.Input Group5AllPathFaultInput { get; set; }

		/// <summary>
		/// The description says this input and the all path one above must both be set for group 5
		/// to be valid.
		/// </summary>
		[IRDisplayName(@"Single Path Fault Input")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Set the Input to be used in the case of a single path fault (for review, not physical input)
Must be configured for this EN Group to be valid")]
		[ManyToOneAttribute(ColumnName="Group5SinglePathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 5/")]
		public IXLAVO.Integriti.DbObjects.Input Group5SinglePathFaultInput { get; set; }

		/// <summary>
		/// Matches Group5VerifyGroup; only the GroupName path differs, which keeps the two apart in
		/// the editor.
		/// </summary>
		[IRDisplayName(@"Verify Group")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Verify group used to compare against the area verify group configuration")]
		[ColumnAttribute()]
		[Display(GroupName = "EN50131 Config/Group 6/")]
		public System.Byte Group6VerifyGroup { get; set; }

		/// <summary>
		/// Column Group6AllPathInput_ID, following the same naming pattern as group 5.
		/// </summary>
		[IRDisplayName(@"All Path Fault Input")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Set the Input to be used in the case of an all path fault (for review, not physical input)
Must be configured for this EN Group to be valid")]
		[ManyToOneAttribute(ColumnName="Group6AllPathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 6/")]
		public IXLAVO.Integriti.DbObjects.Input Group6AllPathFaultInput { get; set; }

		/// <summary>
		/// Together with the all path input above, this must be set for group 6 to count as valid.
		/// </summary>
		[IRDisplayName(@"Single Path Fault Input")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Set the Input to be used in the case of a single path fault (for review, not physical input)
Must be configured for this EN Group to be valid")]
		[ManyToOneAttribute(ColumnName="Group6SinglePathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 6/")]
		public IXLAVO.Integriti.DbObjects.Input Group6SinglePathFaultInput { get; set; }

		/// <summary>
		/// Same shape as the earlier verify groups, placed under the Group 7 path.
		/// </summary>
		[IRDisplayName(@"Verify Group")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Verify group used to compare against the area verify group configuration")]
		[ColumnAttribute()]
		[Display(GroupName = "EN50131 Config/Group 7/")]
		public System.Byte Group7VerifyGroup { get; set; }

		/// <summary>
		/// References an Input record through Group7AllPathInput_ID.
		/// </summary>
		[IRDisplayName(@"All Path Fault Input")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Set the Input to be used in the case of an all path fault (for review, not physical input)
Must be configured for this EN Group to be valid")]
		[ManyToOneAttribute(ColumnName="Group7AllPathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 7/")]
		public IXLAVO.Integriti.DbObjects.Input Group7AllPathFaultInput { get; set; }

		/// <summary>
		/// Paired with the group 7 all path input; both are needed for validity.
		/// </summary>
		[IRDisplayName(@"Single Path Fault Input")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Set the Input to be used in the case of a single path fault (for review, not physical input)
Must be configured for this EN Group to be valid")]
		[ManyToOneAttribute(ColumnName="Group7SinglePathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 7/")]
		public IXLAVO.Integriti.DbObjects.Input Group7SinglePathFaultInput { get; set; }

		/// <summary>
		/// A byte column under the Group 8 path, and the last member in this EN50131 region.
		/// </summary>
		[IRDisplayName(@"Verify Group")]
		[IRCategory(@"EN50131 Config")]
		[IRDescription(@"Verify group used to compare against the area verify group configuration")]
		[ColumnAttribute()]
		[Display(GroupName = "EN50131 Config/Group 8/")]
		public System.Byte Group8VerifyGroup { get; set; }
		#endregion
	}
}
