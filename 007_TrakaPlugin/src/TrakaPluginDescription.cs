/*
 * Connects Traka to the Integriti host as a plugin. Initialize stores the host interface in a
 * static property, checks the version licence, logs start-up and initializes
 * TrakaConnectionManager; Unload logs shutdown and disconnects all connections. Device settings
 * live as a serialized TrakaSystemData string in DeviceInfo.Attributes. The default editor reads
 * and writes only its DeviceData part, while RefreshDevice rebuilds the lookup maps from a live
 * connection and writes the whole object back. Starting and stopping persisted connections is
 * handed to TrakaPersistedConnection once licensing passes. Initialize has to run first, because
 * licensing, logging and refresh all read HostInterface.
 */
namespace TrakaPlugin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.XtraEditors.Repository;
    using IXLAVO.Integration.Util;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.Integration.Interface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.Integriti.Integration.IntegritiInterface;
    using IXLAVO.Util;

    public class TrakaPluginDescription : IPluginDescription, IIntegritiPluginDescription, ISpecifyTargetProcessorType,
        IUseDefaultConfigurationEditor, IPersistedConnection,
        IRefreshDevice, ISpecifyLicenseRequirements, ISpecifySupportedTransitions
    {
        /// <summary>
        /// Static, so every instance shares it; it is only set in Initialize and stays null until
        /// then.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }

        /// <summary>
        /// Used both for the host licence checks and as the value reported through
        /// RequiredVersionLicense.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 25;

        public Guid PluginId => new Guid("45a1497f-9af1-45b0-8cb7-5cfd96654112");

        public static string IntegrationName => "Traka-Integration-v1.4";
        /// <summary>
        /// Built on each call from IntegrationName and the product version of the executing
        /// assembly's file, joined by " - ".
        /// </summary>
        public string PluginName => IntegrationName+" - "+System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;

        public void Initialize(IHostInterface hostInterface)
        {
            // Assigned before the licence check and logging, because both read HostInterface.
            HostInterface = hostInterface;
            // Passes true here, while BeginPersistedConnection passes false for the same version
            // check.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);
            new LoggingOracle(IntegrationName, HostInterface).LogPluginInitialising(PluginName);
            // The connection manager is set up only after the licence check and the start-up log
            // entry.
            TrakaConnectionManager.Initialize();
        }
        public void Unload()
        {
            new LoggingOracle(IntegrationName, HostInterface).LogPluginShuttingDown(PluginName);
            // Logging happens before disconnecting, so the shutdown entry is written while
            // connections are still open.
            TrakaConnectionManager.DisconnectAll();
        }

        // Defines which types of devices this plugin can create and manage.
        public DeviceType RetrieveNewDeviceType()
        {
            // The two flags are combined with a bitwise OR, so the host can offer both device
            // kinds.
            return DeviceType.Controller | DeviceType.PeripheralController;
        }

        // Provide the custom GUI to associate with this specific device.
        public Type RetrieveEditorType(DeviceInfo context)
        {
            return null;
        }

        public string SerializePluginObject(object data)
        {
            return null;
        }

        public IDeviceConnection CreateDeviceConnection(DeviceInfo cameraInfo)
        {
            return null;
        }

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            return null;
        }

        // This is used later to validate that Integriti supports the version of the SDK we compiled against.
        public int RequiredVersionLicense => REQUIRED_VERSION_NUMBER;
        /// <summary>
        /// A new list is built on every access, and BeginPersistedConnection takes its first and
        /// only entry.
        /// </summary>
        public List<int> RequiredFeatureLicenses => new List<int>
            {31}; // Mandatory to support Licensed Countables. Use the “other” system feature code if you do not have a dedicated licensed feature.


        public string RetrieveIntegrationKey()
        {
            return "87CBC1A1-E20E-4C53-9BC6-336FE9F9E051";
        }

        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            TrakaPersistedConnection.AssignDeviceIntegritiAPI(device, integritiAPI);
        }
        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.Enterprise;
        }

        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // A null result, such as for a device with no stored attributes, makes the editor
            // start from a fresh TrakaDeviceData.
            var data = IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(context.Attributes);
            return data != null ? data.DeviceData : new TrakaDeviceData();
        }
        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            if (attributes is TrakaDeviceData data)
            {
                // The stored object is read back first so the maps filled by RefreshDevice survive
                // an edit. Only DeviceData is replaced, and a new TrakaSystemData is used when
                // nothing was stored.
                var systemData = IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(context.Attributes) ?? new TrakaSystemData();
                systemData.DeviceData = (TrakaDeviceData)data;
                return IntegrationSerializeHelper.SerializeItem(systemData);
            }

            // Anything other than a TrakaDeviceData yields null, and the stored attributes are
            // left unchanged by this method.
            return null;
        }
        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            var systemData = IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(context.Attributes);
            switch (fieldName)
            {
                // Only the ConnectionType field gets a custom editor, and every other field falls
                // to the default branch and gets null.
                case nameof(TrakaDeviceData.ConnectionType):
                    var repoEdit = new RepositoryItemCheckedComboBoxEdit();
                    // Adds one checked item per TrakaConnectionType member, with the enum value as
                    // the item value and its name as the display text.
                    foreach (var enumValue in Enum.GetValues(typeof(TrakaConnectionType)))
                    {
                        repoEdit.Items.Add(enumValue, enumValue.ToString());
                    }

                    return repoEdit;
                default:
                    return null;
            }
        }
        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Both licence checks run before the connection is handed to TrakaPersistedConnection.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);
            Licensing.EnsureFeatureLicenseAvailable(HostInterface, device, RequiredFeatureLicenses.First(), PluginName);
            TrakaPersistedConnection.BeginPersistedConnection(device);
        }
        public void StopPersistedConnection(Guid deviceId)
        {
            TrakaPersistedConnection.StopPersistedConnection(deviceId);
        }
        public void RefreshDevice(DeviceInfo deviceInfo)
        {
            var systemData = IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(deviceInfo.Attributes);
            if (systemData == null)
            {
                // Refreshing needs the stored object, so a device whose attributes do not
                // deserialize fails here rather than being given empty maps.
                throw new Exception("Null system data found when trying to refresh caches");
            }
            var integrationName = IntegrationName;
            var hostInterface = HostInterface;
            // Log verbosity comes from the device settings and falls back to Warning when they are
            // absent.
            var log = new LoggingOracle(integrationName, hostInterface, systemData?.DeviceData?.LogVerbosity ?? LogVerbosity.Warning);
            var conn = TrakaConnectionManager.GetConnection(deviceInfo);
            systemData.TrakaItemAccessGroupsMap = LogUserAccessGroups(conn, log, deviceInfo);
            systemData.TrakaRegionsMap = LogRegions(conn, log, deviceInfo);
            systemData.TrakaCabinetsMap = LogCabinets(conn, log, deviceInfo);
            systemData.TrakaEventDefinitionMap = LogEvents(conn, log, deviceInfo);
            // Must follow the region fetch, since it walks the regions just stored. If fetching
            // regions failed, that map is empty and this map stays empty too.
            systemData.TrakaRegionToItemAccessGroupsMap = LogRegionItemAccessGroups(conn, log, deviceInfo, systemData.TrakaRegionsMap.Values.ToList());
            // The rebuilt maps replace the previous serialized attributes for the device.
            deviceInfo.Attributes = IntegrationSerializeHelper.SerializeItem(systemData);
        }

        /// <summary>
        /// Asks the connection for the access groups of each non-null region and keys their primary
        /// keys by the region's primary key. Regions with no groups are left out, and a failure for
        /// one region is logged before the loop moves on to the next.
        /// </summary>
        private IXLAVO.Integration.Util.XmlDictionary<string, List<string>> LogRegionItemAccessGroups(ITrakaConnection conn, LoggingOracle log,
            DeviceInfo deviceInfo, List<TrakaRegion> regions)
        {
            var itemsToReturn = new IXLAVO.Integration.Util.XmlDictionary<string, List<string>>();
            foreach (var region in regions)
            {
                if(region is not null)
                {
                    try
                    {
                        var items = conn.GetItemAccessGroupsByRegion(region.PrimaryKey);
                        if (items is not null && items.Any())
                            itemsToReturn.Add(region.PrimaryKey, items.Select(x => x.PrimaryKey).ToList());
                    }
                    catch (Exception ex)
                    {
                        log.WriteExceptionToLog($"Error in GetAccessGroupsByRegionId '{region.PrimaryKey}' [{deviceInfo.Name}]", ex);
                    }
                }
            }

            return itemsToReturn;
        }

        /// <summary>
        /// The result always contains the empty entry's key, even when fetching the groups fails.
        /// </summary>
        private IXLAVO.Integration.Util.XmlDictionary<string, TrakaItemAccessGroup> LogUserAccessGroups(ITrakaConnection conn,
            LoggingOracle log, DeviceInfo deviceInfo)
        {
            var itemsToReturn = new IXLAVO.Integration.Util.XmlDictionary<string, TrakaItemAccessGroup>();
            itemsToReturn.Add(TrakaUserSyncManager.TRAKA_EMPTY_MAP_ENTRY_NAME, null);//set default item to be blank. used in popup editors for default value
            try
            {
                // The try wraps the whole loop, so if enumeration throws partway, the groups
                // already added are kept and returned alongside the empty entry.
                foreach (var site in conn.GetAllItemAccessGroups())
                {
                    itemsToReturn.Add(site.PrimaryKey, site);
                }
            }
            catch (Exception ex)
            {
                log.WriteExceptionToLog($"Error in $GetAccessGroups[{deviceInfo.Name}]", ex);
            }

            return itemsToReturn;
        }

        private IXLAVO.Integration.Util.XmlDictionary<string, TrakaRegion> LogRegions(ITrakaConnection conn, LoggingOracle log,
            DeviceInfo deviceInfo)
        {
            var itemsToReturn = new IXLAVO.Integration.Util.XmlDictionary<string, TrakaRegion>();
            try
            {
                // An exception stops the fetch and is logged, and the map is returned with
                // whatever regions were added before it.
                foreach (var region in conn.GetAllRegions())
                {
                    itemsToReturn.Add(region.PrimaryKey, region);
                }
            }
            catch (Exception ex)
            {
                log.WriteExceptionToLog($"Error in $GetRegions[{deviceInfo.Name}]", ex);
            }

            return itemsToReturn;
        }

        private IXLAVO.Integration.Util.XmlDictionary<string, TrakaCabinetSystem> LogCabinets(ITrakaConnection conn, LoggingOracle log,
            DeviceInfo deviceInfo)
        {
            var itemsToReturn = new IXLAVO.Integration.Util.XmlDictionary<string, TrakaCabinetSystem>();
            try
            {
                // Same pattern as the region fetch: cabinets are keyed by PrimaryKey, and a
                // failure returns the entries gathered so far.
                foreach (var doors in conn.GetAllCabinets())
                {
                    itemsToReturn.Add(doors.PrimaryKey, doors);
                }
            }
            catch (Exception ex)
            {
                log.WriteExceptionToLog($"Error in $GetCabinets[{deviceInfo.Name}]", ex);
            }

            return itemsToReturn;
        }

        private IXLAVO.Integration.Util.XmlDictionary<string, TrakaEventDefinition> LogEvents(ITrakaConnection conn, LoggingOracle log,
            DeviceInfo deviceInfo)
        {
            var itemsToReturn = new IXLAVO.Integration.Util.XmlDictionary<string, TrakaEventDefinition>();
            try
            {
                foreach (var events in conn.GetAllEventDefinitions())
                {
                    // Event definitions are keyed by EventCode rather than by a primary key.
                    itemsToReturn.Add(events.EventCode, events);
                }
            }
            catch (Exception ex)
            {
                log.WriteExceptionToLog($"Error in $GetEvents [{deviceInfo.Name}]", ex);
            }

            return itemsToReturn;
        }

        public List<Transitions> GetSupportedTransitions()
        {
            var tran = new List<Transitions>();
            // The generic integration defaults come first, then access-group user sending and the
            // nine forced events numbered zero to eight.
            tran.AddRange(TransitionHelpers.GetDefaultGenericIntegrationTransitions());
            tran.Add(Transitions.SendUserWithAccessGroup);
            tran.Add(Transitions.ForceEvent0);
            tran.Add(Transitions.ForceEvent1);
            tran.Add(Transitions.ForceEvent2);
            tran.Add(Transitions.ForceEvent3);
            tran.Add(Transitions.ForceEvent4);
            tran.Add(Transitions.ForceEvent5);
            tran.Add(Transitions.ForceEvent6);
            tran.Add(Transitions.ForceEvent7);
            tran.Add(Transitions.ForceEvent8);
            return tran;
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            return null;
        }
    }
}
