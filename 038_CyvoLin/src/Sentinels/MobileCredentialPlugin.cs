/*
 * Exposes a mobile-credential integration to the host through its plugin interfaces. Most members
 * return fixed descriptions (identity, licence numbers, device types, transitions, feature
 * support), and the rest pass their arguments to delegates and connection managers. The host must
 * call Initialize first: it stores the static HostInterface that later logging reads and starts
 * ConnectionManager, and Unload logs and shuts it down. Device settings round-trip through a
 * DorteVioCredentialData object serialized into DeviceInfo.Attributes. Commands listed by
 * GetCommands come back through InvokeCommand by numeric id, and the global EncryptionKey setting
 * is kept as base64 and decoded into a static byte array shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Util;
using IXLAVO.Integration.Util;
using LogLevel = IXLAVO.Logging.LogLevel;
using LogVerbosity = CyvoLin.PluginDescription.LogVerbosity;
using CyvoLin;
using CyvoLin.PluginDescription;

namespace Sentinels
{
    class MobileCredentialPlugin :
        IMobileCredentialIntegration,
        IExternalCredentialSynchroniser,
        IExternalCredentialSyncProvider,
        IEntitySynchroniser,
        IPersistedConnection,
        IPluginDescription,
        IIntegrationSummary,
        ISpecifyTargetProcessorType,
        ISpecifyLicenseRequirements,
        ISpecifySupportedTransitions,
        IUseDefaultConfigurationEditor,
        IExternalCredentialGenerator,
        ISendExternalCredential,
        IRefreshDevice,
        IIntegritiPluginDescription,
        ICommandProvider,
        ISendExternalCredentialAndSave,
        IPopulateFeatureSupport,
        IExternalCredentialGeneratorCountedLicense,
        IHasGlobalIntegrationSettings
    {
        /// <summary>
        /// Static, so the host set in Initialize is visible to every instance and to static callers
        /// of HostInterface. It is null until Initialize runs.
        /// </summary>
        private static IHostInterface currentHostInterface;
        public const string VendorName = "DorteVio";
        /// <summary>
        /// Raw key bytes decoded by SetGlobalIntegrationSettings. It stays null until that method
        /// receives an EncryptionKey entry.
        /// </summary>
        private static byte[] encryptionKey;

        public static IHostInterface HostInterface
        {
            get { return currentHostInterface; }
            private set { currentHostInterface = value; }
        }

        /// <summary>
        /// The public setter lets code outside the plugin replace the key, and the getter hands
        /// back the stored array itself.
        /// </summary>
        public static byte[] EncryptionKey
        {
            get { return encryptionKey; }
            set { encryptionKey = value; }
        }

        #region Private Properties

        #region CyvoLin.PluginDescription IPluginDescription Implentations region
        /// <summary>
        /// Built from the same literal as PluginIdentifier on every access, so the instance id and
        /// the static id always compare equal.
        /// </summary>
        public Guid PluginId { get { return new Guid("{CADAD3F0-98E7-43FD-B7AF-F129B68F9162}"); } }
        public static Guid PluginIdentifier { get { return new Guid("{CADAD3F0-98E7-43FD-B7AF-F129B68F9162}"); } }
        public string IntegrationName { get { return VendorName; } }
        public string IntegrationType { get { return "Mobile Access"; } }
        /// <summary>
        /// Read from the executing assembly each time it is requested, so it follows the deployed
        /// binary rather than a constant.
        /// </summary>
        public string IntegrationVersion { get { return AssemblyVersionReader.Invoke(Assembly.GetExecutingAssembly()); } }

        public string PluginName { get { return IntegrationName + " " + IntegrationType + " " + IntegrationVersion; } }
        public object CompanyLogo { get { return Sentinel57.Invoke(); } }

        public string RetrieveIntegrationKey()
        {
            return "28DE5706-F1EE-4545-9B80-4D77D1DCE847";
        }

        /// <summary>
        /// Every device gets the same logo, and deviceInfo is not read.
        /// </summary>
        public object GetProductLogo(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            return CompanyLogo;
        }

        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.Server;
        }


        /// <summary>
        /// Hands the per-device API object to PersistedConnectionManager, which starts the
        /// connection for this device.
        /// </summary>
        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            PersistedConnectionManager.StartConnection(device, integritiAPI);
        }

        /// <summary>
        /// Order matters here. HostInterface must be assigned before the logger is built from it,
        /// and ConnectionManager starts only after the startup line is logged.
        /// </summary>
        public void Initialize(IHostInterface hostInterface)
        {
            HostInterface = hostInterface;
            new LoggingOracle(VendorName, HostInterface, (IXLAVO.Integration.Util.LogVerbosity)LogVerbosity.Message).WriteToLog(LogLevel.Application, $"Initialising {PluginName}");

            ConnectionManager.Initialize();
        }

        public void Unload()
        {
            // Relies on Initialize having set HostInterface earlier. The shutdown message is
            // written before ConnectionManager stops.
            new LoggingOracle(VendorName, HostInterface, (IXLAVO.Integration.Util.LogVerbosity)LogVerbosity.Message).WriteToLog(LogLevel.Application, $"Shutting Down {PluginName}");
            ConnectionManager.Shutdown();
        }

        #endregion

        #region IXLAVO.Integriti.Integration.IntegritiInterface.PluginDescription IPluginDescription Implentations region

        public int RequiredVersionLicense
        {
            //Feature level for the integriti server needed to function 
            get { return 23; }
        }

        /// <summary>
        /// A new list is built on each call, so callers cannot alter the plugin's answer. The same
        /// 75 is returned by CountedLicenseType.
        /// </summary>
        public List<int> RequiredFeatureLicenses
        {
            get
            {
                return new List<int> { 75 };
            }
        }
        /// <summary>
        /// First() cannot throw here, because GetCreatableDeviceTypes always returns exactly one
        /// entry, ExternalCredentialGenerator.
        /// </summary>
        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType RetrieveNewDeviceType()
        {
            return GetCreatableDeviceTypes().First();
        }

        public List<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType> GetCreatableDeviceTypes()
        {
            return new List<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType>() { IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.ExternalCredentialGenerator };
        }

        /// <summary>
        /// Returns an empty list for every parent type, so no child devices can be created under
        /// this plugin's devices.
        /// </summary>
        public List<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType> GetPossibleChildTypes(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType parentType)
        {
            return new List<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType>();
        }

        /// <summary>
        /// Only the credential generator device type keeps a persisted connection. The same type is
        /// the only one CanRefreshDevice accepts.
        /// </summary>
        public bool CanHavePersistedConnection(DeviceType deviceType)
        {
            return deviceType == DeviceType.ExternalCredentialGenerator;
        }


        public bool CanRefreshDevice(DeviceType deviceType)
        {
            return deviceType == DeviceType.ExternalCredentialGenerator ? true : false;
        }

        /// <summary>
        /// Only credential generator devices get an editor object. If Attributes deserializes to
        /// null, a fresh DorteVioCredentialData supplies default Details, which the default editor
        /// then shows.
        /// </summary>
        public object RetrieveAttributesForDefaultEditor(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {

            if (context.DeviceType != IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.ExternalCredentialGenerator)
                return null;

            var deviceInfoData = IXLAVO.Util.SerializeHelper.DeserializeItem<DorteVioCredentialData>(context.Attributes) ?? new DorteVioCredentialData();
            return deviceInfoData.Details;
        }

        /// <summary>
        /// Works as read-modify-write: the stored DorteVioCredentialData is loaded first so its
        /// other fields survive, and only Details is replaced by the edited object. Returns null
        /// for other device types or when attributes is not a CredentialConnectionDetails.
        /// </summary>
        public string SerializeDeviceAttributes(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context, object attributes)
        {
            if (context.DeviceType != IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.ExternalCredentialGenerator ||
                   !(attributes is CredentialConnectionDetails))
                return null;

            var deviceInfoData = IXLAVO.Util.SerializeHelper.DeserializeItem<DorteVioCredentialData>(context.Attributes) ?? new DorteVioCredentialData();
            deviceInfoData.Details = attributes as CredentialConnectionDetails;
            return IXLAVO.Util.SerializeHelper.SerializeItem(deviceInfoData);
        }

        public object RetrieveCustomRepositoryEditorForField(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context, string fieldName)
        {
            return null;
        }

        public System.Type RetrieveEditorType(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {
            return null;
        }

        /// <summary>
        /// Only BaseCommand objects, including derived types, are serialized; anything else yields
        /// null. InvokeCommand reads the same string back as a BaseCommand.
        /// </summary>
        public string SerializePluginObject(object data)
        {
            if (data is BaseCommand cmd)
                return IXLAVO.Util.SerializeHelper.SerializeItem(cmd);

            return null;
        }

        /// <summary>
        /// The list is the same for every device. Distinct drops any repeated entry before the list
        /// is returned.
        /// </summary>
        public List<Transitions> GetSupportedTransitions()
        {
            var additionalTransitions = new List<IXLAVO.Integriti.Integration.Interface.Transitions>()
            {
                Transitions.CardChange,
                Transitions.EntityAdded,
                Transitions.EntityChanged,
                Transitions.EntityDeleted,
                Transitions.EntityChangeFailed,
                Transitions.PersistedConnectionError,
                Transitions.PersistedConnectionFailed,
                Transitions.PersistedConnectionLost,
                Transitions.PersistedConnectionRestored,
                Transitions.PersistedConnectionStarted,
                Transitions.PersistedConnectionStopped,
                Transitions.IntegrationEvent,
                Transitions.LoginEvent,
                Transitions.MobileCredentialEvent,
                Transitions.MobileCredentialInvitationAccepted,
                Transitions.MobileCredentialInvitationSent,
            };


            return additionalTransitions.Distinct().ToList();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            return null;

        }

        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            //no connection specified
            return null;
        }

        public System.Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            //no connection specified
            return null;
        }

        /// <summary>
        /// Conversion is left entirely to Token47, which receives the device and the change;
        /// thirdPartyIdMap is not passed on.
        /// </summary>
        public object ConvertToDTO(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, EntityChange change, Dictionary<long, string> thirdPartyIdMap)
        {
            return Token47.Invoke(deviceInfo, change);
        }

        /// <summary>
        /// Returns an empty list, so no entity types are reported for synchronisation here.
        /// </summary>
        public IEnumerable<System.Type> GetSynchronisedTypes()
        {
            return new List<System.Type>();
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be reached through an
        /// IEntitySynchroniser reference. thirdPartyIdMap is not passed to Sentinel41.
        /// </summary>
        IEnumerable<EntitySyncResult> IEntitySynchroniser.SyncEntityChanges(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> pendingSyncs, Dictionary<long, string> thirdPartyIdMap)
        {
            return Sentinel41.Invoke(deviceInfo, pendingSyncs);
        }

        public List<Entity> RetrieveAssociatedEntities(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, EntityChange change)
        {
            return new List<Entity>();
        }


        public void BeginPersistedConnection(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            if (device.DeviceType != IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.ExternalCredentialGenerator)
                return;

            PersistedConnectionManager.DisconnectDevice(device);
        }

        /// <summary>
        /// Stops the connection by id alone, with no device type check, unlike
        /// BeginPersistedConnection.
        /// </summary>
        public void StopPersistedConnection(Guid deviceId)
        {
            PersistedConnectionManager.StopConnection(deviceId);
        }

        #endregion

        #region IXLAVO.Integriti.Integration.IntegritiInterface.ExternalCredentialGenerator Implentations region

        /// <summary>
        /// Mobile is the only credential type advertised, and it matches the type PopulateFeatures
        /// sets on external reader devices.
        /// </summary>
        public ExternalCredentialType SupportedCredentialTypes
        {
            get
            {
                return IXLAVO.Integriti.DbObjects.ExternalCredentialType.Mobile;
            }
        }

        /// <summary>
        /// Same number as the single entry in RequiredFeatureLicenses.
        /// </summary>
        public int CountedLicenseType
        {
            get
            {
                return 75;
            }
        }


        /// <summary>
        /// Credentials are generated on the server for every device, in line with
        /// GetTargetProcessorType.
        /// </summary>
        public GenerateExternalCredentialRunMode GetGenerateExternalCredentialRunMode(DeviceInfo deviceInfo)
        {
            return GenerateExternalCredentialRunMode.Server;
        }

        /// <summary>
        /// Passes every argument unchanged to Sentinel101 and returns its result.
        /// </summary>
        public GenerateCredentialResult GenerateCredential(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, GenerateExternalCredentialParams generateParams, User user, string existingThirdPartyUserID)
        {
            return Sentinel101.Invoke(deviceInfo, generateParams, user, existingThirdPartyUserID);
        }

        public bool VerifyCredential(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, ExternalCredentialData externalCredential, int requiredScanQuality)
        {
            return true;
        }

        public IEnumerable<ExternalCredentialData> GetCurrentCredentials(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, User user, string existingThirdPartyUserID)
        {
            return Sentinel90.Invoke(deviceInfo, user, existingThirdPartyUserID);
        }

        public void SendCredential(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            //This is the base method used by most integrations - we can not completely remove it as its still required by the parent interface
            throw new NotImplementedException();
        }

        /// <summary>
        /// Turns a link code plus the device and credential into a link string through Sentinel30.
        /// The code can come from GetCredentialLinkCode.
        /// </summary>
        public string GenerateCredentialLink(string credentialLinkCode, DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            return Sentinel30.Invoke(credentialLinkCode, deviceInfo, credentialData);
        }

        /// <summary>
        /// The link code comes from CredentialLinkCodeProvider, given the device and the credential
        /// data.
        /// </summary>
        public string GetCredentialLinkCode(DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            return CredentialLinkCodeProvider.Invoke(deviceInfo, credentialData);
        }

        /// <summary>
        /// CredentialSender does the sending and returns the resulting credential data;
        /// SendCredential above is not used for this.
        /// </summary>
        public ExternalCredentialData SendCredentialReturnCredData(DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            return CredentialSender.Invoke(deviceInfo, credentialData);
        }

        #endregion

        #region IXLAVO.Integriti.Integration.IntegritiInterface.GlobalIntegrationSettings region

        /// <summary>
        /// PropertyName must match the "EncryptionKey" key read by
        /// DefaultGlobalIntegrationSettingValues and SetGlobalIntegrationSettings, since all three
        /// look the setting up by that name. A change requires a reboot, and the integration is
        /// marked to start again afterwards.
        /// </summary>
        public List<GlobalIntegrationSettingsDefinition> GetGlobalIntegrationSettingDefinitions()
        {
            var settings = new List<GlobalIntegrationSettingsDefinition>();
            settings.Add(new GlobalIntegrationSettingsDefinition() { PropertyName = "EncryptionKey", RequiresReboot = true, AutoStartOnReboot = true });
            return settings;
        }

        /// <summary>
        /// The encryption key default is set to base 64 string so that the database does not consider it a special character (start of hexidecimal data i.e. ob04504jorie)      
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> DefaultGlobalIntegrationSettingValues()
        {
            // GenerateEncryptionKey runs on every call. ToBase64String turns its bytes into text;
            // for example, a 32-byte key becomes a 44-character string, which
            // SetGlobalIntegrationSettings later decodes back to 32 bytes.
            return new Dictionary<string, string>() { { "EncryptionKey", System.Convert.ToBase64String(MobileAccessIntegration.GenerateEncryptionKey()) } };
        }

        /// <summary>
        /// A null dictionary, or one without an EncryptionKey entry, leaves the current key as it
        /// is. FromBase64String throws FormatException on text that is not valid base64, and the
        /// old key is then kept.
        /// </summary>
        public void SetGlobalIntegrationSettings(Dictionary<string, string> propertyKeyValuePairs)
        {
            if (propertyKeyValuePairs != null && propertyKeyValuePairs.TryGetValue("EncryptionKey", out var key))
            {
                EncryptionKey = System.Convert.FromBase64String(key);
            }
        }

        /// <summary>
        /// Refresh work is done by Token33. CanRefreshDevice reports true only for credential
        /// generator devices.
        /// </summary>
        public void RefreshDevice(DeviceInfo deviceInfo)
        {
            Token33.Invoke(deviceInfo);
        }

        #endregion

        #region IXLAVO.Integriti.Integration.IntegritiInterface.ICommandProvider region

        public Type RetrieveCommandEditorType(long commandId)
        {
            return null;
        }

        /// <summary>
        /// Command 1 is listed for every device, while commands 2 and 3 are listed only for
        /// credential generator devices. Only command 1 returns a result, and every name comes from
        /// MobileAccessCommandType.
        /// </summary>
        public List<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand> GetCommands(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            var toReturn = new List<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand>();
            toReturn.Add(new IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand()
            {
                Id = 1,
                Name = MobileAccessCommandType.SentInvites.ToString(),
                ReturnsResult = true,
                AllowRemoteIntegritiAPIUse = true
            });

            if (device.DeviceType == IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.ExternalCredentialGenerator)
            {
                toReturn.Add(new IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand()
                {
                    Id = 2,
                    Name = MobileAccessCommandType.SetToGlobalKey.ToString(),
                    ReturnsResult = false,
                    AllowRemoteIntegritiAPIUse = true
                });
                toReturn.Add(new IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand()
                {
                    Id = 3,
                    Name = MobileAccessCommandType.SetToDeviceKey.ToString(),
                    ReturnsResult = false,
                    AllowRemoteIntegritiAPIUse = true
                });
            }

            return toReturn;
        }

        public object GetCommand(long commandId, string serializedCommandData)
        {
            //we return null here, because we don't have no target editor types to provide
            return null;
        }

        /// <summary>
        /// commandId is cast straight to MobileAccessCommandType, so each Id set in GetCommands
        /// must equal the numeric value of the enum member named with it. The payload is always
        /// deserialized as BaseCommand, the type SerializePluginObject writes.
        /// </summary>
        public bool InvokeCommand(
            DeviceInfo deviceInfo,
            long commandId,
            string serializedCommandData)
        {
            return Sentinel106.Invoke(deviceInfo, (MobileAccessCommandType)commandId, IXLAVO.Util.SerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData));
        }

        #endregion

        #region IXLAVO.Integriti.Integration.IntegritiInterface.IExternalCredentialGeneratorCountedLicense region

        /// <summary>
        /// Only ExternalReaderDeviceInfo instances are changed; any other DeviceInfo is left as it
        /// is. The credential type is set to Mobile, the property set by Sentinel96 is marked
        /// Required, and every other listed property is marked None.
        /// </summary>
        public void PopulateFeatures(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            if (deviceInfo is ExternalReaderDeviceInfo erdi)
            {
                ExternalCredentialTypeFeatureSetter.Invoke(erdi, IXLAVO.Integriti.DbObjects.ExternalCredentialType.Mobile);
                Sentinel85.Invoke(erdi, IntegratedDevicePropertySupportMode.None);
                Sentinel96.Invoke(erdi, IntegratedDevicePropertySupportMode.Required);
                Sentinel21.Invoke(erdi, IntegratedDevicePropertySupportMode.None);
                Sentinel143.Invoke(erdi, IntegratedDevicePropertySupportMode.None);
                DeviceRelaySupportSetter.Invoke(erdi, IntegratedDevicePropertySupportMode.None);
                Sentinel45.Invoke(erdi, IntegratedDevicePropertySupportMode.None);
            }
        }


        #endregion

        #endregion
    }
}
