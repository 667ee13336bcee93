using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public partial class ExternalReaderDeviceInfo
    {
        /// <summary>
        /// A reader under a third-party system (056's encoders and mobile-credential counter): the
        /// system it belongs to, its id in that system, name, type and the credentials it supports.
        /// </summary>
        public ExternalReaderDeviceInfo(Guid associatedSystemId, object deviceId, string name, DeviceType deviceType, ExternalCredentialType supportedCredentialTypes)
            : this()
        {
            AssociatedSystemId = associatedSystemId;
            Id = deviceId;
            Name = name;
            DeviceType = deviceType;
            SupportedExternalCredentialTypes = supportedCredentialTypes;
        }

        /// <summary>The ID of the system the reader belongs to.</summary>
        public Guid AssociatedSystemId { get; set; }
    }
}
