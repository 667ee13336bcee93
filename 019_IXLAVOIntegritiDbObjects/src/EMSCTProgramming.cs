/*
 * Holds the stored programming of an EMS comms task: protocol, online-status input, serial port,
 * and two groups of lift options, each labelled for an editor by its attributes. Pace time is
 * stored only as a tick count and is read and written through a TimeSpan wrapper. A new record
 * gets its serial interface and empty offline panel lists from Preconstructor.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(CommsTask.CommsTaskType.EMS)]
    [Table]
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        [IRDescription("Select the EMS communications Protocol for this EMS Comms Task")]
        [IRCategory("Settings")]
        [IRDisplayName("EMS Protocol")]
        [Column]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public CommsTask.CtEmsProtocol EmsProtocol { get; set; }

        [IRDisplayName("Online Input")]
        [IRCategory("Settings")]
        [IRDescription("Select an Input to be used to monitor the Online status of the EMS Comms Task communications link. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]
        [ManyToOne(ColumnName = "EmsOnlineInput_ID")]
        public Input OnlineInput { get; set; }

        /// <summary>
        /// Marked as a composition, so the serial interface belongs to this record; Preconstructor
        /// gives each new record its own instance.
        /// </summary>
        [IRDescription("Select the Port that the Automation Comms Task will use.")]
        [IRDisplayName("RS-232 Serial Interface")]
        [Composition]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [ManyToOne(ColumnName = "SerialInterface_ID")]
        [IRCategory("Settings")]
        public Rs232 Rs232 { get; set; }

        #region ThyssenKrupp Options
        [IRDescription("Lift record for ThyssenKrupp global permissions")]
        [IRDisplayName("Global Lift")]
        [IRCategory("ThyssenKrupp Options")]
        [ManyToOne(ColumnName = "ThyssenKruppGlobalLift_ID")]
        public LiftCar ThyssenKruppGlobalLift { get; set; }

        /// <summary>
        /// This property has no column of its own; it converts to and from the stored ticks, so 1.5
        /// seconds is kept as 15,000,000 ticks. The editor limits it to 0 to 327675 ms, which is 5
        /// mins 27.675 secs.
        /// </summary>
        [IRDescription("Rate limit for messages sent to the ThyssenKrupp system.")]
        [IRDisplayName("ThyssenKrupp Pace Time")]
        [IRCategory("ThyssenKrupp Options")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        public TimeSpan ThyssenKruppPaceTime
        {
            get
            {
                return TimeSpan.FromTicks(ThyssenKruppPaceTimeTicks);
            }
            set
            {
                ThyssenKruppPaceTimeTicks = value.Ticks;
            }
        }

        /// <summary>
        /// The stored column behind the pace time, at 10,000 ticks per millisecond; the editor
        /// maximum becomes 3,276,750,000 ticks.
        /// </summary>
        [Column]
        public long ThyssenKruppPaceTimeTicks { get; set; }

        [IRDescription("When selected, the 'Default Floor' Feature is enabled in the ThyssenKrupp system.")]
        [Column]
        [IRCategory("ThyssenKrupp Options")]
        [IRDisplayName("Enable Default Floor")]
        public bool ThyssenKruppDefaultFloor { get; set; }

        #endregion

        #region High Level Lift Options

        /// <summary>
        /// Each permission group reference below is saved through its own foreign key column.
        /// </summary>
        [IRDescription("Users with this permission Group are VIP's")]
        [IRCategory("High Level Lift Options")]
        [ManyToOne(ColumnName = "HLIVIP_ID")]
        [IRDisplayName("VIP Permission Group")]
        public PermissionGroup HLIVIPGroup { get; set; }

        [IRDescription("Users with this permission Group are Special Services")]
        [IRCategory("High Level Lift Options")]
        [ManyToOne(ColumnName = "HLICabinCleaner_ID")]
        [IRDisplayName("Special Service Permission Group")]
        public PermissionGroup HLICabinCleanerGroup { get; set; }

        public EMSCTProgramming()
        {
            
        }

        #endregion

        /// <summary>
        /// Returns the same task type that the TypeId attribute on the class names.
        /// </summary>
        public override CommsTask.CommsTaskType Type => CommsTask.CommsTaskType.EMS;

        /// <summary>
        /// Runs the base setup first, then sets up the serial interface and the two offline panel
        /// lists, so a new record starts with them empty rather than null.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            Rs232 = new Rs232();

            OfflineCarPanels = new List<LiftFloor>();
            OfflineDestinationPanels = new List<LiftFloor>();
        }
    }
}
