/*
 * Describes a QR code credential plugin to the host. It registers a QR reader device type, stores
 * each device's QRCodeGeneratorConfiguration as serialized attributes, and turns card data into a
 * QR image credential. The payload is either a plain card number or one number built from site
 * code and card number. Initialize must run before anything else, because it stores the host
 * interface in a static property that later calls read. Persisted connections share a static
 * concurrent map of device id to logger and device. RefreshDevice makes sure the card format and
 * card template named after this integration exist in the host database.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace QRCodeCredentialPlugin
{
    /// <summary>
    /// Implements many host plugin interfaces. Most members return fixed values, empty lists or
    /// null, so the QR device type gets default or absent behaviour for editors, transitions and
    /// device connections.
    /// </summary>
    public class QRCodeCredentialPluginDescription : IIntegrationSummary, IPluginDescription, ISpecifyTargetProcessorType,
        ISpecifyLicenseRequirements, ISpecifySupportedTransitions, IUseDefaultConfigurationEditor,
        IIntegritiPluginDescription, IExternalCredentialGenerator, IPersistedConnection, IRefreshDevice
    {
        /// <summary>
        /// Static, so every instance shares the host set by the last Initialize call. It stays null
        /// until then, and Unload, card-number lookup, persisted connections and RefreshDevice all
        /// read it.
        /// </summary>
        public static IHostInterface HostInterface { get; private set; }

        public const string INTEGRATION_NAME = "QR Code";
        /// <summary>
        /// RefreshDevice looks up the card format by this exact name, so renaming it would create a
        /// second format instead of reusing the existing one.
        /// </summary>
        public const string QRCODE_CARD_FORMAT_NAME = "QR Code Credential";
        public const string QRCODE_CARD_TEMPLATE_NAME = "QR Code Credential";

        public QRCodeCredentialPluginDescription()
        {
        }

        public Guid PluginId
        {
            // Builds a new Guid on each read, but from a fixed string, so RegisterPlugin and
            // UnregisterPlugin always receive the same id.
            get { return new Guid("B6098028-4285-4B60-A74E-DD76C29D09B3"); }
        }

        public string IntegrationName
        {
            get { return "QR Code"; }
        }

        public string IntegrationType
        {
            get { return "QR Code"; }
        }

        public string IntegrationVersion
        {
            // Reads the file version of the running plugin assembly from disk on every access.
            get { return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion; }
        }

        public string PluginName
        {
            // Joins the integration name, the type and the file version with spaces; both names
            // are the literal "QR Code", so that text appears twice.
            get { return IntegrationName + " " + IntegrationType + " " + IntegrationVersion; }
        }

        public object CompanyLogo
        {
            get { return Properties.Resources.CompanyLogoSmall; }
        }

        public object GetProductLogo(DeviceInfo deviceInfo)
        {
            return Properties.Resources.CompanyLogoSmall;
        }

        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.Dual;
        }


        /// <summary>
        /// The host is stored before the two calls below so that any later member can reach it.
        /// </summary>
        public void Initialize(IHostInterface hostInterface)
        {
            HostInterface = hostInterface;

            HostInterface.UpdateOrCreateDeviceType(this, true);
            HostInterface.RegisterPlugin(IntegrationName, PluginId);
        }

        public void Unload()
        {
            HostInterface.UnregisterPlugin(IntegrationName, PluginId);
        }

        public int RequiredVersionLicense
        {
            get { return 21; }
        }

        public List<int> RequiredFeatureLicenses
        {
            get { return new List<int>(); }
        }


        public List<DeviceType> GetCreatableDeviceTypes()
        {
            // Lists only the QR reader type; RetrieveNewDeviceType calls First on this list, so it
            // must never be empty.
            return new List<DeviceType>() { DeviceType.ExternalCredentialReaderQRCode };
        }

        public DeviceType RetrieveNewDeviceType()
        {
            return GetCreatableDeviceTypes().First();
        }

        public List<DeviceType> GetPossibleChildTypes(DeviceType parentType)
        {
            return new List<DeviceType>();
        }

        /// <summary>
        /// Only the QR reader type takes part in persisted connections and refresh; every other
        /// type answers false.
        /// </summary>
        public bool CanHavePersistedConnection(DeviceType deviceType)
        {
            return deviceType == DeviceType.ExternalCredentialReaderQRCode;
        }

        public bool CanRefreshDevice(DeviceType deviceType)
        {
            return deviceType == DeviceType.ExternalCredentialReaderQRCode;
        }

        public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
        {
            // Other device types get no editor object. When the stored attributes deserialize to
            // null, a default configuration is shown instead.
            if (context.DeviceType != DeviceType.ExternalCredentialReaderQRCode)
                return null;

            return IntegrationSerializeHelper.DeserializeItem<QRCodeGeneratorConfiguration>(context.Attributes) ??
                   new QRCodeGeneratorConfiguration();
        }

        public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
        {
            if (context.DeviceType != DeviceType.ExternalCredentialReaderQRCode)
                return null;

            // The pattern match also rejects a null attributes object. In either case nothing is
            // serialized for the device.
            if (!(attributes is QRCodeGeneratorConfiguration c))
                return null;

            return IntegrationSerializeHelper.SerializeItem(c);
        }

        public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
        {
            return null;
        }

        public Type RetrieveEditorType(DeviceInfo context)
        {
            return null;
        }

        public string SerializePluginObject(object data)
        {
            return null;
        }

        public List<Transitions> GetSupportedTransitions()
        {
            return new List<Transitions>();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            // Returns null rather than an empty list, unlike GetSupportedTransitions.
            return null;
        }

        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            return null;
        }

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            return null;
        }

        public string RetrieveIntegrationKey()
        {
            return IntegrationName;
        }

        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
        }

        public ExternalCredentialType SupportedCredentialTypes
        {
            get { return ExternalCredentialType.QRCode; }
        }

        public IEnumerable<ExternalCredentialData> GetCurrentCredentials(DeviceInfo deviceInfo, User user,
            string existingThirdPartyUserID)
        {
            return null;
        }

        public GenerateCredentialResult GenerateCredential(DeviceInfo deviceInfo,
            GenerateExternalCredentialParams generateParams, User user, string existingThirdPartyUserID)
        {
            // Any credential type other than QR code is refused with an exception before the
            // configuration is read.
            if (generateParams.CredentialType != ExternalCredentialType.QRCode)
            {
                throw new Exception(
                    $"Can not generate credential of type {generateParams.CredentialType}. Only supports QR code credential type.");
            }

            // Configuration is read per call from the device's attributes, so editor changes take
            // effect on the next generation without a restart.
            var config = IntegrationSerializeHelper.DeserializeItem<QRCodeGeneratorConfiguration>(deviceInfo.Attributes) ??
                         new QRCodeGeneratorConfiguration();

            // The configured DataInQRCode mode picks which text is encoded; unsupported modes
            // throw from the helper.
            var stringData = GetOutputDataFromGenerateParams(deviceInfo, generateParams, config);

            var imageData = QRCodeGenerator.QRCodeGenerator.GenerateQR(config, stringData);

            // In card-number mode the reported external card number is the encoded text, which may
            // have come from the host reader lookup. In the combined mode it is the raw card
            // number from the parameters, not the combined value.
            return new GenerateCredentialResult()
            {
                GeneratedCredential = new ImageCredentialCardData()
                {
                    CredentialData = imageData,
                    ExternalCardNumber = (config.DataInQRCode == DataInQRCodeType.CardNumber ? stringData : generateParams.CardNumber)
                }
            };
        }

        private static string GetOutputDataFromGenerateParams(DeviceInfo deviceInfo,
            GenerateExternalCredentialParams generateParams, QRCodeGeneratorConfiguration c)
        {
            // Routes to one formatter per DataInQRCode value; any new enum value reaches the
            // default branch and throws.
            switch (c.DataInQRCode)
            {
                case DataInQRCodeType.CardNumber:
                    return GetOutputForCardNumberStyle(deviceInfo, generateParams);
                case DataInQRCodeType.CardNumberAndSiteCode:
                    return GetOutputForSiteCodeCardNumberStyle(deviceInfo, generateParams);
                default:
                    throw new Exception("Config type not supported yet: " + c.DataInQRCode + ". Please add it.");
            }
        }

        private static string GetOutputForSiteCodeCardNumberStyle(DeviceInfo deviceInfo,
            GenerateExternalCredentialParams generateParams)
        {
            // Both parts are required; null, empty or whitespace in either one aborts generation.
            if (string.IsNullOrWhiteSpace(generateParams.CardNumber) ||
                string.IsNullOrWhiteSpace(generateParams.SiteCode))
            {
                throw new Exception("Site code format does not allow missing or blank " +
                                    "Site Code/Card Number combination. Generate issues.");
            }

            // The bit lengths only exist on image credential parameters. If the cast fails, the
            // null-conditional makes the check below treat it as missing and throw.
            var imageGenerateParams = generateParams as GenerateImageCredentialParams;
            if (imageGenerateParams?.OutputSiteCodeBitLength == null ||
                imageGenerateParams.OutputCardNumberBitLength == null)
            {
                throw new Exception(
                    "Site code format plugin must know the max bit lengths of the integration outputting a Wiegand code to scale the final number. " +
                    "Please ensure " + deviceInfo.InUseName + " is configured to output site code format " +
                    "and both site code length and card number length values are not null.");
            }

            // The combined field width may not exceed 64 bits, because the result is held in a
            // long.
            if (Convert.ToInt32(imageGenerateParams.OutputSiteCodeBitLength) +
                Convert.ToInt32(imageGenerateParams.OutputCardNumberBitLength) > 64)
            {
                throw new Exception("Can not generate Wiegand output where the bit length requirement of the " +
                                    "site code and card number fields exceeds 64. Integration does not allow " +
                                    "double longs. Generate credential fails.");
            }

            // Card number range is 2 raised to the card number bit length; for example, 16 bits
            // gives 65536.
            var cardNumberRange = Convert.ToInt64(Math.Pow(2,
                Convert.ToInt32(imageGenerateParams.OutputCardNumberBitLength)));

            // The site code fills the high bits and the card number the low bits. For example,
            // site code 5, card number 1234 and 16 card bits give 5 × 65536 + 1234 = 328914.
            var caluculatedCardNumber = Convert.ToInt64(generateParams.SiteCode) * cardNumberRange +
                                        Convert.ToInt64(generateParams.CardNumber);

            return caluculatedCardNumber.ToString();
        }


        private static string GetOutputForCardNumberStyle(DeviceInfo deviceInfo,
            GenerateExternalCredentialParams generateParams)
        {
            // A card number supplied by the caller wins, and the host is only asked when it is
            // blank.
            if (!string.IsNullOrWhiteSpace(generateParams.CardNumber)) return generateParams.CardNumber;

            // Asks the host, through a session on this device's connection, for a card number from
            // the external reader; the session is disposed when the using block ends.
            using (var apiSession = HostInterface.GetHostConnection(deviceInfo.UniqueId).CreateSession())
            {
                var value = apiSession.RetrieveCardNumberFromExternalReader(
                    deviceInfo as ExternalReaderDeviceInfo,
                    null);
                return value.ToString();
            }
        }

        public GenerateExternalCredentialRunMode GetGenerateExternalCredentialRunMode(DeviceInfo deviceInfo)
        {
            // Generation is requested every time rather than only under some condition.
            return GenerateExternalCredentialRunMode.Always;
        }

        /// <summary>
        /// Plugin must override this method to indicate whether the specified credential is authorized.
        /// </summary>
        /// <param name="deviceInfo">Device that is being validated</param>
        /// <param name="externalCredential">Credential being validated.</param>
        /// <param name="requiredScanQuality">Expected quality of the scan. If 0 then raw quality, else, the minimum required quality</param>
        public bool VerifyCredential(DeviceInfo deviceInfo, ExternalCredentialData externalCredential,
            int requiredScanQuality)
        {
            // Returns true for every credential, whatever the device, data or required scan
            // quality.
            return true;
        }

        public void BeginPersistedConnection(DeviceInfo device)
        {
            // Re-registers the device type, passing false where Initialize passes true.
            HostInterface.UpdateOrCreateDeviceType(this, false);

            var config = IntegrationSerializeHelper.DeserializeItem<QRCodeGeneratorConfiguration>(device.Attributes) ??
                         new QRCodeGeneratorConfiguration();

            // Builds a logger for this device using the log verbosity from its configuration.
            var li = new LoggingOracle(IntegrationName, HostInterface, config.LogVerbosity);

            // Keyed by device id, so beginning again for the same device replaces the stored
            // logger and device pair with the new ones.
            s_activePersistedConnections.AddOrUpdate(device.UniqueId, (li, device),
                (deviceId, devTuple) => (li, device));

            // Publishes the device's status string through the new logger once it is stored.
            li.UpdateDeviceStatusString(device);
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            // An id that was never begun, or was already stopped, is ignored; otherwise the logger
            // detaches itself from that device.
            if (s_activePersistedConnections.TryRemove(deviceId, out var tuple))
            {
                tuple.Item1.RemoveLoggingInterface(tuple.Item2);
            }
        }

        /// <summary>
        /// Safe to run repeatedly, because each record is first looked up by name and only created
        /// when absent. The format is saved before the template because the new template points at
        /// it.
        /// </summary>
        public void RefreshDevice(DeviceInfo deviceInfo)
        {
                using (var api = HostInterface.GetHostConnection(deviceInfo.UniqueId))
                using (var apiSession = api.CreateSession())
                {
                    var genericCardFormat = apiSession.Query<CardFormat>()
                        .Where(c => c.Name == QRCODE_CARD_FORMAT_NAME)
                        .FirstOrDefault();

                    if (genericCardFormat == null)
                    {
                        // A new format is an external-reader card type with fixed lengths and
                        // 40-bit Wiegand type; existing formats with this name are left unchanged.
                        genericCardFormat = new CardFormat
                        {
                            Name = QRCODE_CARD_FORMAT_NAME,
                            RdrWiegandType = WiegandType.Integriti40Bit,
                            CardNumberLength = 26,
                            SiteCodeLength = 1,
                            TotalBits = 24,
                            CardType = CardTypes.ExternalReader,
                        };
                        apiSession.Save(genericCardFormat);
                    }

                    var genericCardTemplate = apiSession.Query<CardTemplate>()
                        .Where(c => c.Name == QRCODE_CARD_TEMPLATE_NAME)
                        .FirstOrDefault();

                    if (genericCardTemplate == null)
                    {
                        genericCardTemplate = new CardTemplate
                        {
                            Name = QRCODE_CARD_TEMPLATE_NAME,
                            Format = genericCardFormat
                        };
                        apiSession.Save(genericCardTemplate);
                    }
                }
        }

        /// <summary>
        /// Static and concurrent, so begin and stop calls on any instance, and from any thread,
        /// share one map of live device loggers.
        /// </summary>
        public static ConcurrentDictionary<Guid, (LoggingOracle LoggingInterface, DeviceInfo DeviceInfo)>
            s_activePersistedConnections = new ConcurrentDictionary<Guid, (LoggingOracle, DeviceInfo)>();
    }
}
