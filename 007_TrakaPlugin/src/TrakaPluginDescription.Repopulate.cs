/*
 * Describes the plugin to the Integriti host: its identity, version and licence needs, editor and
 * serialization hooks, connection lifecycle and supported transitions. Initialize stores the host
 * interface in a static property that later calls use, then hands off to TrakaConnectionManager,
 * which holds the live connections reached by the persisted-connection methods,
 * AssignDeviceIntegritiAPI and RefreshDevice. Device settings are kept as a serialized
 * TrakaSystemData in DeviceInfo.Attributes. The default editor reads and writes only its Device
 * part, while RefreshDevice rebuilds the lookup collections from the connection and writes the
 * whole object back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TrakaPlugin
{
    public class TrakaPluginDescription : IXLAVO.Integriti.Integration.Interface.IPluginDescription, IXLAVO.Integriti.Integration.IntegritiInterface.IIntegritiPluginDescription, IXLAVO.Integriti.Integration.Interface.ISpecifyTargetProcessorType, IXLAVO.Integriti.Integration.Interface.IUseDefaultConfigurationEditor, IXLAVO.Integriti.Integration.Interface.IPersistedConnection, IXLAVO.Integriti.Integration.Interface.IRefreshDevice, IXLAVO.Integriti.Integration.Interface.ISpecifyLicenseRequirements, IXLAVO.Integriti.Integration.Interface.ISpecifySupportedTransitions
    {
        /// <summary>
        /// Static so that every instance sees the host handed to Initialize; Unload,
        /// BeginPersistedConnection and RefreshDevice dereference it, so Initialize has to run
        /// before them.
        /// </summary>
        public static IXLAVO.Integriti.Integration.Interface.IHostInterface HostInterface { get; private set; }

        public System.Guid PluginId
        {
            get
            {
                return new System.Guid("0dc46f58-5fd6-4703-a1e8-4d1d538ce369");
            }
        }

        public static string IntegrationName
        {
            get
            {
                return "Traka Plugin";
            }
        }

        /// <summary>
        /// Built from the integration name, a space, then the running assembly's file name without
        /// extension; for an assembly loaded from Foo.dll it reads "Traka Plugin Foo".
        /// </summary>
        public string PluginName
        {
            get
            {
                return (IntegrationName + " ") + System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
        }
        /// <summary>
        /// Order matters: HostInterface is set first because the version check and the
        /// IntegrationUpdated call both read it, and the connection manager is initialized only
        /// after the host has been told the integration is active.
        /// </summary>
        public void Initialize(IXLAVO.Integriti.Integration.Interface.IHostInterface hostInterface)
        {
            HostInterface = hostInterface;
            IXLAVO.Integration.Util.VersionHelper.EnsureCorrectVersion(HostInterface, REQUIRED_VERSION_NUMBER, true);
            HostInterface.IntegrationUpdated(HostInterface.IntegrationId(), true, this);
            TrakaConnectionManager.Initialize();
        }

        /// <summary>
        /// Mirrors Initialize: reports the integration as inactive to the host, then drops every
        /// connection the manager holds.
        /// </summary>
        public void Unload()
        {
            HostInterface.IntegrationUpdated(HostInterface.IntegrationId(), false, this);
            TrakaConnectionManager.DisconnectAll();
        }

        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType RetrieveNewDeviceType()
        {
            return IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Interface;
        }

        public System.Type RetrieveEditorType(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {
            return null;
        }

        public string SerializePluginObject(object data)
        {
            return null;
        }

        public IXLAVO.Integriti.Integration.Interface.IDeviceConnection CreateDeviceConnection(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo cameraInfo)
        {
            return null;
        }

        public System.Type RetrieveDeviceConnectionType(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            return null;
        }
        #region ISpecifyLicenseRequirements

        public const int REQUIRED_VERSION_NUMBER = 21;
        public int RequiredVersionLicense
        {
            get
            {
                return REQUIRED_VERSION_NUMBER;
            }
        }

        public List<int> RequiredFeatureLicenses
        {
            get
            {
                return new List<int> { 31 };
            }
        }
        #endregion
    

        public string RetrieveIntegrationKey()
        {
            return "www.integration-key.example";
        }

        public void AssignDeviceIntegritiAPI(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, IXLAVO.Integriti.Common.IApi integritiAPI)
        {
            TrakaConnectionManager.AssignWebApi(device, integritiAPI);
        }

        public IXLAVO.Integriti.Integration.Interface.ProcessorType GetTargetProcessorType()
        {
            return IXLAVO.Integriti.Integration.Interface.ProcessorType.Remote;
        }

        /// <summary>
        /// Gives the default editor only the Device part of the stored system data. When the
        /// attributes do not deserialize, a fresh TrakaDeviceData is returned so the editor has an
        /// object to show.
        /// </summary>
        public object RetrieveAttributesForDefaultEditor(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {
            TrakaSystemData systemData = IXLAVO.Integriti.Integration.Interface.IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(context.Attributes);
            if ((systemData == null))
            {
                return new TrakaDeviceData();
            }
            return ((object)(systemData.Device));
        }

        /// <summary>
        /// Merges the edited device settings into the existing system data instead of replacing it,
        /// so the regions, cabinets, events and access groups filled in by RefreshDevice survive an
        /// edit. Any attribute object that is not a TrakaDeviceData yields null.
        /// </summary>
        public string SerializeDeviceAttributes(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context, object attributes)
        {
            if ((attributes is TrakaDeviceData))
            {
                TrakaSystemData systemData = IXLAVO.Integriti.Integration.Interface.IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(context.Attributes);
                if ((systemData == null))
                {
                    systemData = new TrakaSystemData();
                }
                systemData.Device = (attributes as TrakaDeviceData);
                return IXLAVO.Integriti.Integration.Interface.IntegrationSerializeHelper.SerializeItem(systemData);
            }
            return null;
        }

        /// <summary>
        /// Only the ConnectionType field gets a custom editor; other field names return null.
        /// </summary>
        public object RetrieveCustomRepositoryEditorForField(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context, string fieldName)
        {
            if (fieldName.Equals(nameof(TrakaDeviceData.ConnectionType)))
            {
                // The checked combo box lists every TrakaConnectionType value, using the enum
                // value as the item value and its name as the display text.
                DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
                foreach (object connectionType in System.Enum.GetValues(typeof(TrakaConnectionType)))
                {
                    editor.Items.Add(connectionType, connectionType.ToString());
                }
                return editor;
            }
            return null;
        }

        /// <summary>
        /// The version check runs again here with a different final flag than in Initialize. The
        /// first entry of RequiredFeatureLicenses is passed on; that list always holds one entry,
        /// so First does not throw.
        /// </summary>
        public void BeginPersistedConnection(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            IXLAVO.Integration.Util.VersionHelper.EnsureCorrectVersion(HostInterface, REQUIRED_VERSION_NUMBER, false);
            TrakaConnectionManager.StartPersistedConnection(HostInterface, device, System.Linq.Enumerable.First<int>(RequiredFeatureLicenses), this);
            HostInterface.StartHeartbeat(device);
        }

        public void StopPersistedConnection(System.Guid deviceId)
        {
            TrakaConnectionManager.StopPersistedConnection(deviceId);
        }

        /// <summary>
        /// Rebuilds the cached device data from the live connection and stores it back in the
        /// attributes. Missing or unreadable attributes stop the refresh with an exception, while a
        /// failure in any single fetch is only logged and leaves that collection empty or partial.
        /// </summary>
        public void RefreshDevice(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            TrakaSystemData systemDetails = IXLAVO.Integriti.Integration.Interface.IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(deviceInfo.Attributes);
            if ((systemDetails == null))
            {
                throw new System.Exception("System data could not be Deserialized");
            }

            string integrationId = HostInterface.IntegrationId();
            // The logger uses the verbosity saved in the device settings and falls back to Debug
            // when none is set.
            IXLAVO.Integration.Util.LoggingOracle logger = IXLAVO.Integration.Util.LoggingOracle.CreateLogger(integrationId, HostInterface, systemDetails?.Device?.Verbosity ?? IXLAVO.Integration.Util.LogVerbosity.Debug);
            ITrakaConnection connection = TrakaConnectionManager.GetConnection(deviceInfo);
            systemDetails.ItemAccessGroups = RepopulateItemAccessGroups(connection, logger, deviceInfo);
            systemDetails.Regions = RepopulateRegions(connection, logger, deviceInfo);
            systemDetails.CabinetSystems = RepopulateCabinets(connection, logger, deviceInfo);
            systemDetails.EventDefinitions = RepopulateEvents(connection, logger, deviceInfo);
            // Must run after RepopulateRegions, because it walks the region list just stored. If
            // the region fetch failed, that list is empty and no region access groups are
            // recorded.
            systemDetails.RegionAccessGroups = RepopulateRegionsAccessGroups(connection, logger, deviceInfo, System.Linq.Enumerable.ToList<TrakaRegion>(systemDetails.Regions.Values));
            deviceInfo.Attributes = IXLAVO.Integriti.Integration.Interface.IntegrationSerializeHelper.SerializeItem<TrakaSystemData>(systemDetails);
        }
        /// <summary>
        /// Maps each region id to the ids of its access groups. Each region is fetched on its own,
        /// so one failing region is logged and skipped without losing the others. Regions with no
        /// groups get no entry at all rather than an empty list.
        /// </summary>
        private IXLAVO.Integration.Util.XmlDictionary<string, System.Collections.Generic.List<string>> RepopulateRegionsAccessGroups(ITrakaConnection connection, IXLAVO.Integration.Util.LoggingOracle logger, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context, System.Collections.Generic.List<TrakaRegion> regionsUpdate)
        {
            IXLAVO.Integration.Util.XmlDictionary<string, System.Collections.Generic.List<string>> regionAccessGroups = new IXLAVO.Integration.Util.XmlDictionary<string, System.Collections.Generic.List<string>>();
            foreach (TrakaRegion trakaRegion in regionsUpdate)
            {
                if (trakaRegion != null)
                {
                    try
                    {
                        System.Collections.Generic.List<TrakaItemAccessGroup> accessGroups = connection.GetRegionAccessGroups(trakaRegion.Id);
                        if (accessGroups != null && accessGroups.Any())
                        {
                            regionAccessGroups.Add(trakaRegion.Id, accessGroups.Select(accessGroup => accessGroup.Id).ToList());
                        }
                    }
                    catch (System.Exception ex)
                    {
                        logger.WriteExceptionToLog("Failed to retrieve access groups for region " + trakaRegion.RegionName + " on device " + context.Name + ".", ex);
                    }
                }
            }
            return regionAccessGroups;
        }
        /// <summary>
        /// Holds item access groups keyed by id.
        /// </summary>
        private IXLAVO.Integration.Util.XmlDictionary<string, TrakaItemAccessGroup> RepopulateItemAccessGroups(ITrakaConnection connection, IXLAVO.Integration.Util.LoggingOracle logger, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {
            IXLAVO.Integration.Util.XmlDictionary<string, TrakaItemAccessGroup> itemAccessGroups = new IXLAVO.Integration.Util.XmlDictionary<string, TrakaItemAccessGroup>();
            // A fixed entry with a null group is added before the fetch, so the dictionary always
            // has at least this one entry even when the connection fails.
            itemAccessGroups.Add("No Access Group", null);
            // The single try covers the whole loop: if the fetch or an Add throws partway, the
            // groups added so far are kept and returned after the error is logged.
            try
            {
                foreach (TrakaItemAccessGroup accessGroup in connection.GetAccessGroups())
                {
                    itemAccessGroups.Add(accessGroup.Id, accessGroup);
                }
            }
            catch (System.Exception ex)
            {
                logger.WriteExceptionToLog("Failed to retrieve item access groups on device " + context.Name + ".", ex);
            }
            return itemAccessGroups;
        }
        /// <summary>
        /// Holds regions keyed by id. As with the other fetches, an exception keeps whatever
        /// entries were added before it and logs the failure.
        /// </summary>
        private IXLAVO.Integration.Util.XmlDictionary<string, TrakaRegion> RepopulateRegions(ITrakaConnection connection, IXLAVO.Integration.Util.LoggingOracle logger, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {
            IXLAVO.Integration.Util.XmlDictionary<string, TrakaRegion> regions = new IXLAVO.Integration.Util.XmlDictionary<string, TrakaRegion>();
            try
            {
                foreach (TrakaRegion region in connection.GetRegions())
                {
                    regions.Add(region.Id, region);
                }
            }
            catch (System.Exception ex)
            {
                logger.WriteExceptionToLog("Failed to retrieve regions on device " + context.Name + ".", ex);
            }
            return regions;
        }
        /// <summary>
        /// Holds cabinet systems keyed by id. An exception part way through is logged and the
        /// entries added so far are still returned.
        /// </summary>
        private IXLAVO.Integration.Util.XmlDictionary<string, TrakaCabinetSystem> RepopulateCabinets(ITrakaConnection connection, IXLAVO.Integration.Util.LoggingOracle logger, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {
            IXLAVO.Integration.Util.XmlDictionary<string, TrakaCabinetSystem> cabinets = new IXLAVO.Integration.Util.XmlDictionary<string, TrakaCabinetSystem>();
            try
            {
                foreach (TrakaCabinetSystem cabinet in connection.GetCabinetSystems())
                {
                    cabinets.Add(cabinet.Id, cabinet);
                }
            }
            catch (System.Exception ex)
            {
                logger.WriteExceptionToLog("Failed to retrieve cabinet systems on device " + context.Name + ".", ex);
            }
            return cabinets;
        }
        /// <summary>
        /// Unlike the other collections, event definitions are keyed by ReferenceId rather than Id.
        /// </summary>
        private IXLAVO.Integration.Util.XmlDictionary<string, TrakaEventDefinition> RepopulateEvents(ITrakaConnection connection, IXLAVO.Integration.Util.LoggingOracle logger, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {
            IXLAVO.Integration.Util.XmlDictionary<string, TrakaEventDefinition> events = new IXLAVO.Integration.Util.XmlDictionary<string, TrakaEventDefinition>();
            try
            {
                foreach (TrakaEventDefinition eventDefinition in connection.GetEventDefinitions())
                {
                    events.Add(eventDefinition.ReferenceId, eventDefinition);
                }
            }
            catch (System.Exception ex)
            {
                logger.WriteExceptionToLog("Failed to retrieve event definitions on device " + context.Name + ".", ex);
            }
            return events;
        }

        /// <summary>
        /// Starts with the standard transitions from TransitionHelper, then appends the plugin's
        /// own numeric transition values.
        /// </summary>
        public System.Collections.Generic.List<IXLAVO.Integriti.Integration.Interface.Transitions> GetSupportedTransitions()
        {
            System.Collections.Generic.List<IXLAVO.Integriti.Integration.Interface.Transitions> result = new System.Collections.Generic.List<IXLAVO.Integriti.Integration.Interface.Transitions>();
            result.AddRange(IXLAVO.Integration.Util.TransitionHelper.GetStandardTransitions());
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8022);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8020);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8021);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8022);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8023);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8024);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8025);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8026);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8027);
            result.Add((IXLAVO.Integriti.Integration.Interface.Transitions)8028);
            return result;
        }

        public System.Collections.Generic.List<IXLAVO.Integriti.Integration.Interface.Transitions> GetEnabledTransitions(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            return default(System.Collections.Generic.List<IXLAVO.Integriti.Integration.Interface.Transitions>);
        }
    }
}
