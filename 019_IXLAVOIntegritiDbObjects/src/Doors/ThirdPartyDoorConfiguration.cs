/*
 * Abstract base shared by the third-party door kinds, adding nothing to DoorConfiguration.
 */
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects.Doors
{
    [Union]
    public abstract class ThirdPartyDoorConfiguration : DoorConfiguration
    {
        protected ThirdPartyDoorConfiguration() : base()
        {
        }
    }
}
