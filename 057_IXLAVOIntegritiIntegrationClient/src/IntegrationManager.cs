/*
 * Holds one process-wide manager that starts the viewer processes and loads the integration
 * plugins. It is created only by InitializeIntegrationManager and read through Instance, which
 * stays null until then. Construction starts the viewer processes first, then loads plugins for
 * both processor types and adds the interface plugin's description. GetPlugins reads the loaded
 * plugins and can drop legacy ones; Shutdown stops only the viewer processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Logging;


namespace IXLAVO.Integriti.Integration.Client
{
    public class IntegrationManager
    {
        private static IntegrationManager g_Instance;


        private IntegrationViewerManager m_viewerManager;
        private PluginManager m_pluginsManager;

        private IntegrationManager()
        {
            m_viewerManager = new IntegrationViewerManager();
            this.m_viewerManager.Initialize();

            m_pluginsManager = new PluginManager();

            // Goes through the PluginsManager property, so it must come after the assignment
            // above. Plugins for both 32-bit and 64-bit processors are loaded.
            PluginsManager.LoadPlugins(ProcessorType.Processor32Bit | ProcessorType.Processor64Bit, true);

            try
            {
                // A failure here is logged and swallowed, so the manager is still built, just
                // without the interface plugin description.
                PluginsManager.InjectPluginDescriptions(new[] { InterfaceUtilities.GetPluginDescription() });
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Failed to load interface plugin.");
            }
        }

        public static IntegrationManager Instance
        {
            get { return g_Instance; }
        }

        public static void InitializeIntegrationManager()
        {
            g_Instance = new IntegrationManager();
        }

        public IntegrationViewerManager ViewerManager
        {
            get { return m_viewerManager; }
            private set { m_viewerManager = value; }
        }

        public PluginManager PluginsManager
        {
            get { return m_pluginsManager; }
            private set { m_pluginsManager = value; }
        }

        public IEnumerable<IPluginDescription> GetPlugins(bool includeLegacyPlugins = true)
        {
            var plugins = this.m_pluginsManager.GetPlugins();

            if (!includeLegacyPlugins)
            {
                // A plugin counts as legacy when its PluginId is among the registry's values.
                // Those plugins are filtered out lazily, when the result is enumerated.
                return plugins.Where(c => (PluginManager.PluginRegistry.Values).Contains(c.PluginId) == false);
            }

            return plugins;
        }


        public void Shutdown()
        {
            this.m_viewerManager.Shutdown();
        }
    }
}
