using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.COMWrapper.Connection;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.LegacyData;
using IXLAVO.Logging;
namespace IXLAVO.Integriti.Integration.COMWrapper
{
    /// <summary>
    /// This is the Main Object for where everything happens for the .NET Plugins.
    /// During the intiial launch the INSIGHT COM object and GUI is hosted via the hidden form pulled from the Connection/InsightConnection.cs within the same library.
    /// If/When accessed this object will open the INSIGHT application for interraction by the user, at which stage plugins will need to be re-loaded.
    /// </summary>
    public class InsightManager
    {
        /// <summary>
        /// Owns the single worker that runs all INSIGHT COM calls, so every call made through this
        /// manager is serialised onto that one thread.
        /// </summary>
        private readonly InsightAccessor _insightAccessor;

        /// <summary>
        /// Private instace of object to create the <see cref="InsightConnection"/> for interacting via the INSIGHT object.
        /// </summary>
        private InsightManager()
        {
            _insightAccessor = new InsightAccessor();
        }

#pragma warning disable 1591
        /// <summary>
        /// Built once, when the type is first used, so the accessor and its worker exist before any
        /// caller can reach Instance.
        /// </summary>
        private static readonly InsightManager _instance = new InsightManager();

#pragma warning restore 1591

        /// <summary>
        /// The Instance of the <see cref="InsightManager"/> used to Initialize the <see cref="InsightConnection"/>.
        /// </summary>
        public static InsightManager Instance
        {
            get { return _instance; }
        }
        /// <summary>
        /// Used to retrieve the configuration files and begin operation of the <see cref="Connection.InsightConnection"/>, API assumes that the file is in the same location as the library.
        /// </summary>
        /// <param name="fileFilter">
        /// A comma seperated list of file names, note that these configurations should have been produced currently for the hosting implementation to interact with accordingly,
        /// IE. No duplicate Camera names in same collection.
        /// </param>
        public void Initialize(string fileFilter)
        {
             _insightAccessor.Initialize(fileFilter);
        }

        /// <summary>
        /// Primary method for invoking code against the INSIGHT connection.
        /// </summary>
        /// <param name="method">
        /// The action run against the <see cref="InsightConnection"/> by the
        /// <see cref="InsightAccessor"/>
        /// </param>
        /// <param name="doNotBlockForCompletion">
        /// Optional flag to non-block for completion of thread, non-controlled use may cause exceptions due to sequential operation
        /// or unwanted closures. Optional, DO NOT USE flag if possible.
        /// </param>
        public void Execute(Action<InsightConnection> method,bool doNotBlockForCompletion = false)
        {
            // When the worker is not running this only logs. The action is still handed to the
            // accessor, whose handling of it is decided there.
            if (!_insightAccessor.Running)
            { Log.Write(LogLevel.Fatal, Strings.ThreadedOperatorNotRunningOp0); ; }
            // By default this blocks until the action has run on the worker, so anything the
            // action writes can be read as soon as this call returns.
            _insightAccessor.Execute(method,doNotBlockForCompletion);
        }

        /// <summary>
        /// Finds all camera systems currently loaded by the INSIGHT API.
        /// </summary>
        /// <returns>All Available Plugins</returns>
        public List<IPluginDescription> RetrieveWrappedPlugins()
        {
            // Returns an empty list without queuing any work when the worker is down, so callers
            // always get a non-null list.
            if (!_insightAccessor.Running)
            { return new List<Interface.IPluginDescription>(); }

            var pluginDescs = new List<Interface.IPluginDescription>();
            // Relies on the blocking Execute: pluginDescs is replaced on the worker before the
            // return below reads it.
            Execute((connection) =>
            {
                pluginDescs = connection.RetrieveWrappedPlugins();
            });
            return pluginDescs;

        }
        /// <summary>
        /// Shutsdown arbitration thread
        /// </summary>
        public void Shutdown()
        {
            // Tolerates being called more than once or during teardown. The accessor's own
            // Shutdown decides what happens on repeat calls.
            if (_insightAccessor != null)
            {
                _insightAccessor.Shutdown();
            }
        }

    }
}
