using System;
using System.Collections.Generic;

namespace Singletons
{
    // What the credential sync and the integration bridge read on a device sync.
    public sealed partial class ThirdPartyDeviceSync
    {
        /// <summary>The device's sync settings (the name the credential sync reads them by).</summary>
        internal DeviceSettings Options => Device;

        /// <summary>
        /// Per entity (natural key): whether controller actions on it are skipped for this device;
        /// the bridge hands the flags of an action's entities to the plug-in.
        /// </summary>
        public Dictionary<long, bool> Actions { get; } = new Dictionary<long, bool>();

        internal sealed partial class DeviceSettings
        {
            /// <summary>
            /// The id the third-party system knows the device by, which a credential's number links
            /// it to the device with.
            /// </summary>
            public string LinkNumberTemplate => DeviceInfo?.Id?.ToString();

            /// <summary>The card template generated credentials use.</summary>
            public long CredentialId => GenerationCardTemplateID;

            /// <summary>What a generated credential is for: the device's name.</summary>
            public string Reference => DeviceInfo?.Name;

            /// <summary>Generated credentials have no end date from the device's settings.</summary>
            public DateTime? ValidUntil => null;
        }
    }
}
