/*
 * Holds general, connectivity and lockout options for the ControlModule class, each backed by a
 * plain field. The Column and ManyToOne attributes map the values to storage, and the IR
 * attributes give display names, categories and descriptions. Both time settings are stored as
 * long tick counts and shown as TimeSpan properties that read and write those tick properties,
 * with PersistedProperty naming the stored column. No setter validates or raises change
 * notifications.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;

using IXLAVO.Util.Translation;
namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// ControlModule database object
    /// </summary>
    public partial class ControlModule : LANModuleBase, IDoorAccessModule,IDynamicPropertyVisibility
    {
        /// <summary>
        /// Defaults to 14 days. Per its description 0 turns caching off, and the setter accepts any
        /// byte from 0 to 255 unchanged.
        /// </summary>
        private byte mSaltoCacheDays = 14;
        [IRDescription("The number of days that a card will be cached for in Salto readers. (0 = cache disabled)")]
        [IRDisplayName("Salto Cache Duration")]
        [IRCategory("General Behaviour")]
        [Column]
        public byte SaltoCacheDays
        {
            get { return mSaltoCacheDays; }
            set { mSaltoCacheDays = value; }
        }

        //The number of rings to go off before the module attempts to answer 0 = disabled
        private Byte mRingsToAnswer;
        [IRCategory("Connectivity")]
        [IRDescription("The number of rings before the Module's modem answers.")]
        [IRDisplayName("Rings To Answer")]
        [Column]
        public Byte RingsToAnswer
        {
            get { return mRingsToAnswer; }
            set { mRingsToAnswer = value; }
        }

        /// <summary>
        /// Stored tick count behind FaxBypassTime. It has no display attributes, so it is edited
        /// only through the TimeSpan property below.
        /// </summary>
        private long mFaxBypassTimeTicks;
        [Column]
        public long FaxBypassTimeTicks
        {
            get { return mFaxBypassTimeTicks; }
            set { mFaxBypassTimeTicks = value; }
        }
        /// <summary>
        /// The editor bounds are 0 to UInt16.MaxValue * 5 = 65535 * 5 = 327675 ms, about 5 min
        /// 27.675 s, which is why the mask includes minutes. The setter itself stores any tick
        /// value, negative or sub-millisecond included.
        /// </summary>
        [IRDescription("The controller will immediately answer calls for this long after it has heard the line ring.")]
        [PersistedProperty("FaxBypassTimeTicks")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = UInt16.MaxValue * 5, EditMask="m 'mins' sss.fff 'secs'")]
        [IRDisplayName("Fax Bypass time (ms)")]
        [IRCategory("Connectivity")]
        public TimeSpan FaxBypassTime
        {
            // Converts with TimeSpan's 100 ns ticks: 2 seconds is stored as 20,000,000.
            get { return TimeSpan.FromTicks(FaxBypassTimeTicks); }
            set { FaxBypassTimeTicks = value.Ticks; }
        }

        // 0 = auto (recommended), otherwise, timeout used for ring cadence detection (should be less than 6 seconds)
        private long mRingCadenceTimeTicks;
        [Column]
        public long RingCadenceTimeTicks
        {
            get { return mRingCadenceTimeTicks; }
            set { mRingCadenceTimeTicks = value; }
        }
        /// <summary>
        /// Editor bounds are 0 to 100 * 255 = 25500 ms (25.5 s), shown in tenths of a second. The
        /// stored value 0 stands for auto detection.
        /// </summary>
        [PersistedProperty("RingCadenceTimeTicks")]
        [IRCategory("Connectivity")]
        [IRDescription("0 = auto (recommended).  Timeout used for ring cadence detection (should be less than 6 seconds)")]
        [IRDisplayName("Ring Cadence time")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 100 * 255, EditMask="ss.f 'secs'")]
        public TimeSpan RingCadenceTime
        {
            get { return TimeSpan.FromTicks(RingCadenceTimeTicks); }
            set { RingCadenceTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Stored through the RfDevice_ID foreign key column. The Composition attribute marks the
        /// Rs232 device as owned by this module rather than a shared object.
        /// </summary>
        Rs232 mRfDevice;
        [Composition] // Disregard module layout defaults, this is part of the parent object
        [ManyToOne(ColumnName="RfDevice_ID")]
        public Rs232 RfDevice
        {
            get { return mRfDevice; }
            set { mRfDevice = value; }
        }

        //The reader connected to the controller
        private Rs232 mSerialReader;
        /// <summary>
        /// Like RfDevice, this is an owned Rs232 object linked through its own foreign key column,
        /// SerialReader_ID.
        /// </summary>
        [Composition] // Disregard module layout defaults, this is part of the parent object
        [ManyToOne(ColumnName = "SerialReader_ID")]
        public Rs232 SerialReader
        {
            get { return mSerialReader; }
            set { mSerialReader = value; }
        }

        // Lockout the installer after arming
        private Boolean mLockoutOnArm;
        [IRDescription("Lockout installer on arming")]
        [IRCategory("Lockout Settings")]
        [IRDisplayName("User Lockout")]
        [Column]
        public Boolean LockoutOnArm
        {
            get { return mLockoutOnArm; }
            set { mLockoutOnArm = value; }
        }

        /// <summary>
        /// A plain on/off column with no logic attached here.
        /// </summary>
        bool mEnableAURM;
        [Column]
        [IRCategory("General Behaviour")]
        [IRDisplayName("Enable AURM")]
        [IRDescription("Enables AURM for this controller")]
        public bool EnableAURM
        {
            get { return mEnableAURM; }
            set { mEnableAURM = value; }
        }

        bool mEnableGlobalPassback;
        [IRCategory("General Behaviour")]
        [IRDisplayName("Enable Global Antipassback")]
        [IRDescription("Enables the use of Global Antipassback (Location Based instead of Area Based)")]
        [Column]
        public bool EnableGlobalPassback
        {
            get { return mEnableGlobalPassback; }
            set { mEnableGlobalPassback = value; }
        }

		// When enabled, the controller operates in accordance with the EN50131 standard
        private Boolean mEN50131Enabled;
		[IRDescription("Configures this controller to operate in accordance with the EN50131 standard")]
        [IRDisplayName("Enable EN50131 Processing")]
        [Column]
        [IRCategory("General Behaviour")]
        public Boolean EN50131Enabled
        {
            get { return mEN50131Enabled; }
            set { mEN50131Enabled = value; }
        }

        /// <summary>
        /// Unlike the other options, it has a Column attribute but no display name, category or
        /// description.
        /// </summary>
        private Boolean mEncryptedLAN;
        [Column]
        public Boolean EncryptedLAN
        {
            get { return mEncryptedLAN; }
            set { mEncryptedLAN = value; }
        }
    }
}
