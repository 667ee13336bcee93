/*
 * A door record that the ORM persists, holding a configuration object whose concrete type depends
 * on the type of the controller the door belongs to. When the controller changes,
 * OnControllerChanged clears the configuration, keeps it, or replaces it with a new one built by
 * DoorConfiguration.DoorConfigFromControllerType. The obsolete flat properties forward reads and
 * writes to that configuration only when it is an IntegritiDoorConfiguration. For any other
 * configuration type, or none, they read a fixed fallback and ignore writes. Each has a
 * ShouldSerializeX method returning false, so serializers and designers that honour that naming
 * pattern skip them and the values are stored once, under Configuration.
 */
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Util.Translation;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    [IXLAVO.ORM.Mapping.TypeIdAttribute(EntityType.Door)]
    [Serializable]
    [Table]
    [EntityDisplayName("Door", "Doors")]
    [InterceptCriteria(typeof(DoorConfigurationInterceptor))]
    public partial class Door : ControllerEntity, IControlNeedsConfirmation
    {
        /// <summary>
        /// Hands the controller and door number to ControllerEntity. Configuration is not assigned
        /// here, so whether a door starts with one depends on the base class calling
        /// OnControllerChanged.
        /// </summary>
        public Door(ControllerBase controller, int number)
            : base(controller, number)
        {
        }
        /// <summary>
        /// Assigns nothing itself, so Controller and Configuration keep whatever the base class and
        /// any later property setting give them.
        /// </summary>
        public Door()
        { }

        /// <summary>
        /// Reports Door, the same value the TypeIdAttribute on the class carries, so the entity
        /// type seen through the base class matches the mapped type id.
        /// </summary>
        protected override EntityType EntityType
        {
            get { return EntityType.Door; }
        }

        /// <summary>
        /// Marked as a composition, so the door owns this configuration rather than sharing it. It
        /// is null whenever the door has no controller, and OnControllerChanged may replace it,
        /// discarding its settings.
        /// </summary>
        [ManyToOne, Composition]
        [DisplayName("Configuration")]
        [ShowInCustomisationForm(ShowNested = true)]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public DoorConfiguration Configuration { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Requires Operator Confirmation")]
        [IRDescription("When selected, any operator attempting to control this item from an edit dialog or list context menu will need to confirm their intended action by clicking 'Yes' in the confirmation dialog.\nAdditionally, if they proceed, the time spent reading the confirmation dialog will be logged in review.")]
        public bool RequiresOperatorConfirmation { get; set; }
        /// <summary>
        /// The action argument is ignored: every action on this door gets the same answer, the
        /// stored RequiresOperatorConfirmation flag.
        /// </summary>
        public bool RequiresConfirmation(Action action)
        {
            return RequiresOperatorConfirmation;
        }

        [ReadOnly(true)]
        [IRDisplayName("Door State")]
        [IRCategory("State")]
        [Visibility(Level = VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter)]
        public DoorState State
        {
            // The as cast yields null rather than throwing when the base state is missing or of
            // some other state type.
            get { return base.State as DoorState; }
            set { base.State = value; }
        }

        /// <summary>
        /// Keeps Configuration in step with the controller's type: none without a controller,
        /// otherwise an instance of the class DoorConfigFromControllerType picks for that
        /// controller type.
        /// </summary>
        protected override void OnControllerChanged()
        {
            // The base handling runs first, so the checks below read the Controller value as the
            // base class leaves it.
            base.OnControllerChanged();

            // With no controller there is no controller type to choose a configuration class from,
            // so any existing configuration and its settings are dropped.
            if (Controller == null)
            {
                Configuration = null;
                return;
            }
            // A fresh configuration is built on every controller change, even when it ends up
            // unused below.
            DoorConfiguration newConfig = DoorConfiguration.DoorConfigFromControllerType(Controller.ControllerType);
            // Compares exact runtime types, not assignability. Moving the door between two
            // controllers whose types map to the same configuration class keeps the existing
            // object and all its settings. A move that maps to a different class discards them for
            // the new defaults, and a subclass and its base count as different.
            if (Configuration != null && Configuration.GetType().Equals(newConfig.GetType()))
                return;
            // Replacing the object rather than copying fields means settings from the old
            // configuration type do not carry over to the new one.
            Configuration = newConfig;
        }

        #region Backwards compatibility

        // These properties are here for backwards compatibility.

        [Obsolete("Use Door Configuration property instead")]
        public Entity DoorType
        {
            // Every obsolete property below repeats this pattern: the pattern-matched cast yields
            // null for any configuration that is not an IntegritiDoorConfiguration, including a
            // null one, so reference-typed properties read null in that case.
            get => (Configuration as IntegritiDoorConfiguration)?.DoorType;
            set
            {
                // With no IntegritiDoorConfiguration present, the assignment is silently
                // discarded, so reading the property straight back still gives the fallback rather
                // than the value written.
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.DoorType = value;
            }
        }
        /// <summary>
        /// Returning false keeps this forwarding property out of serialized output. Its value is
        /// written once, inside Configuration, instead of twice under two names.
        /// </summary>
        public bool ShouldSerializeDoorType() => false;

        [Obsolete("Use Door Configuration property instead")]
        public Area InsideArea
        {
            get => (Configuration as IntegritiDoorConfiguration)?.InsideArea;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.InsideArea = value;
            }
        }
        public bool ShouldSerializeInsideArea() => false;

        [Obsolete("Use Door Configuration property instead")]
        public Area OutsideArea
        {
            get => (Configuration as IntegritiDoorConfiguration)?.OutsideArea;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.OutsideArea = value;
            }
        }
        public bool ShouldSerializeOutsideArea() => false;

        [Obsolete("Use Door Configuration property instead")]
        public Location InsideLocation
        {
            get => (Configuration as IntegritiDoorConfiguration)?.InsideLocation;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.InsideLocation = value;
            }
        }
        public bool ShouldSerializeInsideLocation() => false;

        [Obsolete("Use Door Configuration property instead")]
        public Location OutsideLocation
        {
            get => (Configuration as IntegritiDoorConfiguration)?.OutsideLocation;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.OutsideLocation = value;
            }
        }
        public bool ShouldSerializeOutsideLocation() => false;


        [Obsolete("Use Door Configuration property instead")]
        public Door LeafDoor
        {
            get => (Configuration as IntegritiDoorConfiguration)?.LeafDoor;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.LeafDoor = value;
            }
        }
        public bool ShouldSerializeLeafDoor() => false;


        [Obsolete("Use Door Configuration property instead")]
        public Auxiliary LockAux
        {
            get => (Configuration as IntegritiDoorConfiguration)?.LockAux;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.LockAux = value;
            }
        }
        public bool ShouldSerializeLockAux() => false;


        [Obsolete("Use Door Configuration property instead")]
        public long UnlockTimeStandardTicks
        {
            // For value types the null from the cast is replaced by default, so a door without an
            // IntegritiDoorConfiguration reports 0 ticks rather than throwing.
            get => (Configuration as IntegritiDoorConfiguration)?.UnlockTimeStandardTicks ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.UnlockTimeStandardTicks = value;
            }
        }
        /// <summary>
        /// Same as the other ShouldSerialize methods: the tick count is left to Configuration.
        /// </summary>
        public bool ShouldSerializeUnlockTimeStandardTicks() => false;


        [Obsolete("Use Door Configuration property instead")]
        public TimeSpan UnlockTimeStandard
        {
            // Falls back to default(TimeSpan), a zero duration. Both this and the ticks property
            // forward to the configuration, and any link between the two values is kept there, not
            // here.
            get => (Configuration as IntegritiDoorConfiguration)?.UnlockTimeStandard ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.UnlockTimeStandard = value;
            }
        }
        public bool ShouldSerializeUnlockTimeStandard() => false;


        [Obsolete("Use Door Configuration property instead")]
        public long UnlockTimeHandicappedTicks
        {
            // Falls back to 0 ticks without an IntegritiDoorConfiguration, the same as the
            // standard unlock time.
            get => (Configuration as IntegritiDoorConfiguration)?.UnlockTimeHandicappedTicks ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.UnlockTimeHandicappedTicks = value;
            }
        }
        public bool ShouldSerializeUnlockTimeHandicappedTicks() => false;

        [Obsolete("Use Door Configuration property instead")]
        public TimeSpan UnlockTimeHandicapped
        {
            get => (Configuration as IntegritiDoorConfiguration)?.UnlockTimeHandicapped ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.UnlockTimeHandicapped = value;
            }
        }
        public bool ShouldSerializeUnlockTimeHandicapped() => false;


        [Obsolete("Use Door Configuration property instead")]
        public long DOTLTimeTicks
        {
            // Falls back to 0 ticks without an IntegritiDoorConfiguration, like the other tick
            // properties.
            get => (Configuration as IntegritiDoorConfiguration)?.DOTLTimeTicks ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.DOTLTimeTicks = value;
            }
        }
        public bool ShouldSerializeDOTLTimeTicks() => false;


        [Obsolete("Use Door Configuration property instead")]
        public TimeSpan DOTLTime
        {
            get => (Configuration as IntegritiDoorConfiguration)?.DOTLTime ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.DOTLTime = value;
            }
        }
        public bool ShouldSerializeDOTLTime() => false;


        [Obsolete("Use Door Configuration property instead")]
        public long WarnTimeTicks
        {
            get => (Configuration as IntegritiDoorConfiguration)?.WarnTimeTicks ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.WarnTimeTicks = value;
            }
        }
        public bool ShouldSerializeWarnTimeTicks() => false;


        [Obsolete("Use Door Configuration property instead")]
        public TimeSpan WarnTime
        {
            // Falls back to a zero TimeSpan, so a door with another configuration type reports no
            // warning time at all.
            get => (Configuration as IntegritiDoorConfiguration)?.WarnTime ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.WarnTime = value;
            }
        }
        public bool ShouldSerializeWarnTime() => false;


        [Obsolete("Use Door Configuration property instead")]
        public long ChallengeTimeoutTicks
        {
            get => (Configuration as IntegritiDoorConfiguration)?.ChallengeTimeoutTicks ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.ChallengeTimeoutTicks = value;
            }
        }
        public bool ShouldSerializeChallengeTimeoutTicks() => false;


        [Obsolete("Use Door Configuration property instead")]
        public TimeSpan ChallengeTimeout
        {
            get => (Configuration as IntegritiDoorConfiguration)?.ChallengeTimeout ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.ChallengeTimeout = value;
            }
        }
        public bool ShouldSerializeChallengeTimeout() => false;


        [Obsolete("Use Door Configuration property instead")]
        public Interlock Interlock
        {
            // Reads null without an IntegritiDoorConfiguration, so callers get no interlock rather
            // than an exception.
            get => (Configuration as IntegritiDoorConfiguration)?.Interlock;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.Interlock = value;
            }
        }
        public bool ShouldSerializeInterlock() => false;


        [Obsolete("Use Door Configuration property instead")]
        public byte EntryAreaTimedBypass
        {
            // The byte fallback is 0. A written value goes to the configuration unchanged, with no
            // range check in this class.
            get => (Configuration as IntegritiDoorConfiguration)?.EntryAreaTimedBypass ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.EntryAreaTimedBypass = value;
            }
        }
        public bool ShouldSerializeEntryAreaTimedBypass() => false;


        [Obsolete("Use Door Configuration property instead")]
        public byte ExitAreaTimedBypass
        {
            get => (Configuration as IntegritiDoorConfiguration)?.ExitAreaTimedBypass ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.ExitAreaTimedBypass = value;
            }
        }
        public bool ShouldSerializeExitAreaTimedBypass() => false;


        [Obsolete("Use Door Configuration property instead")]
        public bool TenancyAreaCounting
        {
            // The bool properties fall back to false explicitly, which is the same as default for
            // bool.
            get => (Configuration as IntegritiDoorConfiguration)?.TenancyAreaCounting ?? false;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.TenancyAreaCounting = value;
            }
        }
        public bool ShouldSerializeTenancyAreaCounting() => false;


        [Obsolete("Use Door Configuration property instead")]
        public bool GenerateDoorNotOpenedReview
        {
            get => (Configuration as IntegritiDoorConfiguration)?.GenerateDoorNotOpenedReview ?? false;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.GenerateDoorNotOpenedReview = value;
            }
        }
        public bool ShouldSerializeGenerateDoorNotOpenedReview() => false;


        [Obsolete("Use Door Configuration property instead")]
        public bool SaveOpenReview
        {
            get => (Configuration as IntegritiDoorConfiguration)?.SaveOpenReview ?? false;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.SaveOpenReview = value;
            }
        }
        public bool ShouldSerializeSaveOpenReview() => false;


        [Obsolete("Use Door Configuration property instead")]
        public bool SuppressAuxReview
        {
            get => (Configuration as IntegritiDoorConfiguration)?.SuppressAuxReview ?? false;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.SuppressAuxReview = value;
            }
        }
        public bool ShouldSerializeSuppressAuxReview() => false;


        [Obsolete("Use Door Configuration property instead")]
        public IntegritiDoorConfiguration.DoorRelockModes ReLockMode
        {
            // Unlike the value-typed properties above, the fallback is the named member OnSeal
            // rather than default. A door without an IntegritiDoorConfiguration reports relocking
            // on seal.
            get => (Configuration as IntegritiDoorConfiguration)?.ReLockMode ?? IntegritiDoorConfiguration.DoorRelockModes.OnSeal;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.ReLockMode = value;
            }
        }
        public bool ShouldSerializeReLockMode() => false;


        [Obsolete("Use Door Configuration property instead")]
        public bool NoPassbackOnEntry
        {
            get => (Configuration as IntegritiDoorConfiguration)?.NoPassbackOnEntry ?? false;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.NoPassbackOnEntry = value;
            }
        }
        public bool ShouldSerializeNoPassbackOnEntry() => false;


        [Obsolete("Use Door Configuration property instead")]
        public bool NoPassbackOnExit
        {
            get => (Configuration as IntegritiDoorConfiguration)?.NoPassbackOnExit ?? false;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.NoPassbackOnExit = value;
            }
        }
        public bool ShouldSerializeNoPassbackOnExit() => false;


        [Obsolete("Use Door Configuration property instead")]
        public long ForceDebounceTicks
        {
            // Falls back to 0 ticks without an IntegritiDoorConfiguration.
            get => (Configuration as IntegritiDoorConfiguration)?.ForceDebounceTicks ?? default;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.ForceDebounceTicks = value;
            }
        }
        public bool ShouldSerializeForceDebounceTicks() => false;

        [Obsolete("Use Door Configuration property instead")]
        public TimeSpan ForceDebounce
        {
            // TimeSpan.Zero is the same value the other TimeSpan properties get from default.
            get => (Configuration as IntegritiDoorConfiguration)?.ForceDebounce ?? TimeSpan.Zero;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.ForceDebounce = value;
            }
        }
        public bool ShouldSerializeForceDebounce() => false;

        [Obsolete("Use Door Configuration property instead")]
        public IntegritiDoorConfiguration.DoorFollowsAreaState DoorStateFollowsArea
        {
            // Without an IntegritiDoorConfiguration the door reports None, the explicit fallback
            // named here.
            get => (Configuration as IntegritiDoorConfiguration)?.DoorStateFollowsArea ?? IntegritiDoorConfiguration.DoorFollowsAreaState.None;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.DoorStateFollowsArea = value;
            }
        }
        public bool ShouldSerializeDoorStateFollowsArea() => false;


        [Obsolete("Use Door Configuration property instead")]
        public IntegritiDoorConfiguration.PhysicalTypes PhysicalType
        {
            // The explicit fallback is the Normal physical type.
            get => (Configuration as IntegritiDoorConfiguration)?.PhysicalType ?? IntegritiDoorConfiguration.PhysicalTypes.Normal;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.PhysicalType = value;
            }
        }
        public bool ShouldSerializePhysicalType() => false;


        [Obsolete("Use Door Configuration property instead")]
        public Entity InhibitInput
        {
            get => (Configuration as IntegritiDoorConfiguration)?.InhibitInput;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.InhibitInput = value;
            }
        }
        public bool ShouldSerializeInhibitInput() => false;


        [Obsolete("Use Door Configuration property instead")]
        public IntegritiDoorConfiguration.OfflineInclination WhenOffline
        {
            // The fallback is Permissive, so a door whose configuration is not an
            // IntegritiDoorConfiguration reports permissive offline behaviour even though nothing
            // stores that choice.
            get => (Configuration as IntegritiDoorConfiguration)?.WhenOffline ?? IntegritiDoorConfiguration.OfflineInclination.Permissive;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.WhenOffline = value;
            }
        }
        public bool ShouldSerializeWhenOffline() => false;

        [Obsolete("Use Door Configuration property instead")]
        public TimePeriod FreeAccessTimePeriod
        {
            // Reference-typed, so it reads null when there is no IntegritiDoorConfiguration, in
            // line with the other entity-valued properties.
            get => (Configuration as IntegritiDoorConfiguration)?.FreeAccessTimePeriod;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.FreeAccessTimePeriod = value;
            }
        }
        public bool ShouldSerializeFreeAccessTimePeriod() => false;

        [Obsolete("Use Door Configuration property instead")]
        public Action DoorAction
        {
            // Reads null without an IntegritiDoorConfiguration, and writes are then discarded like
            // every other forwarding property.
            get => (Configuration as IntegritiDoorConfiguration)?.DoorAction;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.DoorAction = value;
            }
        }
        public bool ShouldSerializeDoorAction() => false;

        [Obsolete("Use Door Configuration property instead")]
        public Action TwoBadgeAction
        {
            // Follows the same forwarding: null on read and ignored on write unless Configuration
            // is an IntegritiDoorConfiguration.
            get => (Configuration as IntegritiDoorConfiguration)?.TwoBadgeAction;
            set
            {
                if (Configuration is IntegritiDoorConfiguration idc)
                    idc.TwoBadgeAction = value;
            }
        }
        /// <summary>
        /// Like every ShouldSerialize method in this region, it returns false so this value is
        /// serialized only through Configuration.
        /// </summary>
        public bool ShouldSerializeTwoBadgeAction() => false;


        #endregion
    }
}
