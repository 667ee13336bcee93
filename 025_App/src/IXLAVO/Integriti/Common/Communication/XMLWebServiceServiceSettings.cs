/*
 * Configures the REST/XML API endpoint: port, optional security and its type, session expiry,
 * response compression, the acting operator and muster point formatting. The operator object is
 * XmlIgnore, and its setter mirrors it into OperatorSerialized as a type-and-identity pair, which
 * is the form that is persisted. The base API URL switches to https only when security is on and
 * the type is HTTPS.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    public class XMLWebServiceServiceSettings : CommunicationServiceSettings
    {
        /// <summary>
        /// Defaults give port 80, security off with Digest preselected, and a 5-minute session.
        /// </summary>
        public XMLWebServiceServiceSettings()
        {
            PortNumber = 80;
            UseSecurity = false;
            SecurityType = SecurityTypeOpt.Digest;
            SessionExpiryMins = 5;
            // Default summary text, parsed as a format string under MobileReaderMessageContext as
            // declared on CustomMobileReaderMessage.
            CustomMobileReaderMessage = "%[sys.user.fullname]%##%%Date.day% %Date.monthname% %Date.year% %Date.hour%:%Date.min%:%Date.sec%%";
        }
        [IRDisplayName("Port Number")]
        [Visibility(VisLevel.Developer)]
        [IRCategory("Basic Configuration")]
        [IRDescription("The port to connect to. (This can be left as the default port of 80)\r\n" +
                       "NOTE: For systems with the Integriti Application Server not running as an administrator, " +
                       "the following command should be executed from the command prompt to allow the REST API to " +
                       "listen on the specified port: netsh http add urlacl url=http://*:<PORT>/ user=<USER> " +
                       "- Where <PORT> is the port specified for the REST API to run on, and <USER> is the user the application server is running as. " +
                       "e.g. netsh http add urlacl url=http://*:80/ user=DOMAIN\\user\"")]
        public int PortNumber { get; set; }

        [Visibility(VisLevel.Support)]
        [IRDescription("Select to use security for this XML Web Service.")]
        [IRDisplayName("Use Security")]
        [IRCategory("Security")]
        public bool UseSecurity { get; set; }

        [IRDescription("The number of minutes the Session Cookie is valid for.\r\n" +
                       "Valid values are between 1 and 60 minutes.")]
        [IRCategory("Security")]
        [Visibility(VisLevel.Developer)]
        [IRDisplayName("Session Expiry (Minutes)")]
        public int SessionExpiryMins { get; set; }

        [IRDescription("Unless disabled, HTTP responses may be compressed.\r\n" +
                       "(if larger than 10,000 bytes and permitted by the request headers)\r\n" +
                       "Compressed responses will have 'Content-Encoding: gzip' included in the response headers.")]
        [Visibility(VisLevel.Support)]
        [IRDisplayName("Disable Response Compression")]
        [IRCategory("Basic Configuration")]
        public bool DisableResponseCompression { get; set; }

        [IRDisplayName("URL To Documentation")]
        [IRCategory("Basic Configuration")]
        [IRDescription("The URL to the REST/XML API Documenation " +
                       "\r\nNote: Change the IP address appropriately when accessing the REST API Documentation from a different machine.")]
        [XmlIgnore]
        [Visibility(VisLevel.Developer)]
        public string DocURL => LocalhostBaseApiUrl + @"/doc";

        [XmlIgnore]
        public string LocalhostBaseApiUrl => string.Format(@"http{0}://localhost:{1}/api/v1/", UseSecurity && SecurityType == SecurityTypeOpt.HTTPS ? "s" : "", PortNumber);
        [XmlIgnore]
        [IRDescription("When 'security' is enabled:\r\n" +
                       "   If specified, only this operator is allowed to use the Web Services.\r\n" +
                       "   Otherwise any operator credentials can use web services.\r\n" +
                       "If NOT using 'security' this operator will be used for all web services, and if not specified, the 'system' will perform any actions.")]
        [IRCategory("Security")]
        [IRDisplayName("Operator")]
        public Operator Operator
        {
            get => _operator;
            set
            {
                _operator = value;
                // Keeps the persisted identifier in step with the operator, and a null operator
                // clears it. Assigning OperatorSerialized directly does not fill _operator.
                OperatorSerialized = _operator == null ? null : new TypedIdentifier(_operator.GetType(), _operator.GetIdentity());
            }
        }

        /// <summary>
        /// Serialized form of Operator: the operator's runtime type plus its identity.
        /// </summary>
        public TypedIdentifier OperatorSerialized { get; set; }

        private Operator _operator;

        [IRDisplayName("Security Type")]
        [IRCategory("Security")]
        [IRDescription("If security is enabled, selects the type of authentication to use.\r\n" +
            "NOTE:\r\n" +
            "1. Basic and HTTPS authenticate against the username and password of the chosen Integriti Operator, " +
            "whilst Digest authenticates against any valid Windows or Active Directory user.\r\n" +
            "2. In order to use HTTPS you MUST register a valid SSL Certificate and Private Key with the selected port " +
            "using the 'Certificates' Snap-In of the Windows MMC.")]
        public SecurityTypeOpt SecurityType { get; set; }

        [IRCategory("Muster Point")]
        [IRDescription("Settings to format information in Muster Point.\r\nUse one '>' per line to seperate column 1 and 2")]
        [FormatString(FormatType = typeof(MobileReaderMessageContext))]
        [IRDisplayName("Summary Format")]
        public string CustomMobileReaderMessage { get; set; }

        /// <summary>
        /// Adds nothing to the base setup, so the constructor defaults stay in place.
        /// </summary>
        public override void SetInitialConfig()
        {
            base.SetInitialConfig();
        }

        [IRDescription("Auto register mobile device")]
        [IRCategory("Muster Point")]
        [IRDisplayName("Auto Register devices")]
        public bool AutoRegister { get; set; }
    }
}
