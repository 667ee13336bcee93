using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using IXLAVO.Integration.Util;
using IXLAVO.Util.Translation;

namespace HanwhaTechwinPlugin
{
    /// <summary>
    /// The recorder's settings, edited in the default editor: where its CGI answers (address, HTTP
    /// port, login), the port its live streams come from, and the PTZ speeds used when a request
    /// gives none. The request manager reaches the recorder with them.
    /// </summary>
    public class HanwhaTechwinRecorderData : ServerConnectionDetailsBase, IHttpConnectionOptions
    {
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Port")]
        [IRDescription("The HTTP port of the recorder's CGI.")]
        public int Port { get; set; } = 80;

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Use HTTPS")]
        [IRDescription("If selected, the recorder's CGI is reached over HTTPS on the port above.")]
        public bool UseHttps { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("ONVIF Port")]
        [IRDescription("The port the recorder's live streams are served on.")]
        public int OnvifPort { get; set; } = 554;

        [IRCategory("PTZ")]
        [Display(GroupName = "PTZ/")]
        [IRDisplayName("Pan Speed")]
        [IRDescription("The pan speed (1 to 6) used when a PTZ request gives none.")]
        public int PTZSpeed { get; set; } = 3;

        [IRCategory("PTZ")]
        [Display(GroupName = "PTZ/")]
        [IRDisplayName("Tilt Speed")]
        [IRDescription("The tilt speed (1 to 6) used when a PTZ request gives none.")]
        public int PTVSpeed { get; set; } = 3;

        [IRCategory("PTZ")]
        [Display(GroupName = "PTZ/")]
        [IRDisplayName("Zoom Speed")]
        [IRDescription("The zoom speed (1 to 4) used when a PTZ request gives none.")]
        public int ZoomSpeed { get; set; } = 2;

        /// <summary>The recorder device whose request manager this is; set when its connection begins.</summary>
        [XmlIgnore]
        [Browsable(false)]
        public Guid RecorderId { get; set; }

        string IHttpConnectionOptions.Prefix => "";

        HttpRequestManager.CertificateValidationMode IHttpConnectionOptions.CertificateValidationMode => HttpRequestManager.CertificateValidationMode.Default;

        string IHttpConnectionOptions.CertificateThumbprint => null;

        TimeSpan IHttpConnectionOptions.RequestTimeout => TimeSpan.FromSeconds(30);
    }
}
