/*
 * Describes the plugin to the host and handles its setup and teardown. Initialize stores the host
 * interface in a static property, checks the version licence, broadcasts a message and sets up the
 * connection-manager caches; Unload sends the matching message and clears those caches. Device
 * settings are kept as serialized SineSystemData in DeviceInfo.Attributes. The default editor
 * reads and writes only the DeviceData part, and RefreshDevice fills in the rest: it ensures a
 * named card format and template exist, links the template if none is set, and records permission
 * group names and IDs. Persisted connections are handed to SinePersistedConnection after the
 * licence checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;

using Newtonsoft.Json;


namespace SinePlugin
{
    public class SinePluginDescription : IPluginDescription,
                                         IIntegritiPluginDescription,
                                         ISpecifyTargetProcessorType,
                                         IUseDefaultConfigurationEditor,
                                         IPersistedConnection,
                                         IRefreshDevice,
                                         ISpecifyLicenseRequirements
    {
        #region Variables

        /// <summary>
        /// Shared by every instance and set only through Initialize; it stays null until then, yet
        /// BeginPersistedConnection and RefreshDevice both read it.
        /// </summary>
        private static IHostInterface hostInterface;
        /// <summary>
        /// Passed to both licence checks and also returned as RequiredVersionLicense.
        /// </summary>
        public const int REQUIRED_VERSION_NUMBER = 20;
        /// <summary>
        /// These names are the lookup keys in RefreshDevice, so a card format and template with
        /// these exact names are reused rather than created again.
        /// </summary>
        public const string SINE_CARD_FORMAT_NAME = "Sine QR Card Format";
        public const string SINE_CARD_TEMPLATE_NAME = "Sine QR Card Template";

        #endregion


        #region Constructors

        public SinePluginDescription()
        {
        }

        #endregion


        #region Properties

        public static IHostInterface HostInterface
        {
            get { return hostInterface; }
            private set { hostInterface = value; }
        }

        public Guid PluginId => new Guid("{587E2039-57F0-485E-9CAE-4FE2877D8059}");

        public static string IntegrationName
        {
            get { return "Sine"; }
        }

        /// <summary>
        /// Appends the executing assembly's file name to the integration name; this text is sent
        /// with the IPC messages and passed to the feature licence check.
        /// </summary>
        public string PluginName => IntegrationName + " Plugin" + System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location);

        #endregion


        #region Public Methods

        public void Initialize(IHostInterface hostInterface)
        {
            // Stored before the licence check because that check takes the stored host.
            HostInterface = hostInterface;
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, true);
            EventQueue.BroadcastMessage(IPCMessages.GetMessageName(IntegrationName), PluginName);
            SineConnectionManager.InitializeCaches();
        }


        public void Unload()
        {
            // Uses the same message name and plugin name as the broadcast in Initialize.
            EventQueue.UnicastMessageHandler(IPCMessages.GetMessageName(IntegrationName), PluginName);
            SineConnectionManager.ClearAll();
        }


        public DeviceType RetrieveNewDeviceType()
        {
            // New devices of this integration are created as virtual devices.
            return DeviceType.VirtualDevice;
        }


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


        public int RequiredVersionLicense
        {
            get { return REQUIRED_VERSION_NUMBER; }
        }


        public List<int> RequiredFeatureLicenses
        {
            // Feature licence 34 is also the value BeginPersistedConnection checks.
            get { return new List<int> { 34 }; }
        }


        public string RetrieveIntegrationKey()
        {
            // Same text as IntegrationName, returned here as a literal.
            return "Sine";
        }


        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            SinePersistedConnection.AssignDeviceIntegritiAPI(device, integritiAPI);
        }


        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.Pod;
        }


        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Attributes holds the whole SineSystemData, but only its DeviceData is handed to the
            // editor.
            var data = IntegrationSerializeHelper.DeserializeItem<SineSystemData>(context.Attributes);
            Dictionary<object, string> customFields = new Dictionary<object, string>();
            // Collects the User properties visible at the Common level, sorted by display name, so
            // they can be registered as mapping fields each time the editor opens.
            var props = DBObjectTypeInfo.Get(typeof(User)).Properties
                                        .OrderBy(c => c.DisplayName)
                                        .Where(c => c.Visibility.HasFlag(VisLevel.Common));

            foreach (var item in props)
            {
                // Dictionary.Add throws if the same property name appears twice.
                customFields.Add(item.Name, item.DisplayName);
            }
            SineUserCustomFieldCache.AddCustomFields(IntegrationName, "Mapping", customFields);
            // When the attributes don't deserialize to data, the editor starts from a fresh
            // SineDeviceData.
            if (data == null)
            {
                return new SineDeviceData();
            }
            return data.DeviceData;
        }


        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            // Any other attribute object yields null instead of serialized text.
            if (!(attributes is SineDeviceData))
            {
                return null;
            }
            // Reads the existing SineSystemData first so that fields outside DeviceData, such as
            // PermissionGroupNameIDMap, are kept and only DeviceData is replaced.
            var editorData = IntegrationSerializeHelper.DeserializeItem<SineSystemData>(context.Attributes) ?? new SineSystemData();
            editorData.DeviceData = (SineDeviceData)attributes;
            return IntegrationSerializeHelper.SerializeItem(editorData);
        }


        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }


        public void BeginPersistedConnection(DeviceInfo device)
        {
            // The order is version licence, then the feature licence for this device, and only
            // then the connection start.
            Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);
            Licensing.EnsureFeatureLicenseAvailable(HostInterface, device, this.RequiredFeatureLicenses.First(), PluginName);
            SinePersistedConnection.BeginPersistedConnection(device);
        }

        
        public void StopPersistedConnection(Guid deviceId)
        {
            SinePersistedConnection.StopPersistedConnection(deviceId);
        }


        public void RefreshDevice(DeviceInfo deviceInfo)
        {
            SineSystemData editorData = IntegrationSerializeHelper.DeserializeItem<SineSystemData>(deviceInfo.Attributes);
            // Refresh builds on configuration that was saved earlier, so without it there is
            // nothing to update and it fails.
            if (editorData == null) throw new Exception("Failed to create the initial Sine Config. Please create a new site and take note of the forms and verify that they were created OK.");
            // The host connection and the session are both disposed at the end, and every lookup
            // and save below goes through this one session.
            using (var integritiApi = HostInterface.GetHostConnection(deviceInfo.DeviceId))
            {
                using (var session = integritiApi.CreateSession())
                {
                    // Looked up by name only, so an existing format with this name is kept as it
                    // is, even if its bit settings differ from the ones below.
                    var format = session.Query<CardFormat>().Where(c => c.Name == SINE_CARD_FORMAT_NAME).FirstOrDefault();
                    if (format == null)
                    {
                        format = new CardFormat();
                        format.Name = SINE_CARD_FORMAT_NAME;
                        format.RdrWiegandType = WiegandType.StandardWiegand;
                        // 26 bits in total with a 24-bit card number; CardNumberLength also sets
                        // the range checked further down.
                        format.TotalBits = 26;
                        format.SiteCodeOffset = 1;
                        format.CardNumberLength = 24;
                        format.CardType = CardTypes.Magnetic;
                        session.Save(format);
                    }

                    var template = session.Query<CardTemplate>().Where(c => c.Name == SINE_CARD_TEMPLATE_NAME).FirstOrDefault();
                    if (template == null)
                    {
                        template = new CardTemplate();
                        template.Name = SINE_CARD_TEMPLATE_NAME;
                        template.Format = format;
                        session.Save(template);
                    }

                    // A template already chosen in the device data is kept; only an empty
                    // reference is filled with the named template.
                    if (editorData.DeviceData.SineCardTemplate == null)
                    {
                        SineDeviceData baseData = editorData.DeviceData;
                        var cardTemplateRef = new SerializedEntityRef<CardTemplate>();
                        cardTemplateRef.StubValue = template;
                        baseData.SineCardTemplate = cardTemplateRef;

                    }
                    // Reads the template back by its ID, so the range check uses whichever
                    // template the device data points to.
                    CardTemplate finalTemplate = session.GetObject<CardTemplate>(editorData.DeviceData.SineCardTemplate.ID);
                    // This is the range the card number field allows; with the 24-bit default,
                    // 2^24 = 16,777,216.
                    var max = (long)Math.Pow(2, finalTemplate.Format.CardNumberLength);
                    // The message only warns, and the refresh carries on either way.
                    if (max < editorData.DeviceData.MinimumCardNumber)
                    {
                        MessageBox.Show("Please make sure that the number of cards is less the maximum range allowed by card template");
                    }
                    // Rebuilt from scratch on each refresh: the first entry maps the no-group name
                    // to null, then each permission group's name is mapped to its ID.
                    IXLAVO.Integration.Util.XmlDictionary<string, object> permissionGroupList = new IXLAVO.Integration.Util.XmlDictionary<string, object>();
                    permissionGroupList.Add(SineUserCustomFieldCache.SINE_PERMISSION_GROUP_NAME_NONE, null);
                    foreach (var item in session.Query<PermissionGroup>().ToList())
                    {
                        permissionGroupList.Add(item.Name, item.ID);
                    }
                    editorData.PermissionGroupNameIDMap = permissionGroupList;
                }
            }
            // Writes the updated data back into the device attributes after the session is closed,
            // including any newly set template and the group map.
            deviceInfo.Attributes = IntegrationSerializeHelper.SerializeItem(editorData);

        }

        #endregion
    }
}
