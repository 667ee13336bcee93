/*
 * Defines a sensor endpoint type for the ORM union mapping that reports its own device type and
 * names a generic device as its default parent.
 */
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    [Union]
    [TypeId(IntegratedDeviceType.IntegratedSensorDevice)]
    [EntityDisplayName("Integrated Sensor", "Integrated Sensors")]
    public class IntegratedSensorDevice : IntegratedDeviceEndpoint
    {
        public IntegratedSensorDevice()
        {
        }

        public override IntegratedDeviceType DefaultParentType
        {
            // A constant, so every sensor reports GenericDevice as its default parent.
            get { return IntegratedDeviceType.GenericDevice; }
        }

        protected override IntegratedDeviceType Type
        {
            // Returns the same value as the TypeId attribute on the class, so keep the two in
            // step.
            get { return IntegratedDeviceType.IntegratedSensorDevice; }
        }
    }
}
