using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Integration.Common.DTO
{
    public partial class IntegratedDeviceWithAssociation
    {
        /// <summary>
        /// Pairs a device with the identifier of the entity it is associated with.
        /// </summary>
        public IntegratedDevice IntegratedDevice { get; set; }
        public TypedIdentifier TypedIdentifier { get; set; }
        /// <summary>True when the device is disabled; null counts as enabled.</summary>
        public bool? FlagDisabled { get; set; }
    }
}
