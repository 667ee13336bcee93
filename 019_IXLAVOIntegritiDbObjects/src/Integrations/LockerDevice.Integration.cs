/*
 * Defines the locker endpoint type, which reports Locker as its type and LockerSystem as its
 * default parent.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    [Union]
    [EntityDisplayName("Locker/KeyLocker", "Lockers/KeyLockers")]
    [TypeId(IntegratedDeviceType.Locker)]
    public class LockerDevice : IntegratedDeviceEndpoint
    {
        public LockerDevice()
        {
        }

        protected override IntegratedDeviceType Type
        {
            get { return IntegratedDeviceType.Locker; }
        }

        public override IntegratedDeviceType DefaultParentType
        {
            // Pairs with LockerSystemDevice.DefaultChildType, which returns Locker, so the two
            // defaults point at each other.
            get { return IntegratedDeviceType.LockerSystem; }
        }
    }
}
