/*
 * Integrated device endpoint for an intercom point, tagged with the IntercomPoint type id, whose
 * default parent is an intercom system; this pairs with IntercomSystemDevice.
 */
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(IntegratedDeviceType.IntercomPoint)]
    [Union]
    [EntityDisplayName("Intercom Point", "Intercom Points")]
    public class IntercomPointDevice : IntegratedDeviceEndpoint
    {
        protected override IntegratedDeviceType Type => IntegratedDeviceType.IntercomPoint;

        public override IntegratedDeviceType DefaultParentType => IntegratedDeviceType.IntercomSystem;
    }
}
