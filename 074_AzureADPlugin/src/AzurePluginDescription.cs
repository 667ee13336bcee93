/*
 * Connects the host to Azure AD as an agent-side plugin: it checks licences, reads group lists
 * from Azure and imports users. Initialize must run first, because it stores the host interface in
 * a static property that every later host call reads; Unload undoes its log subscription and
 * disposes connections. Device settings are kept as a serialized AzureSystemData. RefreshDevice
 * fills its group name map from Azure, the default editor shows that map as filter options, and
 * SerializeDeviceAttributes merges the edits back. Persisted connections and test imports use the
 * same stored settings, through AzureConnectionManager, AzurePersistedConnection and
 * AzureRequestManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.RecordReferences;
using IXLAVO.Integriti.Enums.User;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.IntegritiInterface.Exceptions;
using IXLAVO.Integriti.Integration.IntegritiInterface.Helpers;
using Microsoft.Graph;

namespace AzureADPlugin
{
    public partial class AzurePluginDescription : IPluginDescription, ISpecifyLicenseRequirements, IIntegritiPluginDescription,
        ISpecifyTargetProcessorType, ISpecifySupportedTransitions, IUseDefaultConfigurationEditor,
        IPersistedConnection, ICanImportEntities, IRefreshDevice
    {
        /// <summary>
        /// Static, so all instances share it. It is set by Initialize and then read by Unload,
        /// connection start, test import and refresh.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }
        /// <summary>
        /// Static and shared like HostInterface; set only through InitiatliseEntityImporter.
        /// </summary>
        public static IEntityImporter EntityImporter { get; private set; }
        /// <summary>
        /// Passed to both licence checks and reported as RequiredVersionLicense, so the two always
        /// agree.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 23;
        /// <summary>
        /// Used three ways: as the integration key returned to the host, as the key identifier of
        /// the custom field made in RefreshDevice, and as the property for the key-lookup column in
        /// the default import settings.
        /// </summary>
        private const string INTEGRATION_KEY = "cf_AzureID";


        #region IPluginDescription Members

        /// <summary>
        /// Builds a new Guid on each call, but the value is always the same, so the plugin identity
        /// is stable.
        /// </summary>
        public Guid PluginId => new Guid("7b225450-a77e-4331-8fb8-2c66908f5c23");

        public static string IntegrationName => "Azure AD";

        /// <summary>
        /// Adding the assembly location gives copies loaded from different folders different names;
        /// the name is also the key for the log subscription.
        /// </summary>
        public string PluginName => IntegrationName + "_" +
                                    Assembly.GetExecutingAssembly().Location;

        public void Initialize(IHostInterface hostInterface)
        {
            // Stored before the licence check so that the check and every later static use see the
            // host.
            HostInterface = hostInterface;
            LicenseHelper.VerifyLicense(HostInterface, REQUIRED_VERSION_NUMBER, true);

            // Unload has to pass the same PluginName and LogHook, or the subscription is not
            // removed.
            HostInterface.SubscribeToLogEvents(PluginName, LogHook);
            AzureConnectionManager.Initialize();
        }

        public void Unload()
        {
            HostInterface.UnsubscribeToLogEvents(PluginName, LogHook);
            AzureConnectionManager.DisposeAll();
        }

        #endregion

        #region IPluginDescription Members

        /// <summary>
        /// The remaining members here return null, so this class supplies no editor type, plugin
        /// object serialization or device connection of its own.
        /// </summary>
        public DeviceType RetrieveNewDeviceType() => DeviceType.Workstation;

        public Type RetrieveEditorType(DeviceInfo context) => null;

        public string SerializePluginObject(object data) => null;

        public IDeviceConnection CreateDeviceConnection(DeviceInfo cameraInfo) => null;

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo) => null;

        #endregion

        #region IIntegritiPluginDescription Members

        public int RequiredVersionLicense => REQUIRED_VERSION_NUMBER;

        /// <summary>
        /// A new list on each call, holding one feature licence number.
        /// </summary>
        public List<int> RequiredFeatureLicenses => new List<int> { 26 };

        public string RetrieveIntegrationKey()
        {
            return INTEGRATION_KEY;
        }

        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            // Only forwards to AzurePersistedConnection, which keeps the API per device.
            AzurePersistedConnection.AssignDeviceIntegritiAPI(device, integritiAPI);
        }

        #endregion

        #region ISpecifyTargetProcessorType Member

        public ProcessorType GetTargetProcessorType() => ProcessorType.Agent;

        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // This can be null when the device has no stored settings yet; the null-conditional
            // check below covers that case.
            var existingDeviceData = context.SerialisedDeviceData.DeserializeItem<AzureSystemData>();
            if (existingDeviceData?.DeviceData != null)
            {
                // Turns the group map into the options of GroupsToFilterBy: the key is the group
                // Guid boxed to object, the label is the display name. For example, {guid →
                // "Staff"} becomes one option labelled "Staff". The map is filled by
                // RefreshDevice.
                existingDeviceData.DeviceData.SetEditorOptions(nameof(AzureDeviceData.GroupsToFilterBy),
                    existingDeviceData.AzureGroupNameToIDMap.ToDictionary(gp => (object)gp.Key, gp => gp.Value));
            }

            // With nothing stored, defaults are returned and no group options are set.
            if (existingDeviceData == null)
                return new AzureDeviceData();

            return existingDeviceData.DeviceData;
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Attributes of any other type give null and change nothing.
            if (!(attributes is AzureDeviceData newDeviceData))
                return null;

            // Merges the edited settings into the stored system data instead of replacing it, so
            // values the editor does not show, such as the group map, are kept.
            var attrs = context.SerialisedDeviceData.DeserializeItem<AzureSystemData>() ?? new AzureSystemData();
            attrs.EditingSettings(newDeviceData);
            return attrs.SerializeItem();
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        #endregion

        #region ISpecifySupportedTransitions Members

        public List<Transitions> GetSupportedTransitions()
        {
            // Fixed transitions that are always supported, whatever the event types are.
            var supportedList = new List<Transitions>
            {
                Transitions.WriteToDeviceLogManual,
                Transitions.LowPriorityBegin,
                Transitions.LowPriorityForceReset,
                Transitions.LowPriorityReset
            };
            // Each EventType name N is mapped to the Transitions member named "EventN", ignoring
            // case; Enum.Parse throws if a name has no matching member.
            supportedList.AddRange(Enum.GetNames(typeof(EventType)).Select(
                a => (Transitions) Enum.Parse(typeof(Transitions), $"Event{a}", true)));
            // Added by its numeric value, not by name.
            supportedList.Add((Transitions) 4004);
            // Distinct drops repeats, for example if an Event transition matches one already in
            // the list.
            return supportedList.Distinct().ToList();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device) => null;

        #endregion

        #region Connections Members

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Order matters: licence check, licence assignment, then the sender is created with
            // the first supported version and the integration key, and only then does the
            // connection start. First() throws if SupportedIntegritiVersions is empty.
            LicenseHelper.VerifyLicense(HostInterface, REQUIRED_VERSION_NUMBER,false);
            AzureConnectionManager.AssignLicense(HostInterface, device);
            AzureConnectionManager.CreateNewSender(HostInterface, device, SupportedIntegritiVersions.First(),
                RetrieveIntegrationKey());
            AzurePersistedConnection.BeginPersistedConnection(device);
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            AzurePersistedConnection.StopPersistedConnection(deviceId);
        }

        public void InitiatliseEntityImporter(IEntityImporter entityImporter)
        {
            EntityImporter = entityImporter;
        }

        public Dictionary<string, List<string>> RetrieveColumnNamesByType()
        {
            // Offers every public property name of the Graph User type as an import column, under
            // the type name "Azure AD".
            var userColumns = typeof(Microsoft.Graph.User).GetProperties().Select(gp => gp.Name).ToList();
            return new Dictionary<string, List<string>> { { "Azure AD", userColumns } };
        }

        public List<IntegrationMappingImportSettings> GetDefaultImportSettings()
        {
            // Default mapping: "Account Name" is the key lookup and goes to the cf_AzureID field.
            // Existing users are found by IntegritiKey, and on a credential clash the existing
            // credential is kept.
            var userImportDefault =
                new IntegrationMappingImportSettings
                {
                    TypeName = "Azure AD",
                    ColumnMappings = new List<IntegrationImportColumnMapping>
                    {
                        new IntegrationImportColumnMapping { KeyLookupSet = true, ColumnName = "Account Name", PropertyName = INTEGRATION_KEY },
                        new IntegrationImportColumnMapping { ColumnName = "Description", PropertyName = "Description"},
                        new IntegrationImportColumnMapping { ColumnName = IntegritiApiConstants.INTEGRITIKEY_FIELD, PropertyName = "IntegritiKey"}
                    },
                    CredentialClashBehaviour = CredentialClashBehaviour.UseExisting,
                    SkipBlankColumns = false,
                    ResynchroniseNavigationGroup = false,
                    ExistingEntityLookupMode = IntegrationExistingEntityLookupMode.IntegritiKey
                };

            return new List<IntegrationMappingImportSettings> { userImportDefault };
        }

        public TestIntegrationImportResult PerformTestImport(TestIntegrationImportParams testParams)
        {
            AzureSystemData deviceData = testParams.SerialisedDeviceSettings.DeserializeItem<AzureSystemData>();

            var logger = new LoggingOracle(IntegrationName, HostInterface, deviceData.DeviceData.LogVerbosity);
            var reqMan = new AzureRequestManager(deviceData.DeviceData, testParams.DeviceInfo, logger);


            // An integration key made only of whitespace counts as missing here.
            if (string.IsNullOrWhiteSpace(deviceData.DeviceData.GetIntegrationKey()))
                throw new Exception("Integrit Key not found in device settings, please create it before using test import.");
            try
            {
                // Used only as a connection test and the result is thrown away. On failure the key
                // is logged, and the bare throw rethrows the exception with its stack trace
                // intact.
                reqMan.GetAzureGroups();
            }
            catch (Exception el)
            {
                logger.LogWarning("Error has occured with search using api key " +
                                  deviceData.DeviceData.GetIntegrationKey() + ". Please check device settings use the proper connection approach", el);

                throw;
            }
            

            // Only the import settings whose TypeName is the integration name or the User type name
            // are used. If none exist, the import stops and the message is just the User type name.
            var testUserImportSettings = testParams.ImportSettings.FirstOrDefault(a => a.TypeName == IntegrationName || a.TypeName == nameof(IXLAVO.Integriti.DbObjects.User));
            if (testUserImportSettings == null)
            {
                throw new Exception(nameof(IXLAVO.Integriti.DbObjects.User));
            }

            // Built with the chosen settings and the logger created above.
            var userImport = AzureUserManager.GenerateUserImport(null, true, false, testUserImportSettings,
                testParams.DeviceInfo, logger);
            // Not reached when an earlier step throws.
            reqMan.Cleanup();
            return new TestIntegrationImportResult
            {
                Imports = new List<IntegrationEntityImport> { userImport }
            };
        }

        #endregion

        #region IRefreshDevice Member

        public void RefreshDevice(DeviceInfo deviceInfo)
        {
            var existingDeviceData = deviceInfo.SerialisedDeviceData.DeserializeItem<AzureSystemData>();

            var logger = new LoggingOracle(IntegrationName, HostInterface, existingDeviceData.DeviceData.LogVerbosity);
            var reqMan = new AzureRequestManager(existingDeviceData.DeviceData, deviceInfo, logger);


            // The group list from Azure becomes the source of the editor's filter options.
            var resultGroups = reqMan.GetAzureGroups();
            // The map is replaced, not added to, so groups no longer returned by Azure drop out of
            // it.
            existingDeviceData.AzureGroupNameToIDMap = new IXLAVO.Integration.Util.XmlDictionary<Guid, string>();
            foreach (var result in resultGroups)
            {
                Guid AzureGroupGuid;
                try
                {
                    // An Id that is not a valid Guid is logged with its display name, and that
                    // group is skipped without stopping the refresh.
                    AzureGroupGuid = new Guid(result.Id);
                }
                catch (Exception ex)
                {
                    logger.LogWarning("Error occurred with Guid - " +
                                      (result?.DisplayName ?? "*Display name not found*"),
                        ex);

                    continue;
                }

                // The indexer overwrites, so a repeated Id keeps the display name seen last.
                existingDeviceData.AzureGroupNameToIDMap[AzureGroupGuid] = result.DisplayName;
            }

            // The host's API for this device. The edited existingDeviceData is written back only
            // at the end.
            using (var api = HostInterface.GetHostConnection(deviceInfo.DeviceId))
            using (var session = api.CreateSession())
            {
                // Looks for an existing field with this key identifier and FieldType 0, so
                // repeated refreshes do not make duplicates.
                var cf = session.Query<CustomFieldDefinition>().Where(a =>
                    a.KeyIdentifier == INTEGRATION_KEY && a.FieldType == 0).FirstOrDefault();

                if (cf == null)
                {
                    // Made only when absent: a read-only text field on User with the label "Azure
                    // Groups".
                    var cfWrite = new CustomFieldDefinition();
                    cfWrite.SetKeyIdentifier(INTEGRATION_KEY);
                    cfWrite.SetKeyName("Azure Groups");
                    cfWrite.SetType(typeof(IXLAVO.Integriti.DbObjects.User));
                    cfWrite.SetFieldType(CustomFieldEditorType.Text);
                    cfWrite.SetRenderHint("Readonly");
                    cf = cfWrite;
                    session.Save(cfWrite);
                }
            }
            
            reqMan.Cleanup();

            // Storing the refreshed data is what lets RetrieveAttributesForDefaultEditor show the
            // new group list.
            deviceInfo.SerialisedDeviceData = existingDeviceData.SerializeItem();
        }

        #endregion
    }
}
