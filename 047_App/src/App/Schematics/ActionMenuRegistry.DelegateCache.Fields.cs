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
            internal static Predicate<FeaturePermissions> HoldAllowedDelegate;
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
            internal static Predicate<FeaturePermissions> c16e362bee8d22354ea28f20de47fe14b;
            internal static Predicate<FeaturePermissions> c19fa68d234c8772f6b7bf49371abe2e7;
            internal static Predicate<FeaturePermissions> c259555347038516a5eef22f514987725;
            internal static Predicate<FeaturePermissions> c42849484a626f26bb031e76755732e5f;
            internal static Predicate<FeaturePermissions> c44894fd3a1ba1bf80daf440e04376122;
            internal static Predicate<FeaturePermissions> c4a9fbc0b4b95282aa3f309f5e4da73db;
            internal static Predicate<FeaturePermissions> c5b4a5b69ab8b52bdc33b3529dc17927d;
            internal static Predicate<FeaturePermissions> c5c4dd1463cd7a2ab97392c4bf3f1c742;
            internal static Predicate<FeaturePermissions> c63099689a829070e71b9f8b3b1ccdbaf;
            internal static Predicate<FeaturePermissions> c67413480c0f83d4e3c45252a7b240358;
            internal static Predicate<FeaturePermissions> c67661f3c10e29f7d3d612e84899f8ecb;
            internal static Predicate<FeaturePermissions> c68c2ea7326f2c56be3a834f5e7d3d948;
            internal static Predicate<FeaturePermissions> c701530368f4cb4407e07bb3258f44f0b;
            internal static Predicate<FeaturePermissions> c7e8b114a5e0932ba27ceaf5c12de7dae;
            internal static Predicate<FeaturePermissions> c8899a799747af5eb650a4ee46f7ef975;
            internal static Predicate<FeaturePermissions> c9d88035bf7035b93647bac322f9c2559;
            internal static Predicate<FeaturePermissions> ca020567d7742a1faeb1f22b14cd7a480;
            internal static Predicate<FeaturePermissions> ca6a9a1f4755094ca399948ed079a7cca;
            internal static Predicate<FeaturePermissions> cae25f80f538d832fd995a0e9ac7ce0e9;
            internal static Predicate<FeaturePermissions> cb0b4cd0514f0e87c86bd59d2834ffc5c;
            internal static Predicate<FeaturePermissions> cca9f2ca9077483fa661b8f5fb13af8d5;
            internal static Predicate<FeaturePermissions> cccc55c550ff1aa669ffcb16508501a49;
            internal static Predicate<FeaturePermissions> cee639a4c765322b71ceca255f2f670de;
            internal static Predicate<FeaturePermissions> cfeca9e7e381451215763d584269a43a1;
        }
    }
}
