/*
 * Alarm report category as one byte, with GENERAL explicitly 0 and the rest numbered in
 * declaration order.
 */
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Report Type options
    /// </summary>
    public enum REPORT_TYPE_T : byte
    {
        REPORT_TYPE_GENERAL = 0,

        REPORT_TYPE_BURGLARY,
        REPORT_TYPE_FIRE,

        REPORT_TYPE_HOLDUP,
        REPORT_TYPE_MEDICAL,

        REPORT_TYPE_PANIC,
        REPORT_TYPE_EMERGENCY,
        REPORT_TYPE_GAS,
        REPORT_TYPE_HEAT,
        REPORT_TYPE_SPRINKLER,
        REPORT_TYPE_TAMPER,
        REPORT_TYPE_WATER,
        REPORT_TYPE_FREEZER,
        REPORT_TYPE_INTRUSION_CONFIRMED,
        REPORT_TYPE_HOLDUP_CONFIRMED,
        /// <summary>
        /// Equals 15, the number of report types, since GENERAL through HOLDUP_CONFIRMED occupy 0
        /// to 14.
        /// </summary>
        NUM_REPORT_TYPE,
    }
}
