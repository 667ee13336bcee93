/*
 * Holds the settings for a Schindler PORT gateway integration: REST and WebSocket endpoints,
 * timeouts, polling, certificate files and a default template name. The certificate password is
 * stored encrypted in _certificatePassword, which is the serialised side. CertificatePassword
 * encrypts on set and decrypts on get. Both IElevatorControl flags report false.
 */
using System;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common.Communication
{
    public class SchindlerPORTIntegrationServiceSettings : SchindlerBaseLiftIntegrationServiceSettings, IElevatorControl
    {
		[IRCategory("Connection"), IRDisplayName("Rest API URL")]
        [IRDescription("Specify the Rest API URL to connect to Schindler PORT Gateway.")]
        public string RestAPIURL { get; set; }

		[IRCategory("Connection"), IRDisplayName("Websocket URI")]
		[IRDescription("Specify the Websocket URI to connect to Schindler PORT Gateway.")]
		public string WebsocketURI { get; set; }

		[IRCategory("Connection"), IRDisplayName("WSS Idle timeout (minutes)")]
		[IRDescription("Specifies longest NoDataReceived time (in minutes) before auto-resetting WSS connection.")]
		public int WSS_NoDataTimeout { get; set; } = 5;

		/// <summary>
		/// Defaults to 120 s. With PollFrequency at its 5 s default, that covers about 24 poll
		/// intervals.
		/// </summary>
		[IRCategory("Connection"), IRDisplayName("Max Hibernation Duration (s)")]
		[IRDescription("Longest time offline from PORT for preserving floors' Forced status. Longer offline duration will reset floors to their timed mode.")]
		public int MaxHibernationDuration { get; set; } = 120;

		[IRCategory("Connection"), IRDisplayName("Floor Status Poll Frequency (s)")]
		[IRDescription("Frequency of polling PORT for current floor status.")]
		public int PollFrequency { get; set; } = 5;


		[IRCategory("Connection"), IRDisplayName("PORT CA Certificate Path")]
        [IRDescription("Path to a local file containing the PORT server CA certificate.")]
        [FilePath(FileTypeFilter = "Supported formats|*.crt|All files|*")]
        public string CACertificatePath { get; set; }

        [IRCategory("Connection"), IRDisplayName("Client Certificate Path")]
        [IRDescription("Path to a local file containing a client certificate, used by PORT to authenticate the integration's connection.")]
        [FilePath(FileTypeFilter = "Supported formats|*.p12|All files|*")]
        public string ClientCertPath { get; set; } = null;

        private static readonly Guid ENCRYPTION_KEY = new Guid("95078ce5-3b30-4847-9717-5390c582889a");
        [IRCategory("Connection"), IRDisplayName("Client Certificate Password")]
        [IRDescription("Passphrase for the client certificate file.")]
        [PasswordPropertyText(true)]
        [XmlIgnore]
        public string CertificatePassword
        {
            // A null or empty stored value gives "" without decrypting. A value that fails to
            // decrypt also reads as "".
            get
            {
                return string.IsNullOrEmpty(_certificatePassword) ? "" : (new EasyCrypto(ENCRYPTION_KEY).TryDecrypt(_certificatePassword, out string decryptedPassword, "tehbbq") ? decryptedPassword : "");
            }
            // Each assignment stores freshly encrypted text, using the same key and extra string
            // the getter passes. Changing one side without the other stops stored passwords from
            // decrypting.
            set
            {
                _certificatePassword = new EasyCrypto(ENCRYPTION_KEY).Encrypt(value, "tehbbq");
            }
        }

        /// <summary>
        /// Holds the encrypted form and is serialised, because CertificatePassword is excluded from
        /// XML. A value assigned here directly must already be in the form the getter can decrypt.
        /// </summary>
        public string _certificatePassword { get; set; }

        [IRCategory("Connection"), IRDisplayName("HTTP Client Timeout (s)")]
        [IRDescription("Maximum time (in seconds) the integration will wait for an HTTP request to complete before timing out.")]
        public int HttpClientTimeoutSeconds { get; set; } = 4;

        [IRCategory("General"), IRDisplayName("Basic Template Name")]
        [IRDescription("A name of a Port template which should be assigned to every user by default. If left blank, no default template will be assigned.")]
        public string BasicTemplateName { get; set; }

		/// <summary>
		/// Both IElevatorControl flags return a constant false.
		/// </summary>
		public bool LiftFloorCommandRequiresLiftCarsInfo { get { return false; } }
		public bool LiftCarCommandRequiresLiftFloorsInfo { get { return false; } }
    }
}
