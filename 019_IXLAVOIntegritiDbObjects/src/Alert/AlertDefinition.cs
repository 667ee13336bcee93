/*
 * Defines a database-mapped alert definition whose ORM attributes map each stored setting to a
 * column, a foreign key or a join table, while display attributes drive how it is shown and edited
 * in a property grid. Several public properties store nothing themselves. They either forward to
 * the attached alert source configuration or convert a stored raw value (ARGB integer, tick count)
 * to a UI-friendly type and back. Defaults for new objects are applied in the preconstructor hook,
 * and each instance gets a fresh primary key when constructed. Automatic actions for each alert
 * stage are kept as XML text columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.Contexts;

namespace IXLAVO.Integriti.DbObjects.Alert
{
	[EntityDisplayName("Alert Definition", "Alert Definitions")]
	[Table]
	public class AlertDefinition : IntegritiObject
	{
		/// <summary>
		/// The ID of this object in the database.
		/// </summary>
		[IRDescription("The ID of this object in the database.")]
		[ReadOnly(true)]
		[PrimaryKey]
		[IRDisplayName("Database ID")]
		[Visibility(VisLevel.InPropertyGrid_Hidden)]
		public Guid ID { get; set; }

		public AlertDefinition()
		{
			// A new random key is assigned per instance, so two definitions created in memory
			// never share an ID before being saved.
			ID = Guid.NewGuid();
		}

        protected override void Preconstructor()
        {
            // Base defaults are applied first so the values set below take precedence over
            // anything the base hook assigns. Properties not listed keep their type defaults:
            // false, 0, null, or an enum's zero value for Priority and RestoreMode.
            base.Preconstructor();
            // Starting with an empty list lets callers add groups without a null check.
            AlertGroups = new List<AlertGroup>();
            Enabled = true;
            RemoveOnFinalise = false;
            ExecuteRetriggeredActionOnRestore = true;
            AutoFinaliseRestoredAlerts = false;
            // Both limits start at 500, matching the caps described on the MaximumActivations and
            // MaximumOutstandingAlerts properties.
            MaximumActivations = 500;
            MaximumOutstandingAlerts = 500;
        }

		/// <summary>
		/// Stored as the AlertSourceConfig_ID foreign key and marked as a composition. The
		/// MessageFormat and RequireFinalizeValidation properties read and write through this
		/// object.
		/// </summary>
		[Composition]
		[ManyToOne(ColumnName = "AlertSourceConfig_ID")]
		public AlertSourceConfig AlertSource { get; set; }

		[IRDescription("Select the format of the 'Message' field of Alerts created by this Alert Definition.")]
		[IRDisplayName("Message Format")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[FormatString(FormatType = typeof(AlertTriggeredContext))]
		[IRCategory("Alert Source")]
		public string MessageFormat
		{
			// No column is mapped here; the value lives on AlertSource. While AlertSource is null
			// the getter returns null and the setter silently discards the assigned value.
			get
			{
				return AlertSource?.MessageFormat;
			}
			set
			{
				if (AlertSource != null) AlertSource.MessageFormat = value;
			}
		}

		[IRDescription("Set to true to ensure that any Alerts created by this Alert Definition must be restored before they can be finalised.")]
		[IRDisplayName("Only Allow Finalise if Restored")]
		[IRCategory("Alert Source")]
		public bool RequireFinalizeValidation
		{
			get
			{
				// A missing AlertSource reads as false. As with MessageFormat, writes are dropped
				// until a source is attached.
				return AlertSource?.RequireFinalizeValidation ?? false;
			}
			set
			{
				if (AlertSource != null) AlertSource.RequireFinalizeValidation = value;
			}
		}


		[IRDescription("Select whether this Alert Definition is enabled or not. Alerts will only be created for this Alert Definition when it is enabled.")]
		[IRDisplayName("Enabled")]
		[IRCategory("Options")]
		[Column]
		public bool Enabled { get; set; }
		

		[IRDescription("Select the default Priority for Alerts created by this Alert Definition")]
		[IRDisplayName("Priority")]
		[IRCategory("Options")]
		[Column]
		public AlertPriority Priority { get; set; }

		[IRDescription("Select whether restores on Alerts created by Alert Definition are Counted or Restore All.\r\nSelect Counted if an Alarm must be restored as many times as it is activated before the Alert is fully restored.\r\nSelect Restore All if an Alert only needs one restore to be fully restored.")]
		[IRDisplayName("Restore Mode")]
		[IRCategory("Options")]
		[Column]
		public AlertRestoreMode RestoreMode { get; set; }

		[IRDescription("Optionally select the Response Plan to use for Alerts created by this Alert Definition.")]
		[IRDisplayName("Response Plan")]
		[IRCategory("Options")]
		[ManyToOne]
		public ResponsePlan ResponsePlan { get; set; }

		[IRDescription("Set to true to automatically update the location of Alerts created by this Alert Definition as the locations of Entities associated with that Alert change. This will ensure the Alert always shows at the current location.")]
		[IRDisplayName("Refresh Alerts On Location Change")]
		[IRCategory("Options")]
		[Column]
		public bool RefreshAlertsOnLocationChange { get; set; }


		[IRDescription("Select the Alert Groups to associate alerts created by this Alert Definition with. This determines which Alert Views an Alert will show in.")]
		[IRDisplayName("Alert Groups")]
		[IRCategory("Options")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[ManyToMany("RefAlertDefinitionToAlertGroups", LocalColumnName = "AlertDefinition_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
		public List<AlertGroup> AlertGroups { get; set; }

		[IRDescription("If set, an Alert will contain only Affected Entities from the latest trigger.")]
		[IRDisplayName("Clear Entities On Re-trigger")]
		[IRCategory("Options")]
		[Column]
		public bool ClearAffectedEntities { get; set; }

		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum IconType
		{
			[IRDescription("General")]
			General = 0,

			[IRDescription("Intruder")]
			Intruder = 1,

			[IRDescription("Fire")]
			Fire = 2,

			[IRDescription("Duress")]
			Duress = 3,

			[IRDescription("Medical")]
			Medical = 4,

			[IRDescription("Custom")]
			Custom = 5,

			// Names the client's alert image list uses, one for each value in order (all show the
			// same image there).
			Arrow_Down = General, Arrow_Left = Intruder, Arrow_Right = Fire, Arrow_Up = Duress,
			/// <summary>
			/// Each alias has the same numeric value as the entry it follows, so storing an alias
			/// stores the original value. When a value has two names, .NET does not guarantee which
			/// name ToString or Enum.GetName returns.
			/// </summary>
			Cross_Circle = Medical, Dot = Custom,
		}

		[IRDisplayName("Alert Type")]
		[IRCategory("Options")]
		[Column]
		[IRDescription("")]
		public IconType Icon { get; set; }

		/// <summary>
		/// Persisted as a column, but being private it can only be read or set from within this
		/// class.
		/// </summary>
		[Column]
		private byte[] CustomIconData { get; set; }

		[IRDescription("Set to true to finalise Alerts created by this Alert Definition without requesting a response. If set to false, a response will be requested before an associated Alert is finalised.")]
		[IRDisplayName("Allow Finalise Without Requesting Response")]
		[IRCategory("Alert Finalisation")]
		[Column]
		public bool FinalizeWithoutResponse { get; set; }

		[IRDescription("Set to true to remove Alert Records from the database when they are finalised.")]
		[IRDisplayName("Remove Alert Record On Finalise")]
		[IRCategory("Alert Finalisation")]
		[Column(FieldType = System.Data.DbType.Boolean)]
		public bool RemoveOnFinalise { get; set; }

		[IRDescription("Select the default Background colour to use when displaying alerts created by this Alert Definition.")]
		[IRDisplayName("Background Color")]
		[IRCategory("Colours")]
		public Color BackgroundColourUI
		{
			get
			{
				// Unpacks the stored 32-bit ARGB integer. For example, -65536 (0xFFFF0000) becomes
				// opaque red. A stored 0 gives fully transparent black.
				return Color.FromArgb(BackgroundColor);
			}
			set
			{
				// Only the ARGB value survives the round trip. A named colour such as Color.Red
				// comes back as an unnamed colour with the same components, and System.Drawing's
				// Color equality treats those two as different.
				BackgroundColor = value.ToArgb();
			}
		}

		[Column]
		public int BackgroundColor { get; set; }

		[IRDescription("Select the default Foreground colour to use when displaying alerts created by this Alert Definition.")]
		[IRDisplayName("Foreground Color")]
		[IRCategory("Colours")]
		public Color ForegroundColourUI {
			get
			{
				// Same ARGB packing as the background colour, backed by ForegroundColor.
				return Color.FromArgb(ForegroundColor);
			}
			set
			{
				ForegroundColor = value.ToArgb();
			}
		}

		[Column]
		public int ForegroundColor {get; set;}

		[IRDescription("Set the maximum number of activations allowed for a single Alert created by this Alert Definition. Once an Alert has this many activations it will no longer be retriggered.")]
		[IRDisplayName("Maximum Activations")]
		[IRCategory("Advanced")]
		[Column]
		public int MaximumActivations { get; set; }

		[IRDescription("Select the maximum number of outstanding Alerts Allowed for this Alert Definition. Once there are this many outstanding Alerts for this Alert Definition, no further Alerts will be created for it until some outstanding Alerts are finalised.")]
		[IRDisplayName("Maximum Outstanding Alerts")]
		[IRCategory("Advanced")]
		[Column]
		public int MaximumOutstandingAlerts { get; set; }

		[IRDescription("Enable to automatically finalise Alerts when they are restored to 0 activations.\r\nIf enabled, Alerts will only be created when the Alert is triggered. If a corresponding Alert does not already exist when a restore is received, no Alert will be created and no configured actions will be triggered.\r\nNOTE: Auto-finalised Alerts will not trigger the Finalised Action specified in this Alert Definition.")]
		[IRDisplayName("Auto-Finalise Fully Restored Alerts")]
		[IRCategory("Advanced")]
		[Column]
		public bool AutoFinaliseRestoredAlerts { get; set; }

		[Column(FieldType = System.Data.DbType.Xml)]
		public string AutomaticActionsUponCreated { get; set; }

		[Column(FieldType = System.Data.DbType.Xml)]
		public string AutomaticActionsUponRetriggered { get; set; }

		/// <summary>
		/// Defaults to true in the preconstructor, unlike most of the other flags, which start
		/// false.
		/// </summary>
		[Column]
		public bool ExecuteRetriggeredActionOnRestore { get; set; }

		[Column(FieldType = System.Data.DbType.Boolean)]
		public bool SuppressRetriggeredActionsIfMuted { get; set; }

		[Column(FieldType = System.Data.DbType.Xml)]
		public string AutomaticActionsUponClaimed { get; set; }

		[Column(FieldType = System.Data.DbType.Xml)]
		public string AutomaticActionsUponFinalised { get; set; }

		[Column]
		public long ClaimTimeoutTicks { get; set; }

		[IRDisplayName("Claim Timeout")]
		[IRDescription("Determines the time to pass before a claim timeout.")]
		public TimeSpan ClaimTimeout
		{
			// A direct tick conversion in both directions, so any TimeSpan value, negative ones
			// included, round-trips unchanged.
			get { return TimeSpan.FromTicks(ClaimTimeoutTicks); }
			set { ClaimTimeoutTicks = value.Ticks; }
		}

		[Column(FieldType = System.Data.DbType.Xml)]
		public string AutomaticActionsUponClaimTimeout { get; set; }

		[Column(FieldType = System.Data.DbType.Int64)]
		public long FinaliseTimeoutTicks { get; set; }

		[IRDisplayName("Finalise Timeout")]
		[IRDescription("Determines the time to pass before a finalise timeout.")]
		public TimeSpan FinaliseTimeout
		{
			// Converts between FinaliseTimeoutTicks and TimeSpan in the same way as ClaimTimeout.
			get { return TimeSpan.FromTicks(FinaliseTimeoutTicks); }
			set { FinaliseTimeoutTicks = value.Ticks; }
		}

		[Column(FieldType = System.Data.DbType.Xml)]
		public string AutomaticActionsUponFinaliseTimeout { get; set; }
	}
}
