/*
 * Holds the Intercom System settings: the list of child intercom points and the default HTTPS,
 * authentication and codec values. When a child has InheritHttpsOptions true, its
 * DeviceConfigurationClient copies UseHttps, the validation mode and the thumbprint from here as
 * it is built. IsPropertyVisible hides some grid entries and shows the thumbprint only when the
 * validation mode uses it.
 */
using IXLAVO.Integration.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.Abstracts;
using IXLAVO.Util;
using System.IO;
using Axis2NPlugin;
using App.Integriti.Axis2N;
using IXLAVO.Util.Translation;

namespace Axis2NPlugin
{
    public class IntercomConnectionDetails : ServerConnectionDetailsBase, IDynamicPropertyVisibility
    {
        
        /// <summary>
        /// Starts as an empty list so Count works on a new object; ToString still guards against
        /// the list being set to null.
        /// </summary>
        [IRCategory("Device List")]
        [IRDisplayName("All Devices")]
        [IRDescription("A list of all intercoms within the network.")]
        public List<Axis2NIntercomDetails> AllIntercoms { get; set; } = new List<Axis2NIntercomDetails>();

        #region Connection
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDescription("Set to true to use HTTPS rather than HTTP for connections to child Intercoms of this Intercom System that have 'Inherit HTTP Options' set to true.")]
        [IRDisplayName("Use HTTPS (Default)")]
        public bool UseHttps { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Default Certificate Validation Mode")]
        [IRDescription("Select the validation mode to use when connecting to child Intercoms of this Intercom System that have 'Inherit HTTP Options' set to true.")]
        public HttpRequestManager.CertificateValidationMode CertificateValidationMode { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Default Certificate Thumbprint")]
        [IRDescription("Enter the thumbprint of the certificate used by the 2N HTTPS connection when its validation mode is 'Specified Thumbprint' when connecting to child Intercoms of this Intercom System that have 'Inherit HTTP Options' set to true.")]
        public string CertificateThumbprint { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Default Authentication Type")]
        [IRDescription("Select the authentication type specified in the configuration of the 2N Intercom HTTP API settings. This will be used when connecting to child Intercoms of this Intercom System that have 'Inherit HTTP Options' set to true")]
        public HttpRequestManager.AuthenticationType RequestAuthenticationType { get; set; }
      
        #endregion

        #region Video
        [IRCategory("Video")]
        [Display(GroupName = "Video/")]
        [IRDisplayName("Default RTSP Stream Codec")]
        [IRDescription("Select the desired RTSP Stream Codec.")]
        public StreamCodecSelection RtspStreamCodec { get; set; }

        #endregion

 

        public override string ToString()
        {
            // Formats the localized header with the number of intercoms; a null list counts as 0.
            return string.Format(Axis2NPluginRes.IntercomConnectionDetailsToStringHeader, AllIntercoms == null ? 0 : AllIntercoms.Count);
        }

        public bool IsPropertyVisible(string propertyName)
        {
            // Names are compared as strings: nameof(Axis2NIntercomData.Details) yields "Details".
            // "ResponseTimeoutSeconds" and "Port" are written out because no member of those names
            // is declared in this class.
            if (propertyName == nameof(Axis2NIntercomData.Details) ||
                propertyName == "ResponseTimeoutSeconds" ||
                propertyName == "Port")
            {
                return false;
            }

            // Shown only for SpecifiedThumbprint; with any other validation mode the default
            // thumbprint is hidden. Unlike the per-intercom version, there is no inheritance flag
            // to check here.
            if (propertyName == nameof(CertificateThumbprint))
            {
                return CertificateValidationMode == HttpRequestManager.CertificateValidationMode.SpecifiedThumbprint;
            }
            // Everything else, including AllIntercoms and the other defaults, stays visible.
            return true;
            
        }
    }
}
