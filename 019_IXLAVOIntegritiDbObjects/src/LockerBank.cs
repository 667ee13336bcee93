using System;
using System.ComponentModel;

using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    #region Classes
    /// <summary>
    /// A logical grouping of Lockers, that share a <see cref="SiteBank"/> and <see cref="FixedPortController"/>
    /// </summary>
    [Serializable]
    [IXLAVO.ORM.Mapping.TypeId(EntityType.LockerBank)]
    [EntityDisplayName("Locker Bank", "Locker Banks")]
    [Table]
    public partial class LockerBank : ControllerEntity
    {
        #region Enums
        /// <summary>
        /// An enumeration for the allocation mode of a locker bank
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum LockerAllocationModes
        {
            /// <summary>
            /// The lockers in this bank will be allocated until all lockers in the bank are checked out
            /// </summary>
            [IRDescription("Dynamic - Unlimited")]
            DynamicUnlimited = 0,

            /// <summary>
            /// A users can only check out a single locker from this bank at a time
            /// </summary>
            [IRDescription("Dynamic - 1 per User (per bank)")]
            DynamicPerBank = 1,

            /// <summary>
            /// Each locker is assigned to a user and cannot be used by other users
            /// </summary>
            [IRDescription("Pre-Assigned")]
            Static = 2
        }
        #endregion Enums

        #region Constructors
        /// <summary>
        /// Create a new LockerBank
        /// </summary>
        /// <param name="controller">The controller this LockerBank is attached to</param>
        /// <param name="number">The number of the bank</param>
        public LockerBank(Controller controller, int number) : base(controller, number) { }

        /// <summary>
        /// CTOR that is required for IR.ORM persistance that is used Internally
        /// </summary>
        public LockerBank() { }
        #endregion Constructors

        #region Overrides
        /// <summary>
        /// <see cref="Entity.EntityType"/>
        /// </summary>
        protected override EntityType EntityType { get { return EntityType.LockerBank; } }
        #endregion Overrides

        #region Properties
        /// <summary>
        /// The allocation mode of the Locker Bank. If <see cref="LockerAllocationModes.DynamicUnlimited"/> is
        /// set then when an authenticated card holder presents their card on the associated reader
        /// one of the lockers in this Locker Bank will be made available to checkout. <see cref="LockerAllocationModes.DynamicPerBank"/>
        /// allows a card holder to only claim one locker at a time.
        /// </summary>
        [IRDisplayName("Allocation Mode")]
        [IRDescription("Dynamic Modes allow card holders to 'claim' lockers by presenting their card at the reader.")]
        [Column]
        public LockerAllocationModes LockerAllocationMode { get; set; }

        /// <summary>
        /// Determines how long the lock auxiliary remains On when the Locker is Unlocked in static mode.
        /// </summary>
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRDisplayName("Unlock Time")]
        [IRDescription("Determines how long the lock auxiliary remains On when the Locker is Unlocked in static mode.")]
        [PersistedProperty("UnlockTimeTicks")]
        public TimeSpan UnlockTime
        {
            // The editor range of 0 to 65535000 ms is 0 to 65535 seconds, about 18 hours 12
            // minutes; a TimeSpan outside that range can still be assigned here, since neither
            // accessor enforces it.
            get { return TimeSpan.FromTicks(UnlockTimeTicks); }
            // Only the tick count is stored, so a read always rebuilds the TimeSpan from
            // UnlockTimeTicks and keeps full tick precision, e.g. 5 seconds is held as 50,000,000
            // ticks.
            set { UnlockTimeTicks = value.Ticks;}
        }
        /// <summary>
        /// This is the mapped column behind UnlockTime, named in its PersistedProperty attribute;
        /// renaming it means updating that attribute and the table mapping together.
        /// </summary>
        [Column]
        public long UnlockTimeTicks { get; set; }


        /// <summary>
        /// Gets/Sets the default value of the SaveAuxReview property for all
        /// <see cref="Locker"/>s assigned to this <see cref="LockerBank"/>
        /// </summary>
        [Column]
        [IRDisplayName("Save Aux Review")]
        public bool SaveAuxReview { get; set; }

        #endregion Properties

        /// <summary>
        /// This adds nothing to the base behaviour, so new properties start at their type defaults:
        /// DynamicUnlimited allocation, a zero unlock time and SaveAuxReview off.
        /// </summary>
        protected override void Preconstructor()
        {
            // Any defaults set here must come after this call so that the base class does not
            // overwrite them.
            base.Preconstructor();
        }
    }
    #endregion Classes
}
