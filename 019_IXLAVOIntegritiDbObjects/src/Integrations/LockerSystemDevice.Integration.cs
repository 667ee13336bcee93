/*
 * Defines the locker system type, an IntegratedSystem that reports LockerSystem as its type and
 * Locker as its default child.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    [Union]
    [EntityDisplayName("Locker/Keylocker System", "Locker/Keylocker Systems")]
    [TypeId(IntegratedDeviceType.LockerSystem)]
    public class LockerSystemDevice : IntegratedSystem
    {
        public LockerSystemDevice()
        {
        }

        protected override IntegratedDeviceType Type
        {
            // Returns the same value as the class's TypeId attribute.
            get { return IntegratedDeviceType.LockerSystem; }
        }

        public override IntegratedDeviceType DefaultChildType
        {
            // Mirrors LockerDevice.DefaultParentType, which returns LockerSystem.
            get { return IntegratedDeviceType.Locker; }
        }
    }
}
