using System;
using System.IO;
using System.Threading.Tasks;
using IXLAVO.Integriti.Integration.COMWrapper;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using Xunit;

namespace Security.Tests
{
    public class PluginManagerTests
    {
        [Fact]
        public void LoadedAndInjectedPluginsAreFoundUntilShutdown()
        {
            var manager = new PluginManager();
            // Its own load path: nothing lies in a Plugins folder beside the test host.
            manager.LoadPlugins(ProcessorType.Viewer);
            Assert.True(manager.WaitUntilPluginsLoaded(30000));

            var id = Guid.NewGuid();
            var plugin = new InsightPluginDescription(id) { PluginName = "Injected" };
            manager.InjectPluginDescriptions(new[] { plugin });

            Assert.Same(plugin, manager.GetInterface(id));
            Assert.True(manager.IsRequiredIntegrationLoaded(id));
            Assert.False(manager.IsRequiredIntegrationLoaded(Guid.Empty));
            Assert.False(manager.IsRequiredIntegrationLoaded(Guid.NewGuid()));

            manager.Shutdown();
            Assert.Null(manager.GetInterface(id));
            Assert.Empty(manager.GetPlugins());
        }

        [Fact]
        public void ABlockingInsightCallReturnsWhenNoInsightPluginsAreInstalled()
        {
            InsightManager.Instance.Initialize(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var ran = false;

            var call = Task.Run(() => InsightManager.Instance.Execute(connection => ran = true));

            Assert.True(call.Wait(10000));
            Assert.False(ran);
        }
    }
}
