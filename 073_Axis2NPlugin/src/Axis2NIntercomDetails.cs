/*
 * Holds the settings for one 2N intercom point: connection, HTTPS, authentication and video
 * options shown in a property grid, plus the values the HTTP request manager reads through
 * IHttpConnectionOptions. The ONVIF password is kept in EncryptedOnvifPassword and converted on
 * each get and set. IsPropertyVisible hides the HTTPS fields while they are inherited from the
 * Intercom System. DeviceConfigurationClient copies the inherited values in before it builds its
 * request manager.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integration.Util.DataStructures;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Xml.Serialization;
using Axis2NPlugin;
using App.Integriti.Axis2N;
using IXLAVO.Util.Translation;

namespace Axis2NPlugin
{
    public class Axis2NIntercomDetails : ConnectionConfigurationBase, IDynamicPropertyVisibility, IHttpConnectionOptions
    {
        #region Connection
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Inherit HTTPS Options")]
        [IRDescription("Set to true to inherit the HTTPS options from the parent Intercom System's settings.")]
        public bool InheritHttpsOptions { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Use HTTPS")]
        [IRDescription("Set to true to use HTTPS rather than HTTP for connections to this device.")]
        public bool UseHttps { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Certificate Validation Mode")]
        [IRDescription("Select the validation mode to use when connecting to a 2N Intercom with an invalid certificate.")]
        public HttpRequestManager.CertificateValidationMode CertificateValidationMode { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Certificate Thumbprint")]
        [IRDescription("Enter the thumbprint of the certificate used by the 2N HTTPS connection when its validation mode is 'Specified Thumbprint'.")]
        public string CertificateThumbprint { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Authentication Type")]
        [IRDescription("Select the authentication type specified in the configuration of the 2N Intercom HTTP API settings.")]
        public HttpRequestManager.AuthenticationType RequestAuthenticationType { get; set; }


        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Associated Workstation Host Name")]
        [IRDescription("Specify the host name of the Integriti Client workstation to associate with this Intercom Point. Calls made from that Integriti Client will automatically be made from this Intercom Point.")]
        public string Hostname { get; set; }
        #endregion

        #region Video
        [IRCategory("Video")]
        [Display(GroupName = "Video/")]
        [IRDisplayName("RTSP Stream Codec")]
        [IRDescription("Select the desired RTSP Stream Codec.")]
        public StreamCodecSelection RtspStreamCodec { get; set; }

        [IRCategory("Video")]
        [Display(GroupName = "Video/")]
        [IRDisplayName("ONVIF Login Name")]
        [IRDescription("Specify the username of the ONVIF account used to access the RTSP Stream if 'Anonymous Access' is disabled in the 2N Intercom configuration.")]
        public string OnvifUsername { get; set; }

        /// <summary>
        /// Backing store for OnvifPassword; hidden from browsing so the grid shows only the wrapper
        /// property.
        /// </summary>
        [Browsable(false)]
        public string EncryptedOnvifPassword { get; set; }

        [IRCategory("Video")]
        [Display(GroupName = "Video/")]
        [IRDisplayName("ONVIF Password")]
        [IRDescription("Specify the password of the ONVIF account used to access the RTSP Stream if 'Anonymous Access' is disabled in the 2N Intercom configuration.")]
        [PasswordPropertyText(true)]
        public string OnvifPassword
        {
            get
            {
                // Decrypts the stored value on each read rather than caching plain text.
                return DecryptOnvifPassword(EncryptedOnvifPassword);
            }
            set
            {
                // A value over 25 characters whose decryption differs from itself is taken as
                // already encrypted and stored unchanged, so ciphertext assigned here is not
                // encrypted a second time. A 10-character password fails the length test and goes
                // on to be encrypted.
                if (value != null && value.Length > 25 && !DecryptOnvifPassword(value).Equals(value))
                {
                    EncryptedOnvifPassword = value;
                    return;
                }
                EncryptedOnvifPassword = EncryptOnvifPassword(value);
            }
        }

        private string EncryptOnvifPassword(string password)
        {
            return EncryptIntegrationPassword(password);
            
        }

        private string DecryptOnvifPassword(string encryptedPassword)
        {
            return DecryptIntegrationPassword(encryptedPassword);
        }
        #endregion

        #region IXLAVO.Integration.Util.IHttpConnectionOptions
        public int Port
        {
            get
            {
                // Derived from UseHttps alone: true gives 443 and false gives 80; the property has
                // no setter, so no other port can be set here.
                return UseHttps ? 443 : 80;
            }
        }

        public string Prefix
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// A fixed 30-second timeout is returned on each read; nothing in this class changes it.
        /// </summary>
        public TimeSpan RequestTimeout { get { return TimeSpan.FromSeconds(30); } }
        #endregion

        /// <summary>
        /// The intercom's id, shown with its address.
        /// </summary>
        [Browsable(false)]
        public Guid Guid { get; set; }

        public Axis2NIntercomDetails()
        {
            
        }

        /// <summary>
        /// True when the intercom has an address of its own; the HTTP manager gives one without
        /// an address the Intercom System's address and login.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(Address);
        }

        public override string ToString()
        {
            // Fills the localized header format with Address as argument 0 and Guid as argument 1.
            return string.Format(Axis2NPluginRes.Axis2NIntercomDetailsToStringHeader, Address, Guid);
        }

        public bool IsPropertyVisible(string propertyName)
        {
            // These three are shown only while the intercom keeps its own settings;
            // InheritHttpsOptions true hides all of them.
            if (propertyName == nameof(UseHttps) ||
                propertyName == nameof(CertificateValidationMode) ||
                propertyName == nameof(RequestAuthenticationType))
            {
                return !InheritHttpsOptions;
            }

            // The thumbprint needs both conditions: not inheriting, and the mode
            // SpecifiedThumbprint. For example, InheritHttpsOptions false with any other mode
            // hides it, and InheritHttpsOptions true hides it whatever the mode.
            if (propertyName == nameof(CertificateThumbprint))
            {
                if (!InheritHttpsOptions)
                {
                    return CertificateValidationMode == HttpRequestManager.CertificateValidationMode.SpecifiedThumbprint;
                }
                return false;
            }

            // Every other property, including Hostname and the Video settings, stays visible.
            return true;
        }
    }
}
