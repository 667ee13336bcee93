/*
 * Timer and network settings of a control module, held as database columns. Each timer is stored
 * in a long tick-count column and exposed through a TimeSpan property that only converts to and
 * from that count, so the two always agree and the TimeSpan keeps no state of its own. The
 * TimeSpan properties carry the display name, category and editor limits, while PersistedProperty
 * ties each one to its tick column.
 */
using PostSharp.Aspects;
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Control Module
    /// </summary>
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        [IRDisplayName("Disable Ethernet LAN")]
        [Column]
        [IRCategory("Ethernet LAN Options")]
        [IRDescription("If set, communication over Ethernet LAN for both TCP and UDP (normally port 5381) will be disabled.")]
        public bool DisableEthernetLAN { get; set; }

        [IRDisplayName("Disable Zero-Configuration Networking")]
        [Column]
        [IRCategory("Ethernet LAN Options")]
        [IRDescription("If set, all Zero-Configuration communication on UDP port 5353 will be disabled.")]
        [RequiredFirmwareVersion("21.0")]
        public bool DisableZeroconf { get; set; }

        [IRDisplayName("AC Hold-off Timer Review")]
        [Column]
        [IRCategory("General Behaviour")]
        [IRDescription("Set to enable AC Hold-off Timer Review. If set, enables review messages for AC Hold-off timer.")]
        [RequiredFirmwareVersion("24.0")]
        public bool ACHoldoffReview { get; set; }
        
        /// <summary>
        /// Unlike the timers below, this is a raw number with no TimeSpan wrapper; the 100 ms steps
        /// and the range named in the description are neither checked nor converted here.
        /// </summary>
        [Column]
        [IRDescription("Defines the Wait Time that will be used after each ring cadence on an incoming call.  Programmable in 100 milliSecond increments from 100 milliSeconds to 25.5 seconds")]
        public uint RingCadence { get; set; }

        /// <summary>
        /// Tick count behind AcHoldoff; one tick is 100 ns, so a 30 second hold-off is stored as
        /// 300,000,000.
        /// </summary>
        [Column]
        public long AcHoldoffTicks { get; set; }

        /// <summary>
        /// The AC fail hold-off
        /// </summary>
        /// <value>
        /// The ac fail hold-off.
        /// </value>
        [IRDisplayName("AC Hold-off time")]
        [IRCategory("General Behaviour")]
        [IRDescription("The AC Fail Holdoff time, is the period of time required to pass before the control module registers an AC fail. \r\nThis allows for brief AC mains supply outages to occur without triggering an AC Fail Alarm.")]
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = 65535000,
            EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty(nameof(AcHoldoffTicks))]
        public TimeSpan AcHoldoff
        {
            get
            {
                // FromTicks rebuilds the exact TimeSpan from the stored count, so a zero column
                // reads back as TimeSpan.Zero.
                return TimeSpan.FromTicks(AcHoldoffTicks);
            }
            set
            {
                // Stores the full tick value with no rounding or range check; the setter itself
                // does not enforce the TimeEditor limit of 65535000 ms, which is 18 hours 12
                // minutes 15 seconds.
                AcHoldoffTicks = value.Ticks;
            }
        }

        [Column]
        public long DefaultBatteryTestTimeTicks { get; set; }

        /// <summary>
        /// The editor allows up to 3932100000 ms, which is 45 days 12 hours 15 minutes, so the edit
        /// mask includes a days field that the other timers lack.
        /// </summary>
        [IRDescription("Default battery test time")]
        [TimeEditor(MinimumValueMS = 0,
           MaximumValueMS = 3932100000,
           EditMask = "dd 'days,' hh 'hours' mm 'mins'")]
        public TimeSpan DefaultBatteryTestTime
        {
            get
            {
                return TimeSpan.FromTicks(DefaultBatteryTestTimeTicks);
            }
            set
            {
                DefaultBatteryTestTimeTicks = value.Ticks;
            }
        }

        [Column]
        public long WarnTimeTicks { get; set; }

        /// <summary>
        /// The limit here is 6553500 ms, a tenth of the other timers' limit, which is 1 hour 49
        /// minutes 13.5 seconds, so the mask's single-digit hour field is enough.
        /// </summary>
        [IRDisplayName("Warning Time")]
        [IRCategory("General Behaviour")]
        [IRDescription("Global warning time for all deferred arming areas. \r\nDetermines the Warning Time that will be provided prior to an Area Arming when it has a Defer Arm Timer running.")]
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = 6553500,
            EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty(nameof(WarnTimeTicks))]
        public TimeSpan WarnTime
        {
            get
            {
                return TimeSpan.FromTicks(WarnTimeTicks);
            }
            set
            {
                WarnTimeTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Tick column for ThreeBadgeWait, read and written through that property with
        /// TimeSpan.FromTicks and Ticks.
        /// </summary>
        [Column]
        public long ThreeBadgeWaitTicks { get; set; }

        [IRDescription("Global 3 badge wait time for all readers")]
        [IRDisplayName("Three Badge Wait")]
        [IRCategory("General Behaviour")]
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = 65535000,
            EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty(nameof(ThreeBadgeWaitTicks))]
        public TimeSpan ThreeBadgeWait
        {
            get
            {
                return TimeSpan.FromTicks(ThreeBadgeWaitTicks);
            }
            set
            {
                ThreeBadgeWaitTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Tick column for DualWait; a 5 second wait round-trips through the property as 50,000,000
        /// ticks.
        /// </summary>
        [Column]
        public long DualWaitTicks { get; set; }

        /// <summary>
        /// Gets or sets the dual wait
        /// </summary>
        /// <value>
        /// The dual wait.
        /// </value>
        [IRDisplayName("Dual Wait Time")]
        [IRCategory("General Behaviour")]
        [IRDescription("Determines the length of the wait timer for Dual User and Card & PIN operations.")]
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = 65535000,
            EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty(nameof(DualWaitTicks))]
        public TimeSpan DualWait
        {
            get
            {
                return TimeSpan.FromTicks(DualWaitTicks);
            }
            set
            {
                DualWaitTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Tick column for CardWait, the card-learning wait; any TimeSpan written through CardWait,
        /// including a negative one, is stored as its tick count unchanged.
        /// </summary>
        [Column]
        public long CardWaitTicks { get; set; }

        [IRDescription("Card wait time when learning cards")]
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = 65535000,
            EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan CardWait
        {
            get
            {
                return TimeSpan.FromTicks(CardWaitTicks);
            }
            set
            {
                CardWaitTicks = value.Ticks;
            }
        }
    }
}
