using System.ComponentModel;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    /// <summary>What the HID credential client (020) reads besides the settings' own members.</summary>
    public partial class HIDMobileCredentialSettings
    {
        /// <summary>The OAuth grant of the portal's token request (client id and secret).</summary>
        public const string HidAuthGrantType = "client_credentials";

        [IRCategory("State Monitoring")]
        [IRDisplayName("Debug Messages")]
        [IRDescription("Set to true to quote the time filters of the credential queries.")]
        public bool DebugMessages { get; set; }

        /// <summary>The SCIM schemas named in the user records sent to the portal (none when null).</summary>
        [Browsable(false)]
        public string[] Schemas { get; set; }
    }
}
