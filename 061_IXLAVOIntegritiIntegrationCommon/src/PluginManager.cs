/*
 * Keeps a registry of plugin descriptions keyed by plugin id, plus a set of integrated device
 * types those plugins make available, and resolves assemblies that plugin code asks for at run
 * time. LoadPlugins clears the registry and fills it on a background thread from PluginLoader,
 * then signals an event that the IsRequiredIntegrationLoaded checks wait on briefly.
 * InjectPluginDescriptions fills the same registry from descriptions supplied by the caller. Every
 * read and write of both collections goes through m_LockObject. Shutdown releases any waiters,
 * unloads every plugin in parallel with a per-plugin timeout, and empties the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Integration.Common
{
    public class PluginManager
    {
        /// <summary>
        /// Set to true in the loader's finally block, just after the event is signalled, so it
        /// turns true even when loading failed.
        /// </summary>
        public volatile bool PluginsLoaded;
        /// <summary>
        /// Registered plugins by PluginId; read and written only while holding m_LockObject,
        /// including by the background load thread.
        /// </summary>
        private Dictionary<Guid, IPluginDescription> m_IntegrationInterface = new Dictionary<Guid, IPluginDescription>();
        private object m_LockObject = new object();
        /// <summary>
        /// Device types that count as available for IsRequiredIntegrationLoaded; nothing here
        /// removes entries, so types from earlier loads or injections remain.
        /// </summary>
        private HashSet<DbObjects.IntegratedDeviceType> m_DeviceTypes = new HashSet<DbObjects.IntegratedDeviceType>();

        /// <summary>
        /// This class only ever sets this event, so once any load has finished, later waits return
        /// at once.
        /// </summary>
        private ManualResetEvent m_PluginsLoaded = new ManualResetEvent(false);

        public PluginManager()
        {
            // Each constructed instance adds one more subscription to the AppDomain-wide resolve
            // event, and nothing here removes it.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveIRReferences;
        }

        /// <summary>
        /// The legacy (INSIGHT COM) plugins: the Integriti plugin id of each, by its COM plugin id.
        /// </summary>
        public static Dictionary<long, Guid> PluginRegistry => COMWrapper.Connection.InsightConnection.PluginGuids();

        /// <summary>
        /// Resolution compares the requesting assembly's location against this path followed by a
        /// backslash, so changing it changes which requests are handled.
        /// </summary>
        public static string IRPluginsDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IntegritiPlugins");


        /// <summary>
        /// For a plugin whose device type is a key here, InjectPluginDescriptions also registers
        /// the mapped value, for example StoneraDriver adds StoneraCardholderDriver too.
        /// </summary>
        private static readonly Dictionary<DbObjects.IntegratedDeviceType, DbObjects.IntegratedDeviceType> s_InverseIntegratedDeviceMap = new Dictionary<DbObjects.IntegratedDeviceType, DbObjects.IntegratedDeviceType>
        {
            { DbObjects.IntegratedDeviceType.StoneraDriver, DbObjects.IntegratedDeviceType.StoneraCardholderDriver },
            { DbObjects.IntegratedDeviceType.GenetecDriver, DbObjects.IntegratedDeviceType.GenetecCardholderDriver }
        };

        private static Assembly ResolveIRReferences(object sender, ResolveEventArgs args)
        {
            // Requests are handled when the requesting assembly lives under the plugins directory,
            // or failing that when the sender is an AppDomain whose application name contains
            // "PTT"; in every other case null lets other resolvers or the default failure take
            // over.
            if (string.IsNullOrWhiteSpace(args.RequestingAssembly?.Location) ||
                !args.RequestingAssembly.Location.Contains(IRPluginsDirectory + "\\"))
            {
                //Only continue when the assembly was requested by the People/Premise Editor
                if (!(sender is AppDomain domain && domain.SetupInformation.ApplicationName.Contains("PTT")))
                {
                    return null;
                }
            }

            var dllName = args.Name.Split(new[] { ',' }, 2).First() + ".dll";

            if (dllName.EndsWith(".XXDLL") || dllName.EndsWith(".SatellitesDLL"))
            {
                return null;
            }

            // First searches the folder that matches the process bitness; checkOpposite=true
            // allows one retry in the other folder.
            return ResolveIRReferences(dllName, args.RequestingAssembly?.Location, Environment.Is64BitProcess, true);
        }

        /// <summary>
        /// Tries four places in order and returns the first assembly that loads. These are a
        /// subfolder named after the eight-digit run in the requester's path, the top of the X or P
        /// folder, a recursive search of that folder, and finally the application base directory,
        /// used only when a file with the same name sits at the top of the folder. Each failed load
        /// overwrites the recorded exception, so only the last one is logged.
        /// </summary>
        private static Assembly ResolveIRReferences(string assemblyName, string requestingLocation, bool requireX, bool checkOpposite = false)
        {
            var pluginsDir = Path.Combine(IRPluginsDirectory, requireX ? "X" : "P");
            Exception occuredException = null;
            string errorLocation = null;

            //Check SDK location
            var sdkDir = GetHourleyFolder(requestingLocation);
            if (!string.IsNullOrWhiteSpace(sdkDir))
            {
                var sdkTestPath = Path.Combine(pluginsDir, sdkDir, assemblyName);
                if (File.Exists(sdkTestPath))
                {
                    try
                    {
                        return Assembly.LoadFrom(sdkTestPath);
                    }
                    catch (Exception ex)
                    {
                        occuredException = ex;
                        errorLocation = sdkTestPath;
                    }
                }
            }

            //Default Location
            var testPath = Path.Combine(pluginsDir, assemblyName);
            if (File.Exists(testPath))
            {
                try
                {
                    return Assembly.LoadFrom(testPath);
                }
                catch (Exception ex)
                {
                    occuredException = ex;
                    errorLocation = testPath;
                }
            }

            // Search the hole directory
            if (Directory.Exists(pluginsDir))
            {
                string lastPath = null;
                try
                {
                    // A failure inside GetFiles leaves lastPath null, which later shows as "(no
                    // path information)" in the log.
                    var files = Directory.GetFiles(pluginsDir, assemblyName, SearchOption.AllDirectories);
                    if (files.Any())
                    {
                        lastPath = files.First();
                        return Assembly.LoadFrom(lastPath);
                    }
                }
                catch (Exception ex)
                {
                    occuredException = ex;
                    errorLocation = lastPath;
                }
            }

            //Allow IXLAVO dll to be there instead
            if (Directory.Exists(pluginsDir) && Directory.GetFiles(pluginsDir).Any(file => assemblyName.Equals(Path.GetFileName(file), StringComparison.OrdinalIgnoreCase)))
            {
                var irtestPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName);
                if (File.Exists(irtestPath))
                {
                    try
                    {
                        return Assembly.LoadFrom(irtestPath);
                    }
                    catch (Exception ex)
                    {
                        occuredException = ex;
                        errorLocation = irtestPath;
                    }
                }
            }
            var reqXStr =  Environment.Is64BitProcess ? "X64" : "X86";
            var nameXStr = requireX ? "X64" : "X86";
            if(occuredException != null)
            {
                if(string.IsNullOrWhiteSpace(errorLocation))
                {
                    errorLocation = "(no path information)";
                }
                Log.WriteException(LogLevel.Warning, occuredException, $"resolveIRReferences: IXLAVO Release (for {reqXStr} version) assembly '{assemblyName}' requested by Premise Editor but is the wrong X and the last file encountered was '{errorLocation}'");

            }
            else
            {

                Log.Write(LogLevel.Warning, $"resolveIRReferences: IXLAVO Release (for {reqXStr} version) assembly '{assemblyName}' requested by Premise Editor but is the wrong X (for {nameXStr} version)");
            }
            


            // The recursive call leaves checkOpposite at its default of false, so at most two
            // folders are tried before null is returned.
            if (checkOpposite)
            {
             return ResolveIRReferences(assemblyName, requestingLocation, !requireX);
            }

            return null;
        }

        //If the string contains a full datestamp like 20180917 then return that, an empty string if it does not and null for no input
        private static string GetHourleyFolder(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            // Matches the first eight consecutive digits anywhere in the path, so
            // "...\X\20180917\A.dll" yields "20180917", and a longer run of digits yields its
            // first eight.
            var regex = new Regex("([0-9]{8})");

            return regex.Match(name).Value;
        }

        /// <summary>
        /// Returns null for an unknown id; the lock covers both the key test and the lookup so they
        /// see the same dictionary state.
        /// </summary>
        public IPluginDescription GetInterface(Guid pluginId)
        {
            lock (m_LockObject)
            {
                if (m_IntegrationInterface.ContainsKey(pluginId))
                    return m_IntegrationInterface[pluginId];
            }

            return null;
        }

        public IEnumerable<IPluginDescription> GetPlugins()
        {
            lock (m_LockObject)
            {
                // Returns a copy so callers can enumerate without holding the lock while a load or
                // injection changes the dictionary.
                return m_IntegrationInterface.Values.ToList();
            }
        }

        /// <summary>
        /// Loads the plugins from the Plugin Directory on a separate thread
        /// </summary>
        /// <param name="processorType"></param>
        /// <param name="editingOnly">Loads the plugins that just have to be loaded for Premises Editor like the DB Access</param>
        public void LoadPlugins(ProcessorType processorType, bool editingOnly = false)
        {
            // The registry is cleared before the thread starts, but neither the loaded event nor
            // m_DeviceTypes is reset, so after an earlier load the wait methods see loading as
            // finished while this load is still running.
            lock (m_LockObject)
            {
                m_IntegrationInterface.Clear();
            }

            var loadThread = new Thread(() => LoadPlugins(editingOnly, processorType));

            loadThread.Start();
        }

        private void LoadPlugins(bool editingOnly, ProcessorType processorType)
        {
            try
            {
                Log.Write(LogLevel.Debug, "Before loading Plugins");
                var pluginDescriptions = PluginLoader.LoadPlugins(editingOnly, processorType);

                // An early return still reaches the finally block, so waiters are released with an
                // empty registry.
                if (pluginDescriptions == null) return;

                lock (m_LockObject)
                {
                    foreach (var description in pluginDescriptions)
                    {
                        if (!m_IntegrationInterface.ContainsKey(description.PluginId))
                        {
                            // On a duplicate id the first description is kept and a warning is
                            // logged, but the device type is added either way.
                            m_IntegrationInterface.Add(description.PluginId, description);
                        }
                        else
                        {
                            Log.Write(LogLevel.Warning, "Plugin '{0}' already exists adding a new one fails", description.PluginId);
                        }


                        //Make sure that there is the representitive IDT for the Integration so that Cardholders work for things like Genetec and Stonera
                        m_DeviceTypes.Add(description.PluginId.ToIDT());                      

                    }
                    
                }

            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Load Plugins");
            }
            finally
            {
                // Signalled in finally so a loader exception cannot leave callers of
                // WaitUntilPluginsLoaded blocking until their timeout.
                m_PluginsLoaded.Set();
                PluginsLoaded = true;
            }
        }

        /// <summary>
        /// Injects Plugins that were load on another service into the service for databasse viewing
        /// </summary>
        /// <param name="plugins"></param>
        public void InjectPluginDescriptions(IEnumerable<IPluginDescription> plugins)
        {
            lock (m_LockObject)
            {
                foreach (var plugin in plugins)
                {
                    // Dictionary.Add throws on an id that is already present, so a duplicate
                    // aborts the rest of the batch while earlier plugins in it stay registered.
                    m_IntegrationInterface.Add(plugin.PluginId, plugin);
                    //Make sure that there is the representitive IDT for the Integration so that Cardholders work for things like Genetec and Stonera

                    if (plugin is IIntegrationSummary summary)
                    {
                        foreach (var deviceType in summary.GetCreatableDeviceTypes())
                        {
                            m_DeviceTypes.Add(IntegrationHelper.ConvertDeviceType(deviceType, DbObjects.IntegratedDeviceType.NoConfiguration));

                            foreach (var child in summary.GetPossibleChildTypes(deviceType))
                            {
                                m_DeviceTypes.Add(IntegrationHelper.ConvertDeviceType(child, DbObjects.IntegratedDeviceType.NoConfiguration));
                            }
                        }

                        continue;
                    }

                    var idt = plugin.PluginId.ToIDT();
                    m_DeviceTypes.Add(idt);
                    if (s_InverseIntegratedDeviceMap.TryGetValue(idt, out var idtFrom))
                    {
                        m_DeviceTypes.Add(idtFrom);
                    }

                }
            }
        }

        public bool IsRequiredIntegrationLoaded(Guid requiredPluginId)
        {
            // The wait result is ignored: after 250 ms the answer comes from whatever has been
            // registered so far.
            WaitUntilPluginsLoaded(250);
            // Guid.Empty never counts as a loaded integration.
            if (requiredPluginId == Guid.Empty)
            {
                return false;
            }
            // Read under m_LockObject while the load thread may still be adding entries.
            lock (m_LockObject)
            {
                return m_IntegrationInterface.ContainsKey(requiredPluginId);
            }
        }

        public bool IsRequiredIntegrationLoaded(DbObjects.IntegratedDeviceType requiredIntegratedDeviceType)
        {
            WaitUntilPluginsLoaded(250);
            // NoConfiguration never counts as loaded, even when an unmapped type added that value
            // to m_DeviceTypes.
            if (requiredIntegratedDeviceType == DbObjects.IntegratedDeviceType.NoConfiguration)
            {
                return false;
            }
            lock (m_LockObject)
            {
                return m_DeviceTypes.Contains(requiredIntegratedDeviceType);
            }
        }

        //Wait for all the plugins to load that are going to load
        public bool WaitUntilPluginsLoaded(int timeout)
        {
            Log.Write(LogLevel.Debug, "Loading Plugins");
            // Returns false if the event is not signalled within timeout milliseconds; the debug
            // line is written on every call, including the short waits above.
            return m_PluginsLoaded.WaitOne(timeout);
        }

        private void Reset()
        {
            lock (m_LockObject)
            {
                // The lock is held for the whole cleanup, up to two minutes per plugin. GetPlugins
                // takes the same lock on this thread, which works because Monitor locks are
                // re-entrant, but other callers needing the lock block until cleanup ends.
                PerformActionOnAllPlugins(t => CleanupWithTimeout(t), TimeSpan.FromMinutes(2));
                m_IntegrationInterface.Clear();
            }
        }

        private void CleanupWithTimeout(IPluginDescription plugin)
        {
            using (var logger = new AutoLog(LogLevel.Debug, plugin.PluginId + " Plugin Cleanup"))
            {
                // Cleanup is logged as a warning if it exceeds one minute and as an error if it
                // exceeds two; an Unload exception is logged and does not propagate.
                logger.WarningIfLongerThanMS((long)TimeSpan.FromMinutes(1).TotalMilliseconds);
                logger.ErrorIfLongerThanMS((long)TimeSpan.FromMinutes(2).TotalMilliseconds);
                try
                {
                    plugin.Unload();
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, "Plugin '{0}': Cleanup", plugin.PluginId);
                    logger.AppendToMessage("Cleanup failed for plugin '{0}'", plugin.PluginId);
                }
            }
        }

        /// <summary>
        /// Runs the action on each plugin from a snapshot list in parallel, giving each plugin its
        /// own timeout.
        /// </summary>
        public void PerformActionOnAllPlugins(Action<IPluginDescription> action, TimeSpan timeout)
        {
            //Do this in parrallel to save time if the perform action is slow
            Parallel.ForEach(GetPlugins(), plugin =>
            {

                try
                {
                    // Once the token fires, Wait throws OperationCanceledException and the loop
                    // moves on, but the action already running is not stopped and keeps running in
                    // the background.
                    var source = new CancellationTokenSource(timeout);
                    var task = Task.Factory.StartNew(() =>
                    {
                        action(plugin);
                        
                    }, source.Token);
                    task.Wait(source.Token);

                }
                catch (OperationCanceledException)
                {
                    Log.Write(LogLevel.Error, "Plugin {0} action exceded timeout", plugin.PluginId);
                }
                catch (Exception)
                {

                }

            });
        }

        /// <summary>
        /// Exceptions from cleanup or from PluginLoader.ShutDown are logged and not rethrown.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                //Make sure that all threads are stopped before shutting down the plugins
                m_PluginsLoaded.Set();
                Log.Write(LogLevel.Debug, "Cleaning up Plugins");
                // Unloads every plugin and empties the registry; m_DeviceTypes keeps its entries.
                Reset();
                Log.Write(LogLevel.Debug, "All Plugins cleaned up");

                //Clear out the injected integration
                PluginLoader.ShutDown();

            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, string.Empty);
            }
        }
    }
}
