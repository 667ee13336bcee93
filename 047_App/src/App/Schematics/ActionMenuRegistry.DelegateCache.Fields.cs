using System;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace App.Schematics
{
    public partial class ActionMenuRegistry
    {
        private sealed partial class DelegateCache
        {
            // The permission predicates the menu checks build on first use and keep.
            internal static Predicate<FeaturePermissions> AuxActionAllowedDelegate;
            internal static Predicate<FeaturePermissions> ControlLockerSendAllowedDelegate;
            internal static Func<IXLAVO.Integriti.DbObjects.ExternalCredentialData, bool> CredentialSendFilter;
            internal static Predicate<FeaturePermissions> DoorActionAllowedDelegate;
            internal static Predicate<FeaturePermissions> DoorListLatchAllowedDelegate;
            internal static Predicate<FeaturePermissions> DoorOverrideAllowedDelegate;
            internal static Predicate<FeaturePermissions> DoorOverrideSendAllowedDelegate;
            internal static Predicate<FeaturePermissions> DoorScheduleSendAllowedDelegate;
            internal static Predicate<FeaturePermissions> ForceCloseFilter;
            internal static Predicate<FeaturePermissions> HasSendActionPermissionDelegate;
            internal static Predicate<FeaturePermissions> LockDoorsAllowedDelegate;
            internal static Predicate<FeaturePermissions> LatchActionAllowedDelegate;
            internal static Predicate<FeaturePermissions> LatchUnlockDoorsAllowedDelegate;
            internal static Predicate<FeaturePermissions> LockActionAllowedDelegate;
            internal static Predicate<FeaturePermissions> LockerActionAllowedDelegate;
            internal static Predicate<FeaturePermissions> LockerBankSendAllowedDelegate;
            internal static Predicate<FeaturePermissions> OverrideCommandsAllowedDelegate;
            internal static Predicate<FeaturePermissions> OverrideCommandsAllowedFlagDelegate;
            internal static Predicate<FeaturePermissions> ScheduleActionAllowedDelegate;
            internal static Predicate<FeaturePermissions> SendActionAllowedForCommandsDelegate;
            internal static Predicate<FeaturePermissions> SendActionAllowedForOverrideDelegate;
            internal static Predicate<FeaturePermissions> SendActionEdgeFilter;
            internal static Predicate<FeaturePermissions> SendActionFilter;
            internal static Predicate<FeaturePermissions> SendActionFilterFifth;
            internal static Predicate<FeaturePermissions> SendActionFilterFirst;
            internal static Predicate<FeaturePermissions> SendActionFilterFourth;
            internal static Predicate<FeaturePermissions> SendActionFilterSecond;
            internal static Predicate<FeaturePermissions> SendActionFilterThird;
            internal static Predicate<FeaturePermissions> SendOverrideAllowedDelegate;
            internal static Predicate<FeaturePermissions> ServerAdminFilterFifth;
            internal static Predicate<FeaturePermissions> ServerAdminFilterFirst;
            internal static Predicate<FeaturePermissions> ServerAdminFilterFourth;
            internal static Predicate<FeaturePermissions> ServerAdminFilterSecond;
            internal static Predicate<FeaturePermissions> ServerAdminFilterThird;
            internal static Predicate<FeaturePermissions> UnlockActionAllowedDelegate;
            internal static Predicate<FeaturePermissions> WarnToneOverrideAllowedDelegate;
            internal static Predicate<FeaturePermissions> WarnToneOverrideCommandsAllowedDelegate;
            internal static Predicate<FeaturePermissions> WarnToneOverrideSendAllowedDelegate;
            internal static Predicate<FeaturePermissions> WarnToneSendAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsFreeAllLiftCarAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsSecureAllLiftCarListAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsDeisolateInputsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsSendActionAllowedForOverrideUnlockedDelegate;
            internal static Predicate<FeaturePermissions> IsSendOverrideAllowedForRemoveOverrideDelegate;
            internal static Predicate<FeaturePermissions> IsDesecureLiftCarsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsSendActionAllowedForRemoveOverrideDelegate;
            internal static Predicate<FeaturePermissions> IsSecureLiftCarsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsSendActionAllowedForOverrideLockedDelegate;
            internal static Predicate<FeaturePermissions> IsSendOverrideAllowedForOverrideLockedDelegate;
            internal static Predicate<FeaturePermissions> IsFreeAllLiftFloorAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsDesecureLiftFloorsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsSendOverrideAllowedForOverrideUnlockedDelegate;
            internal static Predicate<FeaturePermissions> IsFreeAllLiftFloorListAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsLockDoorListsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsIsolateInputsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsStickyIsolateInputsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsSecureAllLiftFloorAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsFreeAllLiftCarListAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsSecureAllLiftCarAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsRestoreLiftFloorsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsUnlockDoorListsTimedAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsRestoreLiftCarsAllowedDelegate;
            internal static Predicate<FeaturePermissions> IsSecureLiftFloorsAllowedDelegate;
        }
    }
}
