/*
 * Links an area to the Action records that the system invokes on area events: the defer warning,
 * isolation, sealing and eight numbered process alarms. Each link is a plain auto-property with no
 * logic of its own. The ORM mapping attributes bind it to a foreign-key column, and the IR
 * attributes supply the category, label and help text shown for it.
 */
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
	public partial class Area
	{
		/// <summary>
		/// Many-to-one mapping, so several areas may reference the same Action. The row keeps only
		/// the Action's ID in WarnAction_ID, while the property holds the Action object.
		/// </summary>
		[IRCategory("Actions"), IRDisplayName("Warning action")] [IRDescription("The action the system will invoke when the area defer warning commences.")] [ManyToOne(ColumnName = "WarnAction_ID")] [Composition] public Action WarnAction { get; set; }

		/// <summary>
		/// Shares the Actions category with the warning and unseal actions, so all three are
		/// grouped under one heading.
		/// </summary>
		[IRCategory("Actions"), IRDisplayName("Isolate Action")] [IRDescription("The action the system will invoke when inputs in this Area are Isolated / Deisolated. Action will only be invoked for inputs that have the 'Summary Zone' option enabled.")] [ManyToOne(ColumnName = "IsolateAction_ID")] [Composition] public Action IsolateAction { get; set; }

		/// <summary>
		/// Same shape as the isolate action, bound to its own UnsealAction_ID column.
		/// </summary>
		[IRCategory("Actions"), IRDisplayName("Unseal Action")] [IRDescription("The action the system will invoke when inputs in this Area are Sealed / Unsealed. Action will only be invoked for inputs that have the 'Summary Zone' option enabled.")] [ManyToOne(ColumnName = "UnsealAction_ID")] [Composition] public Action UnsealAction { get; set; }

		/// <summary>
		/// The number in each property name matches the number in its ProcAlarm_N column name. Keep
		/// the two in step when renaming one, since the ORM binds by the ColumnName given here.
		/// Only slot 1 carries the Strobe label.
		/// </summary>
		[IRCategory("Process Alarm Actions"), IRDisplayName("Process Action 1 (Strobe)")] [IRDescription("Programs the Actions that will occur when at least one of the Input states specified in the corresponding Process Group Input Action are Asserted and/or De-asserted.")] [ManyToOne(ColumnName = "ProcAlarm_1_Action_ID")] [Composition] public Action ProcessAlarmAction1 { get; set; }

		[IRCategory("Process Alarm Actions"), IRDisplayName("Process Action 2")] [IRDescription("Programs the Actions that will occur when at least one of the Input states specified in the corresponding Process Group Input Action are Asserted and/or De-asserted.")] [ManyToOne(ColumnName = "ProcAlarm_2_Action_ID")] [Composition] public Action ProcessAlarmAction2 { get; set; }

		[IRCategory("Process Alarm Actions"), IRDisplayName("Process Action 3")] [IRDescription("Programs the Actions that will occur when at least one of the Input states specified in the corresponding Process Group Input Action are Asserted and/or De-asserted.")] [ManyToOne(ColumnName = "ProcAlarm_3_Action_ID")] [Composition] public Action ProcessAlarmAction3 { get; set; }

		/// <summary>
		/// All eight process slots use the same description text, so the display name is what tells
		/// them apart.
		/// </summary>
		[IRCategory("Process Alarm Actions"), IRDisplayName("Process Action 4")] [IRDescription("Programs the Actions that will occur when at least one of the Input states specified in the corresponding Process Group Input Action are Asserted and/or De-asserted.")] [ManyToOne(ColumnName = "ProcAlarm_4_Action_ID")] [Composition] public Action ProcessAlarmAction4 { get; set; }

		[IRCategory("Process Alarm Actions"), IRDisplayName("Process Action 5")] [IRDescription("Programs the Actions that will occur when at least one of the Input states specified in the corresponding Process Group Input Action are Asserted and/or De-asserted.")] [ManyToOne(ColumnName = "ProcAlarm_5_Action_ID")] [Composition] public Action ProcessAlarmAction5 { get; set; }

		[IRCategory("Process Alarm Actions"), IRDisplayName("Process Action 6")] [IRDescription("Programs the Actions that will occur when at least one of the Input states specified in the corresponding Process Group Input Action are Asserted and/or De-asserted.")] [ManyToOne(ColumnName = "ProcAlarm_6_Action_ID")] [Composition] public Action ProcessAlarmAction6 { get; set; }

		[IRCategory("Process Alarm Actions"), IRDisplayName("Process Action 7")] [IRDescription("Programs the Actions that will occur when at least one of the Input states specified in the corresponding Process Group Input Action are Asserted and/or De-asserted.")] [ManyToOne(ColumnName = "ProcAlarm_7_Action_ID")] [Composition] public Action ProcessAlarmAction7 { get; set; }

		/// <summary>
		/// Eighth and last process alarm slot, stored in ProcAlarm_8_Action_ID.
		/// </summary>
		[IRCategory("Process Alarm Actions"), IRDisplayName("Process Action 8")] [IRDescription("Programs the Actions that will occur when at least one of the Input states specified in the corresponding Process Group Input Action are Asserted and/or De-asserted.")] [ManyToOne(ColumnName = "ProcAlarm_8_Action_ID")] [Composition] public Action ProcessAlarmAction8 { get; set; }
	}
}
