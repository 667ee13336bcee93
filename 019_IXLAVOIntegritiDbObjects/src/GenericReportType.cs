/*
 * Report categories stored in a byte, with explicit values 0 to 14 in declaration order; each
 * IRDescription label is a readable form of the upper-case name.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum GenericReportType : byte
    {
        [IRDescription("General")] GENERAL = 0,
        [IRDescription("Burglary")] BURGLARY = 1,
        [IRDescription("Fire")] FIRE = 2,
        [IRDescription("Hold up")] HOLDUP = 3,
        [IRDescription("Medical")] MEDICAL = 4,
        [IRDescription("Panic")] PANIC = 5,
        [IRDescription("Emergency")] EMERGENCY = 6,
        [IRDescription("Gas")] GAS = 7,
        [IRDescription("Heat")] HEAT = 8,
        [IRDescription("Sprinkler")] SPRINKLER = 9,
        [IRDescription("Tamper")] TAMPER = 10,
        [IRDescription("Water")] WATER = 11,
        [IRDescription("Freezer")] FREEZER = 12,
        /// <summary>
        /// The two confirmed kinds come last at 13 and 14, apart from Burglary (1) and Hold up (3).
        /// </summary>
        [IRDescription("Intrusion Confirmed")] INTRUSION_CONFIRMED = 13,
        [IRDescription("Holdup Confirmed")] HOLDUP_CONFIRMED = 14,
    }
}
