/*
 * Holds the connection settings for one communication service in serial, TCP server or TCP client
 * mode, plus its SSL options. ConnectionType, IPEndPointType, SecurityType and
 * RequireClientCertificate drive IsPropertyVisible, which hides settings that do not apply to the
 * current choices, so changing one of them can show or hide several others. ToString builds a
 * short label from the connection type's description and the key value for that mode. Two helpers
 * turn the certificate settings into certificate objects: one loads the server certificate from a
 * file, the other reads the client certificate store at the chosen location.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.IO.Ports;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using IXLAVO.Integriti.Common.Communication.Interfaces;

namespace IXLAVO.Integriti.Common.Communication
{
    /// <summary>
    /// Implements IDynamicPropertyVisibility, so which properties apply is decided at runtime by
    /// IsPropertyVisible below, on top of the fixed Visibility attributes on two properties.
    /// </summary>
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class CommunicationServiceConnectionSettings : IDynamicPropertyVisibility
    {
        /// <summary>
        /// Defaults give a ready serial setup (COM1, 9600 baud, 8 data bits, no parity, one stop
        /// bit, no handshake) and SSL checks that are on unless turned off. Port starts at 11000,
        /// the default named in its description.
        /// </summary>
        public CommunicationServiceConnectionSettings()
        {
            // ConnectionType is not set here, so it starts at its enum's zero value;
            // RemoteServerIP, StartIP, EndIP, HostName and RemoteCertificateThumbprint start null,
            // RetryTimeMS starts at 0 and RequireClientCertificate starts false.
            Port = 11000;
            IPEndPointType = EAllowedIncomingType.Any;
            ClientCertificateLocation = StoreLocation.CurrentUser;
            SecurityType = ESecurityType.None;
            SslX509CertificateFilename = string.Empty;
            CheckCertificateRevocation = true;
            ForceTls12OrHigher = true;
            SerialPortName = "COM1";
            BaudRate = 9600;
            Parity = Parity.None;
            DataBits = 8;
            StopBits = StopBits.One;
            Handshake = Handshake.None;
        }

        /// <summary>
        /// Main switch for the rest of the class: IsPropertyVisible and ToString both branch on it,
        /// and changing it shows or hides most of the other settings.
        /// </summary>
        [IRDescription("Select the type of this Connection")]
        [IRDisplayName("Connection Type")]
        [IRCategory("Connection Configuration")]
        public EConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Used by both TCP modes and hidden only when ConnectionType is Serial; for a TcpServer,
        /// ToString shows it, e.g. "&lt;description&gt; - 11000".
        /// </summary>
        [IRDescription("The port to connect to. (This can be left as the default port of 11000)")]
        [IRDisplayName("Port")]
        [IRCategory("Connection Configuration")]
        public int Port { get; set; }

        /// <summary>
        /// Only matters for a TcpServer: IPRange reveals StartIP and EndIP, NamedHost reveals
        /// HostName, and the default Any reveals neither.
        /// </summary>
        [IRDescription("If known, select the incoming connection type of this Review Sender.")]
        [IRDisplayName("Incoming Connection Type")]
        [IRCategory("Connection Configuration")]
        public EAllowedIncomingType IPEndPointType { get; set; }

        /// <summary>
        /// Both ends of the range are plain strings, with no parsing or ordering check in this
        /// class.
        /// </summary>
        [IRDescription("Select the first IP Address of the IP Adress range desired.")]
        [IRDisplayName("Start IP")]
        [IRCategory("Connection Configuration")]
        public String StartIP { get; set; }

        [IRDescription("Select the last IP Address of the IP Adress range desired.")]
        [IRDisplayName("End IP")]
        [IRCategory("Connection Configuration")]
        public string EndIP { get; set; }

        [IRDescription("Select the name of the host connecting to this Review Sender.")]
        [IRDisplayName("Host Name")]
        [IRCategory("Connection Configuration")]
        public string HostName { get; set; }

        /// <summary>
        /// Target host for a TcpClient; ToString falls back to an empty string when this is null.
        /// </summary>
        [IRDisplayName("Remote Server")]
        [IRCategory("Connection Configuration")]
        [IRDescription("Enter the IP address or DNS Name of the remote server")]
        public string RemoteServerIP { get; set; }

        /// <summary>
        /// Shown for Serial and TcpClient and hidden for TcpServer; the constructor leaves it at 0.
        /// </summary>
        [IRCategory("Connection Configuration")]
        [IRDisplayName("Retry After (ms)")]
        [IRDescription("Enter a retry delay if connection attempt fails")]
        public int RetryTimeMS { get; set; }

        /// <summary>
        /// This and the five serial properties below are visible only when ConnectionType is
        /// Serial, and the constructor gives each of them a default.
        /// </summary>
        [IRDescription("Enter the Port name")]
        [IRCategory("Connection Configuration")]
        [IRDisplayName("COM Port")]
        public string SerialPortName { get; set; }

        [IRDescription("Enter Baud Rate")]
        [IRCategory("Connection Configuration")]
        [IRDisplayName("Baud Rate")]
        public int BaudRate { get; set; }

        [IRCategory("Connection Configuration")]
        [IRDisplayName("Parity")]
        [IRDescription("Select Parity Mode")]
        public Parity Parity { get; set; }

        [IRDescription("Enter Data Bits")]
        [IRDisplayName("Data Bits")]
        [IRCategory("Connection Configuration")]
        public int DataBits { get; set; }

        [IRCategory("Connection Configuration")]
        [IRDisplayName("Stop Bits")]
        [IRDescription("Enter Stop Bits")]
        public StopBits StopBits { get; set; }

        [IRDisplayName("Handshake")]
        [IRDescription("Select Handshake Mode")]
        [IRCategory("Connection Configuration")]
        public Handshake Handshake { get; set; }

        /// <summary>
        /// Starts as None; setting it to Ssl reveals the certificate and protocol settings below,
        /// while this property is itself hidden for Serial connections.
        /// </summary>
        [IRDescription("If encryption is desired for the Review Sender data being sent, select the type of security to be used.")]
        [IRDisplayName("Security Type")]
        [IRCategory("Security")]
        public ESecurityType SecurityType { get; set; }

        /// <summary>
        /// Read by GetServerX509Certificate; visible only for Ssl on a TcpServer.
        /// </summary>
        [IRDisplayName("SSL Certificate Filename")]
        [IRDescription("An absolute path to the certificate on the server (where the IntegritiApplicationServer service is running).")]
        [FilePath(FileTypeFilter = "Supported formats|*.pfx;*.p12;*.cer;*.cert;*.crt;*.pem|All files|*")]
        [IRCategory("Security")]
        public string SslX509CertificateFilename { get; set; }

        /// <summary>
        /// Read by GetClientX509Certificates; visible only for Ssl on a TcpClient.
        /// </summary>
        [IRCategory("Security")]
        [IRDescription("Choose a Certificate Store Location")]
        [IRDisplayName("Client Certificate Store")]
        public StoreLocation ClientCertificateLocation { get; set; }

        /// <summary>
        /// Server-side only (Ssl plus TcpServer); turning it on also reveals
        /// CheckCertificateRevocation and RemoteCertificateThumbprint for the server.
        /// </summary>
        [IRDescription("Select whether the client is required to have a trusted certificate.")]
        [IRDisplayName("Require Client Certificate")]
        [IRCategory("Security")]
        public bool RequireClientCertificate { get; set; }

        /// <summary>
        /// Follows the same visibility rule as CheckCertificateRevocation, though it sits in the
        /// Connection Configuration category.
        /// </summary>
        [IRDescription("Enter the thumbprint of the certificate that the remote end is required to present. If left blank, the default validation procedure will be used.")]
        [IRDisplayName("Remote Certificate Thumbprint")]
        [IRCategory("Connection Configuration")]
        public string RemoteCertificateThumbprint { get; set; }

        [IRDisplayName("Check Certificate Revocation")]
        [IRDescription("If Require Client Certificate is selected, select whether to check whether the client certificate has been revoked.")]
        [IRCategory("Security")]
        public bool CheckCertificateRevocation { get; set; }

        /// <summary>
        /// IsPropertyVisible has no case for this name, so that method always returns true for it;
        /// its Visibility attribute marks it expert level.
        /// </summary>
        [IRDescription("Select to force the communication handler to use only TLS 1.2 or 1.3. This overrides the 'SSL Protocol Type' property.")]
        [IRDisplayName("Force TLS 1.2+")]
        [IRCategory("Security")]
        [Visibility(VisLevel.ExpertLevel)]
        public bool ForceTls12OrHigher { get; set; }

        /// <summary>
        /// Visible whenever SecurityType is Ssl, whatever the connection type; the constructor does
        /// not set it, so it starts at the enum's zero value.
        /// </summary>
        [IRDescription("Select the SSL protocols to be used by this review sender.")]
        [Visibility(VisLevel.ExpertLevel)]
        [IRDisplayName("SSL Protocol Type")]
        [IRCategory("Security")]
        public SslProtocols SslProtocolType { get; set; }

        /// <summary>
        /// Builds a display label from the connection type's description, adding a dash and that
        /// mode's key value for the three known modes: Serial on COM1 gives "&lt;description&gt; -
        /// COM1", a TcpServer shows its port, and any other type gives the description alone.
        /// </summary>
        public override string ToString()
        {
            string enumDescription = EnumDescriptionTypeConverter.GetEnumDescription(this.ConnectionType);

            switch (this.ConnectionType)
            {
                case EConnectionType.Serial:
                    return string.Format("{0} - {1}", enumDescription, this.SerialPortName ?? "");
                case EConnectionType.TcpServer:
                    return string.Format("{0} - {1}", enumDescription, this.Port);
                case EConnectionType.TcpClient:
                    return string.Format("{0} - {1}", enumDescription, this.RemoteServerIP ?? "");
                default:
                    return enumDescription;
            }
        }

        /// <summary>
        /// Creates a new certificate object from the file at SslX509CertificateFilename on every
        /// call, with no password and no caching, so the file is read again each time.
        /// </summary>
        public X509Certificate2 GetServerX509Certificate()
        {
            X509Certificate2 serverCertificate = new X509Certificate2(this.SslX509CertificateFilename);
            return serverCertificate;
        }

        /// <summary>
        /// Opens the personal ("My") store at ClientCertificateLocation; OpenExistingOnly stops a
        /// missing store from being created, and Open throws in that case.
        /// </summary>
        public X509CertificateCollection GetClientX509Certificates()
        {
            using (var store = new X509Store(ClientCertificateLocation))
            {
                store.Open(OpenFlags.OpenExistingOnly);
                return store.Certificates;
            }
        }

        /// <summary>
        /// Looks up the property by its name string, so each case must match a property name
        /// exactly; a name with no case, such as ConnectionType or ForceTls12OrHigher, falls to
        /// default and stays true. The default label sitting in the middle of the switch does not
        /// change which case matches.
        /// </summary>
        public virtual bool IsPropertyVisible(string propertyName)
        {
            bool enabled = true;
            switch (propertyName)
            {
                case "Port":
                    enabled = (this.ConnectionType != EConnectionType.Serial);
                    break;
                case "IPEndPointType":
                    enabled = (this.ConnectionType == EConnectionType.TcpServer);
                    break;
                case "StartIP":
                    // Needs both the range mode and the server role: a TcpClient with
                    // IPEndPointType left at IPRange still hides StartIP and EndIP.
                    enabled = (this.IPEndPointType == EAllowedIncomingType.IPRange && this.ConnectionType == EConnectionType.TcpServer);
                    break;
                case "EndIP":
                    enabled = (this.IPEndPointType == EAllowedIncomingType.IPRange && this.ConnectionType == EConnectionType.TcpServer);
                    break;
                case "HostName":
                    enabled = (this.IPEndPointType == EAllowedIncomingType.NamedHost && this.ConnectionType == EConnectionType.TcpServer);
                    break;
                default:
                    break;
                case "RemoteServerIP":
                    enabled = (this.ConnectionType == EConnectionType.TcpClient);
                    break;
                case "RetryTimeMS":
                    enabled = (this.ConnectionType != EConnectionType.TcpServer);
                    break;
                case "SecurityType":
                    enabled = (this.ConnectionType != EConnectionType.Serial);
                    break;
                case "SslX509CertificateFilename":
                    // The server's certificate comes from a file, while the client's (next case)
                    // comes from a certificate store, so the two settings are split by role.
                    enabled = (this.SecurityType == ESecurityType.Ssl && this.ConnectionType == EConnectionType.TcpServer);
                    break;
                case "ClientCertificateLocation":
                    enabled = (this.SecurityType == ESecurityType.Ssl && this.ConnectionType == EConnectionType.TcpClient);
                    break;
                case "SslProtocolType":
                    enabled = (this.SecurityType == ESecurityType.Ssl);
                    break;
                case "CheckCertificateRevocation":
                    // Shown for any Ssl client, but for an Ssl server only when
                    // RequireClientCertificate is on: Ssl, TcpServer and RequireClientCertificate
                    // false give false, and switching it on gives true.
                    enabled = (this.SecurityType == ESecurityType.Ssl && (this.ConnectionType == EConnectionType.TcpClient || (
                               this.ConnectionType == EConnectionType.TcpServer && this.RequireClientCertificate)));
                    break;
                case "RequireClientCertificate":
                    enabled = (this.SecurityType == ESecurityType.Ssl && this.ConnectionType == EConnectionType.TcpServer);
                    break;
                case "RemoteCertificateThumbprint":
                    enabled = (this.SecurityType == ESecurityType.Ssl && (this.ConnectionType == EConnectionType.TcpClient || (
                               this.ConnectionType == EConnectionType.TcpServer && this.RequireClientCertificate)));
                    break;
                // All six serial settings share one rule, the opposite of the rule for Port and
                // SecurityType, so for any connection type either the serial group or those
                // network settings are shown, never both.
                case "SerialPortName":
                    enabled = (this.ConnectionType == EConnectionType.Serial);
                    break;
                case "BaudRate":
                    enabled = (this.ConnectionType == EConnectionType.Serial);
                    break;
                case "Parity":
                    enabled = (this.ConnectionType == EConnectionType.Serial);
                    break;
                case "DataBits":
                    enabled = (this.ConnectionType == EConnectionType.Serial);
                    break;
                case "StopBits":
                    enabled = (this.ConnectionType == EConnectionType.Serial);
                    break;
                case "Handshake":
                    enabled = (this.ConnectionType == EConnectionType.Serial);
                    break;
            }
            return enabled;
        }
    }
}
