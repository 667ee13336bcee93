using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace App.Schematics
{
    public partial class NavigationTreeControl
    {
        /// <summary>
        /// The checks and the one action that ConfigureBarItemTags gives the tree's menu items.
        /// </summary>
        private sealed class Cache
        {
            public static readonly Cache Instance = new Cache();

            // Adding sites and labels and refreshing are open to every operator.
            public bool IsAlwaysEnabled() => true;
            public bool IsAlwaysVisible() => true;
            public bool IsAlwaysAllowed() => true;

            public bool CanEnrolControllers(FeaturePermissions p) => p.EnrolControllers;
            public bool CanEnrolControllersCheck(FeaturePermissions p) => p.EnrolControllers;
            public bool CanEnrolControllersGate(FeaturePermissions p) => p.EnrolControllers;

            /// <summary>Searches the network for controllers to enrol.</summary>
            public void OpenEditorDialog() => new DiscoverControllerForm().Show(ClientMetadataHolder.Instance.MainForm);

            // Third-party controllers and integrated devices: the operator may create that type.
            public bool HasSaltoPermission() => CanCreate(typeof(SaltoController));
            public bool HasDormakabaPermission() => CanCreate(typeof(DormakabaController));
            public bool HasVeldadex1KPermission() => CanCreate(typeof(Veldadex1KController));
            public bool HasSchindlerPermission() => CanCreate(typeof(SchindlerController));
            public bool CanCreateCctvRecorder() => CanCreate(typeof(IntegratedDevice));

            public bool IsManageLicensesAllowed(FeaturePermissions p) => p.CanManageLicenses;
            public bool IsResetControllerAllowed(FeaturePermissions p) => p.CanResetController;

            public bool IsLockLanAllowed(FeaturePermissions p) => p.CanLockLAN;
            public bool IsLanLockPermitted(FeaturePermissions p) => p.CanLockLAN;
            public bool IsLockLanGranted(FeaturePermissions p) => p.CanLockLAN;
            public bool IsLockLanEnabled(FeaturePermissions p) => p.CanLockLAN;

            public bool IsDisableModulesAllowed(FeaturePermissions p) => p.CanDisableModules;
            public bool IsDisableModulesPermitted(FeaturePermissions p) => p.CanDisableModules;
            public bool IsDisableModulesGranted(FeaturePermissions p) => p.CanDisableModules;
            public bool IsDisableModulesEnabled(FeaturePermissions p) => p.CanDisableModules;
            public bool IsDisableModulesActive(FeaturePermissions p) => p.CanDisableModules;
            public bool IsDisableModulesOk(FeaturePermissions p) => p.CanDisableModules;
            public bool IsDisableModulesVisible(FeaturePermissions p) => p.CanDisableModules;
            public bool IsDisableModulesReady(FeaturePermissions p) => p.CanDisableModules;

            private static bool CanCreate(System.Type type) => ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(type).Create;
        }
    }
}
