using System.IO;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class PluginLoaderTests
    {
        [Fact]
        public void RootCopiesOfServerPluginFilesAreRemovedButConfigFilesStay()
        {
            var root = Path.Combine(Path.GetTempPath(), "PluginLoaderTests_" + Path.GetRandomFileName());
            var serverPlugins = Path.Combine(root, "Plugins", "ServerPlugins");
            Directory.CreateDirectory(serverPlugins);
            foreach (var name in new[] { "Camera.dll", "Camera.dll.config" })
            {
                File.WriteAllText(Path.Combine(serverPlugins, name), "plugin");
                File.WriteAllText(Path.Combine(root, name), "root");
            }
            File.WriteAllText(Path.Combine(root, "Other.dll"), "root");

            PluginLoader.RemovePluginAssembliesFromRootDirectory(root, ProcessorType.Server);

            Assert.False(File.Exists(Path.Combine(root, "Camera.dll")));
            Assert.True(File.Exists(Path.Combine(root, "Camera.dll.config")));
            Assert.True(File.Exists(Path.Combine(root, "Other.dll")));
            Assert.True(File.Exists(Path.Combine(serverPlugins, "Camera.dll")));
            Directory.Delete(root, true);
        }

        [Fact]
        public void CleanupMasksMatchWholeNamesOnly()
        {
            Assert.True(PluginLoader.FitsMask("Camera.DLL.config", "*.config"));
            Assert.False(PluginLoader.FitsMask("Camera.configX", "*.config"));
            Assert.True(PluginLoader.FitsMask("latest1.ini", "latest?.ini"));
            Assert.False(PluginLoader.FitsMask("latestXini", "latest.ini"));
        }

        [Fact]
        public void ScanOutputsDefaultToOutputActiveAndUnlistedTypesToTheIntegrationEvent()
        {
            Assert.Equal(Transitions.OutputActive, TransitionHelpers.GetDefaultTransitionForDeviceType(DeviceType.ScanDualDigitalOutput));
            Assert.Equal(Transitions.HeartbeatV2, TransitionHelpers.GetDefaultTransitionForDeviceType(DeviceType.ScanKeylocker));
            Assert.Equal(Transitions.IntegrationEvent, TransitionHelpers.GetDefaultTransitionForDeviceType(DeviceType.Camera));
        }
    }
}
