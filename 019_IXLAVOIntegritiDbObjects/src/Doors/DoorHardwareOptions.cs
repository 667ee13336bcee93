/*
 * Holds one door's hardware settings as a stored row: a generated Guid key, the hardware type,
 * lock and DIP switch numbers, and flags that turn on reed and tongue input logic. ToString builds
 * a display label from the type's enum description and adds the numbers only for the types that
 * use them.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Doors
{
    [Serializable]
    [EntityDisplayName("Door Hardware", "Door Hardware")]
    [TableAttribute]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public partial class DoorHardwareOptions : ORM.DBObject
    {
        public DoorHardwareOptions()
        {
            // Each new instance gets its own key before it is first saved.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        [IRDisplayName("Hardware Type")]
        public DoorHardwareType DoorHardwareType { get; set; }

        [Column]
        [IRDescription("Unused for Onboard Wiegand")]
        [IRDisplayName("Lock Number")]
        public int LockNumber { get; set; }

        [Column]  
        [IRDisplayName("Unibus Dip Switch Number")]
        public int DipNumber { get; set; }

        [Column]
        [IRDescription("Set this option to enable door forced logic for this door.")]        
        [IRDisplayName("Enable Reed input")]
        public bool EnableReed { get; set; }

        [Column]
        [IRDisplayName("Enable Tongue input")]
        [IRDescription("Set this option to enable tongue sense logic for this door.")]        
        public bool EnableTongue { get; set; }
                


        public override string ToString()
        {
            // Example: a UnibusDoorModule with DipNumber 3 and LockNumber 2 shows its description
            // followed by ": DIP 3 #2".
            switch (DoorHardwareType)
            {
                // These types show only the description, with no lock or DIP number.
                case DoorHardwareType.None:
                case DoorHardwareType.OnboardWiegand:
                    return EnumDescriptionTypeConverter.GetEnumDescription(DoorHardwareType);
                case DoorHardwareType.UnibusDoorModule:
                    return $"{EnumDescriptionTypeConverter.GetEnumDescription(DoorHardwareType)}: DIP {DipNumber} #{LockNumber}";
                // Any other hardware type shows its description with the lock number, and no DIP
                // number.
                default:
                    return $"{EnumDescriptionTypeConverter.GetEnumDescription(DoorHardwareType)} #{LockNumber}";
            }
        }
    }
}
