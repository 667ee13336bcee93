/*
 * Defines the stored connection settings for one device. DorteVioCredentialData wraps a
 * CredentialConnectionDetails whose properties carry editor display, category and visibility
 * attributes. Address and SkyTunnelURL are computed from Server and fall back to the custom fields
 * for Custom or any unlisted value. The secret values AcsId, AcsApiKey and EncryptionKey are
 * XmlIgnore plaintext views over Encrypted* string properties, so an XML serializer writes only
 * the encrypted forms. Every read decrypts and every write encrypts with a new EasyCrypto built
 * from the same fixed key and salt. IsPropertyVisible hides the two custom URL fields unless
 * Server is Custom.
 */
using System;
using System.Text;
using System.Security.Cryptography;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.Linq;


using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

using CyvoLin.PluginDescription;


using IXLAVO.ORM;
using IXLAVO.Util;

namespace CyvoLin
{
    public class DorteVioCredentialData
    {

        /// <summary>
        /// Details is non-null on every fresh instance, which matters because
        /// ConnectionManager.GetConnection reads Details.LogVerbosity right after deserializing
        /// this type.
        /// </summary>
        public DorteVioCredentialData()
        {
            Details = new CredentialConnectionDetails();
            Details.UsingGlobalEncryptionKey = true;
        }

        public CredentialConnectionDetails Details { get; set; }
    }

    public class CredentialConnectionDetails : IDynamicPropertyVisibility
    {

        /// <summary>
        /// Shared group name that places every connection field under one editor group; logging
        /// uses its own "Logging/" literal.
        /// </summary>
        private const string prefixConnection = "Connection/";

        /// <summary>
        /// Defaults to 40844, the value the description text gives; unlike the URLs it does not
        /// change with Server.
        /// </summary>
        [Display(GroupName = prefixConnection)]
        [IRCategory("Connection")]
        [Visibility(VisLevel.Simpleton)]
        [IRDescription("SkyTunnel is used for receiving Events with the Persistented Connection.\r\n" +
            "This value can be configured and changed on the IR SIFER Mobile Access Server and the port will need to be open and opened on the firewall.\r\n" +
            "By Default the port is set to 40844.")]
        [IRDisplayName("SkyTunnel Port")]
        public int SkyTunnelPort { get; set; } = 40844;

        /// <summary>
        /// New details start at Warning verbosity, which ConnectionManager passes to each
        /// per-device logger.
        /// </summary>
        public CredentialConnectionDetails()
        {
            LogVerbosity = LogVerbosity.Warning;
        }



        /// <summary>
        /// Server drives Address, SkyTunnelURL and IsPropertyVisible, so switching it changes the
        /// derived URLs without touching the stored custom fields.
        /// </summary>
        [IRDisplayName("IR SIFER Mobile Access Portal Environment")]
        [Display(GroupName = prefixConnection)]
        [IRCategory("Connection")]
        [IRDescription("Select the Portal Environment that the IR SIFER Mobile Access Integration will connect to.\r\n" +
            "Production is selected by default and should be used in most cases.\r\n" +
            "Selecting Custom can be used if unable to connect to the Production Environment and the IR SIFER Mobile Access URL and Skytunnel URL are known and will have to be entered.\r\n" +
            "Trunk and Alpha are for development purposes only.")]
        [Visibility(VisLevel.Simpleton)]
        public PortalEnvironment Server { get; set; }


        /// <summary>
        /// Kept as a plain string, unlike the Acs values, which are stored only in encrypted form.
        /// </summary>
        [IRCategory("Connection")]
        [IRDescription("Obtain the Connection Code from the Integrations Tab on IR SIFER Mobile Access and press the Link Access Control System button to generate a code and enter it here.\r\n" +
            "To Link to IR SIFER Mobile Access enter this value and perform a Refresh Device.\r\n" +
            "This value is left blank once Linked.")]
        [IRDisplayName("Connection Code")]
        [Display(GroupName = prefixConnection)]
        public string ConnectionCode { get; set; }


        /// <summary>
        /// Read only through Address, when Server is Custom or not one of the four named
        /// environments; the editor hides it otherwise.
        /// </summary>
        [Display(GroupName = prefixConnection)]
        [IRCategory("Connection")]
        [IRDescription("When using 'Custom URL' Endpoints, this string will be used as the Endpoint URL for authentication.")]
        [IRDisplayName("Custom IR SIFER Mobile Access URL")]
        public string CustomURL { get; set; }


        /// <summary>
        /// Getter-only, so it is computed on each read rather than stored. For example, with Server
        /// = Custom and CustomURL = "h", Address returns "h". With CustomURL null or blank,
        /// VerifyConnectionDetails in ConnectionManager rejects the settings.
        /// </summary>
        [IRCategory("Connection")]
        [IRDisplayName("IR SIFER Mobile Access URL")]
        [Display(GroupName = prefixConnection)]
        [Visibility(VisLevel.Simpleton)]
        [IRDescription("The IP Address or URL of the IR SIFER Mobile Access Server to connect to.")]
        public string Address
        {
            get
            {
                switch (Server)
                {
                    case PortalEnvironment.Release:
                        return @"https://portal.example/";
                    case PortalEnvironment.Trunk:
                        return @"https://portal-a.example";
                    case PortalEnvironment.Alpha:
                        return @"https://portal-b.example";
                    case PortalEnvironment.RC:
                        return @"https://portal-c.example";
                    // Custom and the default branch return the same value, so an unrecognised enum
                    // value behaves like Custom.
                    case PortalEnvironment.Custom:
                        return CustomURL;
                    default:
                        return CustomURL;
                }
            }
        }

        /// <summary>
        /// Each read decrypts EncryptedAcsId. A null or empty stored value comes back unchanged,
        /// and a value that fails decryption is returned as the raw stored string.
        /// </summary>
        [XmlIgnore]
        public string AcsId
        {
            get => DecryptIntegrationPassword(EncryptedAcsId);
            set => EncryptedAcsId = EncryptIntegrationPassword(value);
        }

        [Browsable(false)]
        public string EncryptedAcsId { get; set; }


        /// <summary>
        /// Backed by EncryptedAcsApiId rather than a field named after AcsApiKey, with the same
        /// decrypt-on-read and encrypt-on-write behaviour as AcsId.
        /// </summary>
        [XmlIgnore]
        public string AcsApiKey
        {
            get => DecryptIntegrationPassword(EncryptedAcsApiId);
            set => EncryptedAcsApiId = EncryptIntegrationPassword(value);
        }



        [Browsable(false)]
        public string EncryptedAcsApiId { get; set; }


        /// <summary>
        /// Shown in the editor as "Site ID" and marked read-only there, but still settable from
        /// code.
        /// </summary>
        [IRCategory("Connection")]
        [IRDisplayName("Site ID")]
        [Display(GroupName = prefixConnection)]
        [IRDescription("Site Id is the unique number used for the IR SIFER Mobile Access System.\r\n" +
                       "This value will be populated when the System is linked.")]
        [ReadOnly(true)]
        public long EncryptionKeyNumber { get; set; }



        /// <summary>
        /// Stored as Base64 text inside the encrypted string, because EncryptIntegrationPassword
        /// works on strings. For example, the bytes {1,2,3} become "AQID" before encryption.
        /// </summary>
        [XmlIgnore]
        public byte[] EncryptionKey
        {
            get
            {
                var key = DecryptIntegrationPassword(EncryptedEncryptionKey);
                // Only a null decrypt result maps to an empty array; an empty string also yields
                // an empty array, via Convert.FromBase64String.
                if (key == null)
                    return Array.Empty<byte>();
                return Convert.FromBase64String(key);
            }
            set
            {
                // Convert.ToBase64String throws ArgumentNullException for null, so assigning null
                // to EncryptionKey fails here before anything is stored.
                var encoded = Convert.ToBase64String(value);
                EncryptedEncryptionKey = EncryptIntegrationPassword(encoded);
            }
        }

        /// <summary>
        /// Hidden from the editor. The constructor of DorteVioCredentialData sets it to true for new
        /// settings.
        /// </summary>
        [Browsable(false)]
        public bool UsingGlobalEncryptionKey { get; set; }


        /// <summary>
        /// This is the serialized form of EncryptionKey: encrypted Base64 text.
        /// </summary>
        [Browsable(false)]
        public string EncryptedEncryptionKey { get; set; }


        /// <summary>
        /// Filled in by code and shown read-only in the editor.
        /// </summary>
        [IRDisplayName("Customer System Name")]
        [IRDescription("Customer System Name is the name for the System in the IR SIFER Mobile Access Server.\r\n" +
                       "This value will be populated when the System is linked.")]
        [IRCategory("Connection")]
        [Display(GroupName = prefixConnection)]
        [ReadOnly(true)]
        public string CustomerSystemName { get; set; }



        /// <summary>
        /// Follows the same Server mapping as Address, with CustomSkyTunnelURL as the fallback for
        /// Custom and unlisted values.
        /// </summary>
        [IRDisplayName("SkyTunnel URL")]
        [Display(GroupName = prefixConnection)]
        [IRCategory("Connection")]
        [IRDescription("SkyTunnel is used for receiving Events with the Persistented Connection.\r\n" +
            "Please enter the URL for the SkyTunnel Server that is to be used.")]
        [Visibility(default(VisLevel))]
        public string SkyTunnelURL
        {
            get
            {
                switch (this.Server)
                {
                    case PortalEnvironment.Release:
                        return @"relay.example";
                    case PortalEnvironment.Trunk:
                        return @"relay-a.example";
                    case PortalEnvironment.Alpha:
                        return @"relay-b.example";
                    case PortalEnvironment.RC:
                        return @"relay-c.example";
                    case PortalEnvironment.Custom:
                        return CustomSkyTunnelURL;
                    default:
                        return CustomSkyTunnelURL;
                }
            }
        }


        /// <summary>
        /// Read only through SkyTunnelURL, and visible in the editor only when Server is Custom.
        /// </summary>
        [IRDisplayName("Custom SkyTunnel URL")]
        [Display(GroupName = prefixConnection)]
        [IRDescription("SkyTunnel is used for receiving Events with the Persistented Connection.\r\n" +
            "Please enter the URL for the SkyTunnel Server that is to be used.")]
        [IRCategory("Connection")]
        public string CustomSkyTunnelURL { get; set; }

        /// <summary>
        /// ConnectionManager casts this to the logging library's LogVerbosity when it builds each
        /// device's logger, so the two enums must stay value-compatible.
        /// </summary>
        [IRCategory("Logging")]
        [IRDisplayName("Log Verbosity")]
        [Display(GroupName = "Logging/")]
        [IRDescription("Only logs of the specified level or higher will be logged.\r\n" +
                       "If Warning is selected, only Warning, Error and Fatal logs will be written to the log.")]
        public LogVerbosity LogVerbosity { get; set; }



        [IRDescription("Set to true to allow legacy devices that have already been assigned to use the Global Encryption Key to also be able to update the Global Encryption Key with their pre-existing Device Encryption Key.")]
        [IRDisplayName("Allow Legacy Device to Update Global Key")]
        public bool AllowDeviceToUpdateGlobalKey { get; set; } = false;


        /// <summary>
        /// A new EasyCrypto is built on every call. Its key and salt must match those in
        /// DecryptIntegrationPassword, or reads fall back to returning the ciphertext.
        /// </summary>
        protected string EncryptIntegrationPassword(string password)
        {
            return new EasyCrypto(Guid.Parse(@"{00000000-0000-0000-0000-000000000000}")).Encrypt(password, "SALT_PLACEHOLDER", null);
        }

        /// <summary>
        /// Null or empty input is returned as-is, and a failed TryDecrypt returns the input
        /// unchanged, so callers get a string back instead of an error.
        /// </summary>
        protected string DecryptIntegrationPassword(string encryptedPassword)
        {
            EasyCrypto cn = new EasyCrypto(Guid.Parse(@"{00000000-0000-0000-0000-000000000000}"));

            string strDecrypted = default;
            if (String.IsNullOrEmpty(encryptedPassword))
                return encryptedPassword;

            // Decrypt it using the stored salt
            var success = cn.TryDecrypt(encryptedPassword, out strDecrypted, "SALT_PLACEHOLDER", null);

            if (success)
                return strDecrypted;

            //This falls through if the Password cannot be Decrpyted
            return encryptedPassword;
        }


        /// <summary>
        /// Produces "&lt;Server&gt; (&lt;Address&gt;)". For example, Server = Custom with CustomURL
        /// "h" gives "Custom (h)".
        /// </summary>
        public override string ToString()
        {
            if (!String.IsNullOrWhiteSpace(Server.ToString()))
                return $"{Server.ToString()} ({Address})";

            return "";

        }

        /// <summary>
        /// Implements IDynamicPropertyVisibility for the editor. The nameof keys keep the cases
        /// tied to the property names, and any other name is always visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {


            switch (propertyName)
            {
                case nameof(CustomSkyTunnelURL):
                    return (Server == PortalEnvironment.Custom);
                case nameof(CustomURL):
                    return (Server == PortalEnvironment.Custom);
                default:
                    return true;
            }
        }
    }

}
