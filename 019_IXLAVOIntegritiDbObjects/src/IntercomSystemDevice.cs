/*
 * Integrated system for an intercom, tagged with the IntercomSystem type id, whose default child
 * is an intercom point; this pairs with IntercomPointDevice's default parent.
 */
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(IntegratedDeviceType.IntercomSystem)]
    [Union]
    [EntityDisplayName("Intercom System", "Intercom Systems")]
    public class IntercomSystemDevice : IntegratedSystem
    {
        protected override IntegratedDeviceType Type => IntegratedDeviceType.IntercomSystem;

        public override IntegratedDeviceType DefaultChildType => IntegratedDeviceType.IntercomPoint;
    }
}
