/*
 * Stores the settings for one kind of third-party door: device type, buzzer and light-ring flags,
 * a lock timer and a linked time period. ORM attributes map each setting to a column, and display
 * attributes label it for property editing. The lock timer is kept as a tick count but exposed as
 * a TimeSpan. A visibility check hides three inherited properties that this door kind does not
 * use.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Doors
{
    [EntityDisplayName("Dormakaba Door Configuration", "Dormakaba Door Configurations")]
    [Union]
    [TypeId(DoorConfiguration.DoorConfigType.DormakabaDoor)]
    public class DormakabaDoorConfiguration : ThirdPartyDoorConfiguration, IDynamicPropertyVisibility
    {
        public DormakabaDoorConfiguration() : base() { }

        /// <summary>
        /// Returns the same door kind that is given to the TypeId attribute on the class.
        /// </summary>
        protected override DoorConfigType Type => DoorConfigType.DormakabaDoor;

        public override bool CanHaveDynamicUnlockTime => true;

        [IRDisplayName("Dormakaba Device Type")]
        [IRDescription("Select the type of Device for this Door")]
        [IRCategory("Hardware Settings")]
        [Column]
        public DormakabaDoorType DormakabaDoorType { get; set; }

        [IRDisplayName("Activate Buzzer")]
        [IRDescription("If enabled, this door's buzzer will activate when the door is opened")]
        [IRCategory("Hardware Settings")]
        [Column]
        public bool ActivateBuzzer { get; set; }
        
        [IRDisplayName("Activate Light Ring")]
        [IRDescription("If enabled, this door's light ring will activate when the door is opened")]
        [IRCategory("Hardware Settings")]
        [Column]
        public bool ActivateLightRing { get; set; }

        /// <summary>
        /// Backing column for LockTimer, counted in 100-nanosecond ticks, so a 5-second timer is
        /// stored as 50,000,000.
        /// </summary>
        [Column]
        public long LockTimerTicks { get; set; }

        /// <summary>
        /// How long the lock stays locked before it recovers; the plug-in sends it to the
        /// actuator as its bolt recreation time.
        /// </summary>
        [PersistedProperty("LockTimerTicks")]
        [IRDisplayName("Lock Timer")]
        [IRCategory("Hardware Settings")]
        public System.TimeSpan LockTimer
        {
            get => System.TimeSpan.FromTicks(LockTimerTicks);
            set => LockTimerTicks = value.Ticks;
        }

        /// <summary>
        /// Stored as a reference through the TimeProProfile_ID column instead of as inline values.
        /// </summary>
        [IRDisplayName("TimePro Time Period")]
        [IRDescription("The Time Period that will be used as this Dormakaba Door's TimePro Profile.")]
        [IRCategory("Time Profile Settings")]
        [ManyToOne(ColumnName = "TimeProProfile_ID")]
        public TimePeriod TimeProProfile { get; set; }

        /// <summary>
        /// Reports false for door type, handicapped unlock time and free access period, and true
        /// for any other name, including unknown ones. Because the class lists the interface
        /// itself, calls made through that interface reach this method.
        /// </summary>
        public new bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(DoorType):
                case nameof(UnlockTimeHandicapped):
                case nameof(FreeAccessTimePeriod):
                    return false;
            }

            return true;
        }
    }
}
