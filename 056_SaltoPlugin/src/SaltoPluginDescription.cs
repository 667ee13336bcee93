/*
 * Serves as the plugin entry point the host calls into: it reports identity, licensing and
 * supported device types, and hands most real work to static helpers. Connection state lives in
 * SaltoPersistedConnection and is keyed by device. AssignDeviceIntegritiAPI registers a device
 * there and BeginPersistedConnection starts it; the command, controller-action, child-refresh and
 * credential methods later fetch that state with GetSaltoInstance. Commands are identified by the
 * numeric IDs 1 to 4, and RetrieveCommandEditorType, GetCommands, GetCommand and InvokeCommand
 * must all use the same numbering. Device settings travel as serialized SaltoGenericDeviceData
 * strings in DeviceInfo.Attributes. Initialize must run first because it sets the static
 * HostInterface that later calls read.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using SaltoPlugin.SaltoCommands;
using SaltoPlugin.SaltoCommands.CommandForms;
using Sentinels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
    public partial class SaltoPluginDescription : IIntegritiPluginDescription, IPluginDescription, ICommandProvider, IControllerActionInvoker, IRefreshDevice, IHasChildDevices, IThirdPartyControllerSyncProvider, IEntitySynchroniser, IPersistedConnection, IIntegrationSummary, ISpecifyTargetProcessorType, ISpecifyLicenseRequirements, ISpecifySupportedTransitions, IUseDefaultConfigurationEditor, IMobileCredentialIntegration, IExternalCredentialSynchroniser, IExternalCredentialSyncProvider, IExternalCredentialGenerator, ISendExternalCredential
    {
        #region IIntegritiPluginDescription Implementation
        /// <summary>
        /// Returns the shared static GUID, so every instance of this class reports the same plugin
        /// ID.
        /// </summary>
        public Guid PluginId { get { return PluginIDAccessor; } }
        /// <summary>
        /// Appends the loaded assembly's file name, so copies of the plugin loaded from differently
        /// named files report different names.
        /// </summary>
        public string PluginName { get { return "SALTO KS Integration Plugin " + Path.GetFileName(Assembly.GetExecutingAssembly().Location);  } }
        /// <summary>
        /// Builds a new Guid from the same constant string on each call, so the returned value is
        /// always equal.
        /// </summary>
        public static Guid PluginIDAccessor { get { return new Guid("5510B017-6732-47E1-B7CB-B339B89F8E67"); } }
        /// <summary>
        /// Static and shared by all instances. It stays null until Initialize assigns it, and
        /// InvokeCommand, RefreshDevice and SendCredential all read it.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }
        public const int REQUIRED_VERSION_NUMBER = 21;
        public const int FEATURE_NUMBER = 44;
        public int RequiredVersionLicense { get { return REQUIRED_VERSION_NUMBER; } }
        /// <summary>
        /// Builds a fresh list on each call, so a caller that changes the returned list cannot
        /// affect later callers.
        /// </summary>
        public List<int> RequiredFeatureLicenses { get { return new List<int> { FEATURE_NUMBER }; } }
        public string IntegrationName { get { return "Salto KS"; } }
        public string IntegrationType { get { return "Controller"; } }
        public string IntegrationVersion { get { return "1.0"; } }
        public object CompanyLogo
        {
            get
            {
                // Saves the logo resource into an in-memory stream so its raw bytes can be read
                // back below.
                MemoryStream ms = new MemoryStream();
                Properties.Resources.ProductLogo.Save(ms);

                try
                {
                    // Reinterprets the saved bytes as UTF-8 text. If this throws, the catch below
                    // turns the exception into a null logo.
                    return System.Text.Encoding.UTF8.GetString(ms.ToArray());
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// RefreshDevice looks up the default card format and template by these exact names. If
        /// either name changes, existing records no longer match and new ones are created on the
        /// next refresh.
        /// </summary>
        public const string SALTO_CARD_FORMAT_NAME = "SALTO Import Card Format";
        public const string SALTO_CARD_TEMPLATE_NAME = "SALTO Import Card Template";

        public SaltoPluginDescription()
        {
        }

        public void Initialize(IHostInterface hostInterface)
        {
            HostInterface = hostInterface;
            // Stores the host before the licence check runs, so HostInterface is set even if the
            // check throws. InvokeCommand repeats this check on every command.
            Licensing.EnsureVersionLicensed(hostInterface, REQUIRED_VERSION_NUMBER, true);
        }

        public void Unload()
        {
        }


        #endregion
        #region IPluginDescription Implementation
        public DeviceType RetrieveNewDeviceType()
        {
            // New devices are created as the IQ8xKS top-level type, which is also the only type
            // GetCreatableDeviceTypes offers and CanHavePersistedConnection accepts.
            return CountToTopLevelDeviceType(DeviceType.IQ8xKS, DeviceType.IQ8xKS);
        }

        public Type RetrieveEditorType(DeviceInfo context)
        {
            return null;
        }

        public string SerializePluginObject(object data)
        {
            // Only objects derived from BaseCommand are serialized; any other object, or null,
            // yields a null string.
            BaseCommand cmd = data as BaseCommand;
            if (cmd != null)
            {
                return IntegrationSerializeHelper.SerializeItem(cmd);
            }

            return null;
        }
        #endregion
        public IDeviceConnection CreateDeviceConnection(DeviceInfo cameraInfo)
        {
            return null;
        }

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            return null;
        }

        public string RetrieveIntegrationKey()
        {
            return "SaltoKSPlugin";
        }

        /// <summary>
        /// Hands this device's host API to SaltoPersistedConnection, which holds the per-device
        /// state that the other methods look up by device.
        /// </summary>
        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            SaltoPersistedConnection.AddInstance(device, integritiAPI);
        }
        #region IPersistedConnection Interface Implementation
        public void BeginPersistedConnection(DeviceInfo device)
        {
            SaltoPersistedConnection.BeginPersistedConnection(device);
        }
        public void StopPersistedConnection(Guid deviceId)
        {
            SaltoPersistedConnection.StopPersistedConnection(deviceId);
        }

        #endregion

        /// <summary>
        /// Maps each command ID to its editor control. IDs here must match those listed in
        /// GetCommands; any other ID returns null, meaning no editor.
        /// </summary>
        public Type RetrieveCommandEditorType(long commandId)
        {
            switch (commandId)
            {
                case 1:
                    return typeof(ctlDeleteKeyViaEncoder);
                case 2:
                    return typeof(ctlSaltoDoorImport);
                case 3:
                    return typeof(ctlSaltoUserImport);
                case 4:
                    return typeof(ctlSaltoFullImport);
            }

            return null;
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            List<PluginCommand> commands = new List<PluginCommand>();

            // Counter child devices get no commands at all.
            if (device.RetrieveDeviceType() == DeviceType.PersistedCounter)
            {
                return commands;
            }

            commands.Add(
                new PluginCommand()
                {
                    CommandID = 1,
                    CommandName = "Delete Key via Encoder"
                });

            // Reader child devices stop here with only command 1. A top-level device goes on to
            // receive all four, giving IDs 1, 2, 3 and 4.
            if (device.RetrieveDeviceType() == DeviceType.PersistedController)
            {
                return commands;
            }

            commands.AddRange(new List<PluginCommand>()
            {
                new PluginCommand()
                {
                    CommandID = 2,
                    CommandName = "Import Doors From Config Server"
                },
                new PluginCommand()
                {
                    CommandID = 3,
                    CommandName = "Import Users From Config Server"
                },
                new PluginCommand()
                {
                    CommandID = 4,
                    CommandName = "Import All Entities From Config Server"
                }
            });

            return commands;
        }

        public object GetCommand(long commandId, string serializedCommandData)
        {
            // Deserializes the stored data once as the base type; each case then casts it to that
            // command's own subtype. If the data is of another subtype or does not deserialize, a
            // default object is returned. For example, ID 2 with stored DeleteKeyViaEncoderData
            // yields ImportDoorsCommandData.Default(). An unknown ID yields null.
            BaseCommand command = IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serializedCommandData);

            switch (commandId)
            {
                case 1:
                    return command as DeleteKeyViaEncoderData ?? DeleteKeyViaEncoderData.Default();
                case 2:
                    return command as ImportDoorsCommandData ?? ImportDoorsCommandData.Default();
                case 3:
                    return command as ImportUsersCommandData ?? ImportUsersCommandData.Default();
                case 4:
                    return command as ImportAllEntitiesCommandData ?? ImportAllEntitiesCommandData.Default();
            }

            return null;
        }

        public bool InvokeCommand(DeviceInfo deviceInfo, long commandID, string serialisedCommandData)
        {
            DeviceInfo instanceDevice;

            // Reader children have no connection of their own, so the connection is looked up
            // through the parent device. The original deviceInfo is still what DeleteKeyViaEncoder
            // receives.
            if (deviceInfo.RetrieveDeviceType() == DeviceType.PersistedController)
            {
                instanceDevice = deviceInfo.ParentDevice;
            }
            else
            {
                instanceDevice = deviceInfo;
            }

            // Re-checks the licence on every invocation, before the connection instance is
            // fetched.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);
            var instance = SaltoPersistedConnection.GetSaltoInstance(instanceDevice);

            switch (commandID)
            {
                case 1:
                    // Deserializes through the base type and casts, the same way GetCommand does.
                    DeleteKeyViaEncoderData keyData = IntegrationSerializeHelper.DeserializeItem<BaseCommand>(serialisedCommandData) as DeleteKeyViaEncoderData;
                    DeleteKeyViaEncoder(instance, deviceInfo, keyData);
                    return true;
                case 2:
                    SaltoEntityImporter.PerformDoorImport(instance);
                    return true;
                case 3:
                    SaltoEntityImporter.PerformUserImport(instance);
                    return true;
                case 4:
                    SaltoEntityImporter.PerformFullImport(instance);
                    return true;
            }

            // Any command ID outside 1 to 4 ends here with an exception, not with a false return.
            throw new Exception("Unknown command ID");
        }

        public void DeleteKeyViaEncoder(SaltoPersistedConnection.SaltoInstance instance, DeviceInfo deviceInfo, DeleteKeyViaEncoderData commandData)
        {
            // Rejects an encoder ID that is empty, whitespace or exactly "0" before any request is
            // built or sent.
            if (string.IsNullOrWhiteSpace(commandData.EncoderID) || string.Equals( commandData.EncoderID, "0"))
            {
                throw new Exception("Invalid Date");
            }
            var request = new SaltoDeleteKeyRequest();
            request.Params = new SaltoDeleteKeyRequestParams()
            {
                EncoderID = commandData.EncoderID
            };
            string serializedRequest = IntegrationSerializeHelper.SerializeItem(request);
            // A null response is reported as a connection failure. A response that carries an
            // exception is rethrown with the server's code and message. On success the method
            // simply returns, because the response type has no payload.
            var saltoResponse = instance.Connection.SendSaltoGenericRequest<SaltoEmptyRequestResponse>(serializedRequest);
            if (saltoResponse == null)
            { 
                throw new Exception("Failed to execute command to Delete Key with Date "+ commandData.EncoderID +". Check the connection and try again.");
            }
            if (saltoResponse.HasException)
            {
                throw new Exception("Error when trying to Delete Key with Date " + commandData.EncoderID + ". " + saltoResponse.Exception.Code + ". Description: " + saltoResponse.Exception.Message);
            }
        }

        #region IExternalCredentialSyncProvider Implementation        
        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Only top-level devices carry these settings. If the attributes do not deserialize to
            // a value, default settings are offered instead of null.
            if (context.RetrieveDeviceType() != DeviceType.IQ8xKS)
            {
                return null;
            }

            return IntegrationSerializeHelper.DeserializeItem<SaltoGenericDeviceData>(context.Attributes) ?? SaltoGenericDeviceData.Default();
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Objects of any other type produce null rather than an exception.
            if ((attributes is SaltoGenericDeviceData) == false)
            {
                return null;
            }

            return IntegrationSerializeHelper.SerializeItem(attributes as SaltoGenericDeviceData);
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        public int InvokeControllerAction(DeviceInfo device, IntegratedDeviceControllerAction action)
        {
            var instance = SaltoPersistedConnection.GetSaltoInstance(device);
            if (!instance.Connection.Running)
            {
                throw new Exception("Failed to retrieve Salto Configuration for " + device.RetrieveName() + ". Please try again later");
                
            }
            if (instance.Connection == null || !instance.Connection.Running)
            {
                throw new Exception("Failed to connect to Salto Server for " + device.RetrieveName() + " with credentials provided. Please check your credentials and try again");
            }
            // The integer returned by SaltoControllerActionInvoker is passed back to the host
            // unchanged.
            var returnId =SaltoControllerActionInvoker.InvokeAction(device, action, instance);
            return returnId;
        }

        public List<(IntegratedDeviceControllerActionType, string)> GetSupportedControllerActionTypes(ushort entityType)
        {
            EntityType eType;

            try
            {
                eType = (EntityType)entityType;
            }
            catch (Exception)
            {
                return new List<(IntegratedDeviceControllerActionType ActionType, string Description)>();
            }

            // Only cardholders support controller actions, and there are six of them. Every other
            // entity type gets an empty list.
            switch (eType)
            {
                case EntityType.Cardholder:
                    return new List<(IntegratedDeviceControllerActionType ActionType, string Description)>
                    {
                        (IntegratedDeviceControllerActionType.ClearLocalAntipassback, "Clear Antipassback For Use on Local Door."),
                        (IntegratedDeviceControllerActionType.ClearGlobalAntipassback, "Clear Antipassback For Use on Remote Door (Global)."),
                        (IntegratedDeviceControllerActionType.SetCardholderLockdown, "Immediate override lockdown on door."),
                        (IntegratedDeviceControllerActionType.ClearCardholderLockdown, "Clear override lockdown on door."),
                        (IntegratedDeviceControllerActionType.GrantOneTimeExtendedAccess, "Grants one time additional door open times."),
                        (IntegratedDeviceControllerActionType.SetScheduledLockdown, "Override credential with Lockdown on a set calendar schedule.")
                    };
                default:
                    return new List<(IntegratedDeviceControllerActionType ActionType, string Description)>();
            }
        }
        #endregion
        #region IIntegrationSummary Implementation

        public ProcessorType GetTargetProcessorType()
        {
            // Every device of this plugin reports the same fixed processor type.
            return ProcessorType.LKProcSupremaRP15;
        }
        #endregion
        #region ISpecifySupportedTransitions Interface Implementation
        public List<Transitions> GetSupportedTransitions()
        {
            // The list of supported transitions comes entirely from CounterTransitionManager.
            return CounterTransitionManager.GetSupportedTransitions();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            return null;
        }

        #endregion
        #region IRefreshDevice Interface Implementation

        public void RefreshDevice(DeviceInfo deviceInfo)
        {
            // Throws before any host connection is opened if the attributes do not deserialize.
            var data = IntegrationSerializeHelper.DeserializeItem<SaltoGenericDeviceData>(deviceInfo.Attributes);
            if (data == null)
            {
                throw new Exception("Failed to retrieve data for Salto Config.");
            }
            // The using blocks dispose both the host connection and the session, including when a
            // query or save throws.
            using (IApi api = HostInterface.GetHostConnection(deviceInfo.ID))
            {
                using (IApiSession session = api.CreateSession())
                {
                    // Find-or-create: the first format with the fixed name is reused, so repeated
                    // refreshes do not add duplicates.
                    var cardFormat = session.Query<CardFormat>().Where(x => x.Name == SALTO_CARD_FORMAT_NAME).FirstOrDefault();

                    if (cardFormat == null)
                    {
                        //add our default
                        cardFormat = new CardFormat()
                        {
                            Name = SALTO_CARD_FORMAT_NAME,
                            RdrWiegandType = WiegandType.Standard,
                            TotalBits = 56,
                            CardNumberOffset = 0,
                            CardNumberLength = 56,
                            CardType = CardTypes.Contact
                        };
                        // The default is a 56-bit contact format whose card number fills all 56
                        // bits from offset 0. It is saved first because the template created below
                        // refers to it.
                        session.Save(cardFormat);
                    }

                    var cardTemplate = session.Query<CardTemplate>().Where(x => x.Name == SALTO_CARD_TEMPLATE_NAME).FirstOrDefault();
                    if (cardTemplate == null)
                    {
                        //new add default
                        cardTemplate = new CardTemplate()
                        {
                            Name = SALTO_CARD_TEMPLATE_NAME,
                            Format = cardFormat
                        };
                        session.Save(cardTemplate);
                    }
                    // Fills in the import template only when none is set, so a template already
                    // chosen in the settings is kept. Both the reference's ID and name and its
                    // resolved value are assigned.
                    if (data.ImportCardTemplate == null)
                    {
                        data.ImportCardTemplate = new SerializedEntityRef<CardTemplate>()
                        {
                            ID = cardTemplate.ID,
                            Name = cardTemplate.Name
                        };
                        data.ImportCardTemplate.SetValue(cardTemplate);
                    }

                }
            }


            // Writes the updated settings back after the session closes. The caller sees the
            // change only through deviceInfo.Attributes.
            deviceInfo.Attributes = IntegrationSerializeHelper.SerializeItem(data);
        }

        public IEnumerable<Type> GetSynchronisedTypes()
        {
            // Tell Integrity what we want to sync
            return new List<Type> {
                typeof(User),
                typeof(Door),
                typeof(TimePeriod),
				typeof(PermissionGroup),
                typeof(DoorList)
            };
        }

        /// <summary>
        /// Conversion of each entity change is done by SaltoPersistedConnection.HandleEntityChange,
        /// using only the device and the change.
        /// </summary>
        public object ConvertToDTO(DeviceInfo deviceInfo, EntityChange change, Dictionary<long, string> thirdPartyIdMap)
        {
            return SaltoPersistedConnection.HandleEntityChange(deviceInfo, change);
        }

        public List<Entity> RetrieveAssociatedEntities(DeviceInfo deviceInfo, EntityChange change)
        {
            return SaltoPersistedConnection.ResolveEntities(deviceInfo, change);
        }

        /// <summary>
        /// Hands the whole batch of pending changes to SaltoPersistedConnection.SyncEntities and
        /// returns its results as they are.
        /// </summary>
        public IEnumerable<EntitySyncResult> SyncEntityChanges(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> changes, Dictionary<long, string> thirdPartyIdMap)
        {
            return SaltoPersistedConnection.SyncEntities(deviceInfo, changes);
        }

        #endregion
        public object GetProductLogo(DeviceInfo deviceInfo)
        {
            return Properties.Resources.ProductLogo;
        }

        #region ICanCreateDevices Interface Implementation

        /// <summary>
        /// Determines what controller allow creating a specific child controller of an instance
        /// </summary>
        public List<DeviceType> GetCreatableDeviceTypes()
        {
            // Only the top-level type can be created directly. Its children come from
            // RefreshChildDevices instead.
            return new List<DeviceType>() { DeviceType.IQ8xKS };
        }
        #endregion

        #region IHasChildDevices Interface Implementation
        /// <summary>
        /// Readers and counters are listed as children; these are the two types RefreshChildDevices
        /// produces.
        /// </summary>
        public List<DeviceType> GetPossibleChildTypes(DeviceType parentType)
        {
            return new List<DeviceType>()
            {
                DeviceType.PersistedController,
                DeviceType.PersistedCounter
            };
        }

        public bool CanHavePersistedConnection(DeviceType deviceType)
        {
            // Only the top-level device owns a persisted connection. Children reach it through
            // their parent, as InvokeCommand does.
            return deviceType == DeviceType.IQ8xKS;
        }

        public bool CanRefreshDevice(DeviceType deviceType)
        {
            return false;
        }
        #endregion

        #region IExternalCredentialSynchroniser Implementation
        /// <summary>
        /// Combines two flags. GenerateCredential handles exactly these two types and throws for
        /// any other.
        /// </summary>
        public ExternalCredentialType SupportedCredentialTypes { get { return ExternalCredentialType.MobileV9 | ExternalCredentialType.Encoder; } }

        public GenerateExternalCredentialRunMode GetGenerateExternalCredentialRunMode(DeviceInfo deviceInfo)
        {
            // Every device reports the same run mode, BeforeCommitAndAfter.
            return GenerateExternalCredentialRunMode.BeforeCommitAndAfter;
        }

        public IEnumerable<ExternalCredentialData> GetCurrentCredentials(DeviceInfo deviceInfo, User user, string existingThirdPartyUserID)
        {
            return SaltoExternalCredentialManager.GetCurrentCredentials(deviceInfo, user, existingThirdPartyUserID);
        }

        public GenerateCredentialResult GenerateCredential(DeviceInfo deviceInfo, GenerateExternalCredentialParams generateParams, User user, string existingThirdPartyUserID)
        {
            // The host version is checked before any credential parameters are examined.
            if (!CanIntegritiVersionAllowExternalCredentials())
            {
                throw new Exception("Issuing Mobile Salto KS Credentials are only supported when using Integriti Professional 22.2 or higher");
            }

            // The enum's description is used only in the error message below, and falls back to an
            // empty string when it is blank.
            var type = generateParams.ExternalCredentialType.GetEnumDescription();
            var credentialType = !string.IsNullOrWhiteSpace(type) ? type : "";
            GenerateCredentialResult retVal = new GenerateCredentialResult();
            switch (generateParams.ExternalCredentialType)
            {
                case ExternalCredentialType.MobileV9:
                    // The parameters are cast with as, so a parameter object of the wrong class
                    // reaches the manager as null.
                    retVal = SaltoExternalCredentialManager.GenerateMobileCredential(deviceInfo, generateParams as GenerateMobileCredentialParams, user, existingThirdPartyUserID);
                    break;
                case ExternalCredentialType.Encoder:
                    retVal = SaltoExternalCredentialManager.GenerateEncoderCredential(deviceInfo, generateParams as GenerateExternalEncoderCredentialParams, user, existingThirdPartyUserID);
                    break;

                default:
                    throw new Exception("The credential type of " + credentialType + " is not currently implemented in the Salto plugin.");
            }

            return retVal;
        }
        public static bool CanIntegritiVersionAllowExternalCredentials()
        {
            // Reads the version of the entry assembly, that is, the host process. Worked cases:
            // 23.0 gives true; 22.2 and 22.5 give true; 22.1 and 21.9 give false; 0.0.0 and 1.0.0
            // give true whatever the revision. The revision number is never checked.
            var hostParams = Assembly.GetEntryAssembly().GetName().Version;
            if (((hostParams.Major == 1 || hostParams.Major == 0) && hostParams.Minor == 0 && hostParams.Build == 0) ||
                hostParams.Major > 22)
            {
                return true;
            }
            if (hostParams.Major == 22)
            {
                return hostParams.Minor >= 2;
            }
            return false;
        }
        #endregion

        public bool VerifyCredential(DeviceInfo deviceInfo, ExternalCredentialData externalCredential, int requiredScanQuality)
        {
            return SaltoExternalCredentialManager.VerifyCredential(deviceInfo, externalCredential);
        }
        #region ISendExternalCredential Implementation
        public void SendCredential(DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            // Uses the connection instance's logger when one exists, and otherwise creates a
            // standalone logger through HostInterface.
            LoggingOracle iLogger = SaltoPersistedConnection.GetSaltoInstance(deviceInfo)?.LoggingOracle;
            if (iLogger == null)
            {
                iLogger = new LoggingOracle("SaltoKSPlugin", HostInterface);
            }
            iLogger.WriteToLog(LogLevel.Information, "Attempting to add qr code credential to Integriti User");
        }

        public string GetCredentialLinkCode(DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            return "";
        }

        public string GenerateCredentialLink(string credentialLinkCode, DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            return "async";
        }
        #endregion

        #region IHasChildDevices Implementation
        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            // Settings must deserialize and a connection must exist before anything is requested
            // from the server.
            var data = IntegrationSerializeHelper.DeserializeItem<SaltoGenericDeviceData>(parentInfo.Attributes);
            if (data == null)
            {
                throw new Exception("Failed to retrieve data for Salto Config.");
            }
            var instance = SaltoPersistedConnection.GetSaltoInstance(parentInfo);
            if (instance == null || instance.Connection == null)
            {
                throw new Exception("Failed to retrieve valid Salto instance for Salto Config. " + parentInfo.RetrieveName() + ". Please check your credentials and try again");
            }
            var request = new SaltoGetDataSetRowsRequest();

            // Requests the rows of dataset 64 for area "WRT"; each returned row becomes one reader
            // child.
            request.Params = new SaltoGetDataSetRowsParams()
            {
                Areas = "WRT",
                Dataset = 64
            };

            string serializedRequest = IntegrationSerializeHelper.SerializeItem(request);
            var saltoResponse = instance.Connection.SendSaltoGenericRequest<SaltoDatasetRowsResponse<SaltoRow>>(serializedRequest);
            // A server-side error stops the refresh with an exception before any child list is
            // built.
            if (saltoResponse.HasException)
            {
                throw new Exception("Error when trying to invoke Salto Action on " + parentInfo.RetrieveName() + ". " + saltoResponse.Exception.Code + ". Description: " +saltoResponse.Exception.Message);
            }
    
            var retVal = new List<DeviceInfo>();
            // A single counter child is always added first, even when no rows come back. For
            // example, a parent named "Site A" with two rows yields three children: "Site
            // A_COUNTER" and two readers.
            DeviceInfo newCounter = new ExternalReaderDeviceInfo(parentInfo.RetrieveAssociatedSystemId(), parentInfo.RetrieveDeviceId(), parentInfo.RetrieveName() + "_COUNTER", DeviceType.PersistedCounter, ExternalCredentialType.MobileV9);
            retVal.Add(newCounter);

            var counters = saltoResponse.Params.RowList;
            // With no rows, the list holds only the counter.
            if(!counters.Any())
            {
                return retVal;
            }

            foreach (var counter in counters)
            {
                // Each reader takes the row's EncoderID as its device ID and is named from Field1.
                // For example, Field1 "Lobby" gives "_Lobby_READER". Readers use the Encoder
                // credential type, while the counter uses MobileV9.
                DeviceInfo readerDeviceInfo = new ExternalReaderDeviceInfo(parentInfo.RetrieveAssociatedSystemId(), counter.EncoderID, "_" + counter.Field1 + "_READER", DeviceType.PersistedController, ExternalCredentialType.Encoder);

                retVal.Add(readerDeviceInfo);
            }

            return retVal;
        }
        #endregion
    }
}
