/*
 * Declares the stored EN50131 reporting settings for four groups as one part of a partial class.
 * Group 1 carries only a single path fault input. Groups 2 to 4 each also carry a verify group
 * number and an all path fault input. Each property pairs an ORM mapping attribute with display
 * attributes, so an added setting needs both a column name and an "EN50131 Config/Group N/" path
 * to be stored and shown beside its siblings.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
	public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
	{
		#region Group 1
		#region Single Path Fault Input
		/// <summary>
		/// The mapped column ends in SinglePathInput_ID rather than matching the property name, so
		/// renaming the property alone leaves the stored column unchanged; the Input references
		/// below follow the same pattern.
		/// </summary>
		[IRDescription("Set the Input to be used in the case of a single path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("Single Path Fault Input")]
		[ManyToOne(ColumnName = "Group1SinglePathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 1/")]
		public Input Group1SinglePathFaultInput { get; set; }
		#endregion
		#endregion

		#region Group 2
		#region Single Path Fault Input
		/// <summary>
		/// Group 2 is the first group with the full set of three settings; group 1 above has no
		/// verify group or all path input.
		/// </summary>
		[IRDescription("Set the Input to be used in the case of a single path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("Single Path Fault Input")]
		[ManyToOne(ColumnName = "Group2SinglePathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 2/")]
		public Input Group2SinglePathFaultInput { get; set; }
		#endregion
		#region Verify Group
		/// <summary>
		/// Held as a byte, so the verify group number ranges from 0 to 255 and is 0 on a new object
		/// until it is set.
		/// </summary>
		[IRDescription("Verify group used to compare against the area verify group configuration")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("Verify Group")]
		[Column]
		[Display(GroupName = "EN50131 Config/Group 2/")]
		public byte Group2VerifyGroup { get; set; }
		#endregion
		#region All Path Fault Input
		/// <summary>
		/// Uses the same Group 2 display path as the single path input, so the two inputs are
		/// listed together.
		/// </summary>
		[IRDescription("Set the Input to be used in the case of an all path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("All Path Fault Input")]
		[ManyToOne(ColumnName = "Group2AllPathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 2/")]
		public Input Group2AllPathFaultInput { get; set; }
		#endregion
		#endregion

		#region Group 3
		#region Single Path Fault Input
		[IRDescription("Set the Input to be used in the case of a single path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("Single Path Fault Input")]
		[ManyToOne(ColumnName = "Group3SinglePathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 3/")]
		public Input Group3SinglePathFaultInput { get; set; }
		#endregion
		#region Verify Group
		/// <summary>
		/// Same byte range as the group 2 verify group; each group keeps its own value in its own
		/// column.
		/// </summary>
		[IRDescription("Verify group used to compare against the area verify group configuration")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("Verify Group")]
		[Column]
		[Display(GroupName = "EN50131 Config/Group 3/")]
		public byte Group3VerifyGroup { get; set; }
		#endregion
		#region All Path Fault Input
		/// <summary>
		/// The mapped column is Group3AllPathInput_ID, so each group's all path input is stored
		/// separately from the other groups' inputs.
		/// </summary>
		[IRDescription("Set the Input to be used in the case of an all path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("All Path Fault Input")]
		[ManyToOne(ColumnName = "Group3AllPathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 3/")]
		public Input Group3AllPathFaultInput { get; set; }
		#endregion
		#endregion

		#region Group 4
		#region Single Path Fault Input
		[IRDescription("Set the Input to be used in the case of a single path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("Single Path Fault Input")]
		[ManyToOne(ColumnName = "Group4SinglePathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 4/")]
		public Input Group4SinglePathFaultInput { get; set; }
		#endregion
		#region Verify Group
		/// <summary>
		/// Only the GroupName path separates this from the group 2 and 3 verify groups in the
		/// display, since the description and display name are the same.
		/// </summary>
		[IRDescription("Verify group used to compare against the area verify group configuration")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("Verify Group")]
		[Column]
		[Display(GroupName = "EN50131 Config/Group 4/")]
		public byte Group4VerifyGroup { get; set; }
		#endregion
		#region All Path Fault Input
		/// <summary>
		/// Last of the four groups; its column, Group4AllPathInput_ID, follows the same per-group
		/// naming as the others.
		/// </summary>
		[IRDescription("Set the Input to be used in the case of an all path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
		[IRCategory("EN50131 Config")]
		[IRDisplayName("All Path Fault Input")]
		[ManyToOne(ColumnName = "Group4AllPathInput_ID")]
		[Display(GroupName = "EN50131 Config/Group 4/")]
		public Input Group4AllPathFaultInput { get; set; }
		#endregion
		#endregion
	}
}
