using IXLAVO.Integriti.DbObjects.Permissions;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The licence checks of the server's Api stay in force: with no licence loaded a plug-in is handed no Api
    /// (PluginHost.GetAPI through IntegratedDeviceSyncService.TryGetLicenseFeature) and an operator's actions
    /// through the Api are refused (Api.SendAction reads FeaturePermissions.CoreLogicPresence).
    /// </summary>
    public class PluginApiLicenceTests
    {
        [Fact]
        public void WithoutALicencePluginsGetNoApiAndOperatorsSendNoActions()
        {
            LicenseManager2 previous = LicenseManager2.Instance;
            LicenseManager2.Initialize(null);
            try
            {
                Assert.False(IntegratedDeviceSyncService.TryGetLicenseFeature("integration-key", out bool multipleDevicePerPlugin));
                Assert.False(multipleDevicePerPlugin);
                Assert.False(new FeaturePermissions().CoreLogicPresence);
            }
            finally
            {
                LicenseManager2.Initialize(previous);
            }
        }
    }
}
