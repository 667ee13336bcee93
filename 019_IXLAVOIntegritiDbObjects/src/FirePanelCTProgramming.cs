using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// A comms task that connects to a fire panel interface
	/// </summary>
	[Serializable]
	[Table]
	[TypeId( CommsTask.CommsTaskType.FirePanel )]
	public class FirePanelCTProgramming : CommsTaskProgramming
	{
		public FirePanelCTProgramming( )
		{ }

		/// <summary>
		/// This must match the TypeId attribute on the class so that the stored type and the
		/// reported type agree.
		/// </summary>
		public override CommsTask.CommsTaskType Type => CommsTask.CommsTaskType.FirePanel;

		#region Enums

		/// <summary>
		/// The fire panel protocols that can be selected
		/// </summary>
		[TypeConverter( typeof( EnumDescriptionTypeConverter ) )]
		public enum FirePanelType
		{
			/// <summary>
			/// None selected
			/// </summary>
			[IRDescriptionAttribute( "(None)" )]
			None,

			/// <summary>
			/// Honeywell Serial
			/// </summary>
			[IRDescriptionAttribute( "Honeywell Serial" )]
			HoneywellSerial,
		}

		#endregion
		#region Presettable values

		/// <summary>
		/// Perform pre-constructor actions
		/// </summary>
		protected override void Preconstructor()
		{
			// The base defaults run first so this class's values are the ones that end up set.
			base.Preconstructor();
			// A new task owns its own serial interface (Composition), so Rs232 is never null
			// before the operator picks a port.
			Rs232 = new Rs232();
			// New tasks default to the only real protocol rather than None.
			Protocol = FirePanelType.HoneywellSerial;

		}

		#endregion
		#region Properties

		/// <summary>
		/// The protocol this Comms Task will use.
		/// </summary>
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[Column]
		[IRDisplayName("Protocol")]
		[IRCategory("Settings")]
		public FirePanelType Protocol { get; set; }

		/// <summary>
		/// The Serial Interface/s to use for this Comms Task.
		/// </summary>
		[IRDescription( "Select the Port that the Fire Panel is connected to." )]
		[Composition]
		[ManyToOne( ColumnName = "SerialInterface_ID" )]
		[IRCategory("Connectivity")]
		[IRDisplayName( "RS-232 Serial Interface" )]
		public Rs232 Rs232 { get; set; }

        /// <summary>Persisted HeartbeatTimeout Ticks data (TimeSpan property)</summary>
        [Column] public long HeartbeatTimeoutTicks { get; set; }

        /// <summary>Typed HeartbeatTimeout Ticks data</summary>
        [PersistedProperty("HeartbeatTimeoutTicks")]
        [IRCategory("Configuration")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRDescription("Sets the maximum time allowed between received packets before the Comms Task considers the link to have failed and triggers the 'Online Input'.")]
        [IRDisplayName("Poll Time")]
        public TimeSpan HeartbeatTimeout
        {
            // The column holds raw ticks (100 ns each), so the editor's maximum of 6553500 ms is
            // stored as 65,535,000,000 and read back as 1 h 49 min 13.5 s.
            get { return TimeSpan.FromTicks(HeartbeatTimeoutTicks); }
            // Sub-tick precision cannot be lost here, since the editor works in whole milliseconds
            // and 1 ms is 10,000 ticks.
            set { HeartbeatTimeoutTicks = value.Ticks; }
        }



        /// <summary>
        /// An input that will trigger If the Heartbeat expires (If Integriti does not receive any packets 
        /// from the fire panel within the Heartbeat time period)
        /// </summary>
        [ManyToOne(ColumnName = "OnlineInput_ID")]
        [IRCategory("Settings")]
        [IRDisplayName("Online Input")]
        public Input OnlineInput { get; set; }

        #endregion
    }
}
