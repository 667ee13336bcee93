/*
 * Report-state category codes stored as one byte and numbered from 0 in declaration order. They
 * are followed by alias names that reuse existing values.
 */
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum REPORT_STATE_TYPES_T : byte
    {
        REPORT_STATUS_TYPE_AREA,
        REPORT_STATUS_TYPE_DOOR,
        /// <summary>
        /// It stays in place although obsolete, because removing it would renumber every later
        /// type.
        /// </summary>
        REPORT_STATUS_TYPE_FLOOR_OBSOLETE_V_3_2_2,
        REPORT_STATUS_TYPE_TPERIOD,
        REPORT_STATUS_TYPE_SCHEDULE,
        REPORT_STATUS_TYPE_INPUT,
        REPORT_STATUS_TYPE_AUX,
        REPORT_STATUS_TYPE_USER,
        REPORT_STATUS_TYPE_MODULE,
        REPORT_STATUS_TYPE_HOLIDAY,
        REPORT_STATUS_TYPE_CTASK,
        REPORT_STATUS_TYPE_MACRO,
        REPORT_STATUS_TYPE_SIM_BIG,
        REPORT_STATUS_TYPE_MODULE_BIG,
        REPORT_STATUS_TYPE_GVAR,
        REPORT_STATUS_TYPE_LIFT_BIG,
        REPORT_STATUS_TYPE_OSDP_BIG,
        REPORT_STATUS_TYPE_LOCKER,
        REPORT_STATUS_TYPE_UEK_BIG,
        /// <summary>
        /// Equals 19, the count of distinct types. Every alias after it carries an explicit lower
        /// value, so it remains the upper bound.
        /// </summary>
        REPORT_NUM_STATUS_TYPES,
        // 012's names of the big-status report types.
        SEC_BIG_SIM_STATUS = REPORT_STATUS_TYPE_SIM_BIG,
        /// <summary>
        /// This alias maps to the plain door type (1), not to a _BIG value.
        /// </summary>
        SEC_BIG_DOOR_STATUS = REPORT_STATUS_TYPE_DOOR,
        SEC_BIG_LIFT_STATUS = REPORT_STATUS_TYPE_LIFT_BIG,

        // the controller server's (015) report-state names for the big status arrays it reads
        REPORT_MODULE_HARDWARE = REPORT_STATUS_TYPE_MODULE_BIG,
        REPORT_LIFT_HARDWARE = REPORT_STATUS_TYPE_LIFT_BIG,
        REPORT_OSDP_READERS = REPORT_STATUS_TYPE_OSDP_BIG,
        REPORT_UEK_LIST = REPORT_STATUS_TYPE_UEK_BIG
    }
}
