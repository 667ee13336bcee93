/*
 * Defines a generic third-party integrated system, registered under the GenericDevice type id. Its
 * own type and its default child type are both GenericDevice, so its children default to the same
 * generic type.
 */
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Union, EntityDisplayName("Third Party System", "Third Party Systems"), TypeId(IntegratedDeviceType.GenericDevice)]
    public class GenericIntegratedDevice : IntegratedSystem
    {
        public GenericIntegratedDevice() : base() { }

        protected override IntegratedDeviceType Type => IntegratedDeviceType.GenericDevice;

        public override IntegratedDeviceType DefaultChildType => IntegratedDeviceType.GenericDevice;
    }
}
