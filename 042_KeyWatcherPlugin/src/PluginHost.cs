/*
 * Exposes the plugin's description to the Integriti host and shares device connections among
 * plugin instances. KeyWatcherConnectionManager keys each KeyWatcherConnection by its
 * KeyWatcherConnectionDetails, so callers asking with equal details get the same connection, and
 * each caller's Guid is registered on it. Instance stays null until Initialise is called.
 * RemoveConnection unregisters a Guid and shuts the connection down once ArePluginsConnected
 * reports false.
 */
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects;
using System.Timers;

namespace KeyWatcherPlugin
{
    public class KeyWatcherPluginHost : IPluginHost
    {
        public KeyWatcherPluginHost()
        {
        }

        /// <summary>
        /// Builds a new list holding a single description on every call.
        /// </summary>
        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription>
            {
                new KeyWatcherPluginDescription()
            };
        }
    }

    public class KeyWatcherConnectionManager
    {
        private static KeyWatcherConnectionManager _instance;
        private readonly IHostInterface _hostInterface;
        /// <summary>
        /// Dictionary lookup uses the Equals and GetHashCode of KeyWatcherConnectionDetails, so
        /// details that compare equal map to one shared connection.
        /// </summary>
        private readonly Dictionary<KeyWatcherConnectionDetails, KeyWatcherConnection> _connectionsDictionary;
        private readonly object _connectionsLock = new object();

        public KeyWatcherConnectionManager(IHostInterface hostInterface)
        {
            _hostInterface = hostInterface;
            _hostInterface.LogMessage(LoggingLevel.Message, "Starting KeyWatcher Plugin");
            _connectionsDictionary = new Dictionary<KeyWatcherConnectionDetails, KeyWatcherConnection>();
        }

        public static KeyWatcherConnectionManager Instance
        {
            get { return _instance; }
            private set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// Sets the static instance; a later call replaces it.
        /// </summary>
        public static void Initialise(KeyWatcherConnectionManager cm)
        {
            Instance = cm;
        }

        public KeyWatcherConnection GetConnection(KeyWatcherConnectionDetails deviceData, Guid deviceID)
        {
            _hostInterface.LogMessage(LoggingLevel.Debug, "GetConnection");
            lock (_connectionsLock)
            {
                // CreateNewConnection runs while the lock is held, so checking for and adding new
                // details happen as one step.
                if (!_connectionsDictionary.Keys.Contains(deviceData))
                {
                    return CreateNewConnection(deviceData, deviceID);
                }
            }
            KeyWatcherConnection conn = _connectionsDictionary[deviceData];
            conn.AddPluginID(deviceID);
            return conn;
        }

        public KeyWatcherConnection CreateNewConnection(KeyWatcherConnectionDetails deviceData, Guid deviceID)
        {
            _hostInterface.LogMessage(LoggingLevel.Message, $"Creating new device connection - deviceData [{deviceData.Address}], deviceID [{deviceData.Port}], guid [{deviceID}]");
            KeyWatcherConnection newConn = new KeyWatcherConnection(deviceData, _hostInterface);
            newConn.AddPluginID(deviceID);
            // The connection is stored before Start, so it is kept and returned even when Start
            // returns false; that case only logs an error.
            _connectionsDictionary.Add(deviceData, newConn);

            if (!newConn.Start())
            {
                _hostInterface.LogMessage(LoggingLevel.Error, $"Unable to connect to IConnect_API device [{deviceData.Address}]");
            }
            return newConn;
        }

        /// <summary>
        /// Details that are not in the dictionary are ignored.
        /// </summary>
        public void RemoveConnection(KeyWatcherConnectionDetails deviceData, Guid deviceID)
        {
            if (!_connectionsDictionary.Keys.Contains(deviceData))
            {
                return;
            }
            KeyWatcherConnection conn = _connectionsDictionary[deviceData];
            conn.RemovePluginID(deviceID);
            // Another Guid still registered keeps the connection open and in the dictionary.
            if (conn.ArePluginsConnected())
            {
                return;
            }
            bool isDevRemoved = _connectionsDictionary.Remove(conn.DeviceData);
            conn.Shutdown();
        }
    }
}
