/*
 * Declares another third-party door kind that adds no columns of its own. It sets its type
 * discriminator, allows a dynamic unlock time and hides three inherited properties from display.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Doors
{
    [EntityDisplayName("Inception Door Configuration", "Inception Door Configurations")]
    [Union]
    [TypeId(DoorConfigType.InceptionDoor)]
    public class InceptionDoorConfiguration : ThirdPartyDoorConfiguration, IDynamicPropertyVisibility
    {
        public InceptionDoorConfiguration() : base() { }

        public override bool CanHaveDynamicUnlockTime => true;

        protected override DoorConfigType Type => DoorConfigType.InceptionDoor;

        /// <summary>
        /// Reports false for door type, handicapped unlock time and free access period, and true
        /// for every other name.
        /// </summary>
        public new bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(DoorType):
                case nameof(UnlockTimeHandicapped):
                case nameof(FreeAccessTimePeriod):
                    return false;
            }

            return true;
        }
    }
}
