/*
 * One-byte reader LED selection: 0 means none, followed by valid/invalid pairs for sixteen slots.
 */
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reader LED
    /// </summary>
    public enum RDR_LED_T : byte
    {
        RDR_LED_NONE,
        /// <summary>
        /// Implicit numbering makes RDR_LED_VALID_n equal 2n-1 and RDR_LED_INVALID_n equal 2n; for
        /// example, VALID_3 is 5 and INVALID_3 is 6.
        /// </summary>
        RDR_LED_VALID_1,
        RDR_LED_INVALID_1,
        RDR_LED_VALID_2,
        RDR_LED_INVALID_2,
        RDR_LED_VALID_3,
        RDR_LED_INVALID_3,
        RDR_LED_VALID_4,
        RDR_LED_INVALID_4,
        RDR_LED_VALID_5,
        RDR_LED_INVALID_5,
        RDR_LED_VALID_6,
        RDR_LED_INVALID_6,
        RDR_LED_VALID_7,
        RDR_LED_INVALID_7,
        RDR_LED_VALID_8,
        RDR_LED_INVALID_8,
        RDR_LED_VALID_9,
        RDR_LED_INVALID_9,
        RDR_LED_VALID_10,
        RDR_LED_INVALID_10,
        RDR_LED_VALID_11,
        RDR_LED_INVALID_11,
        RDR_LED_VALID_12,
        RDR_LED_INVALID_12,
        RDR_LED_VALID_13,
        RDR_LED_INVALID_13,
        RDR_LED_VALID_14,
        RDR_LED_INVALID_14,
        RDR_LED_VALID_15,
        RDR_LED_INVALID_15,
        RDR_LED_VALID_16,
        RDR_LED_INVALID_16,
        /// <summary>
        /// Equals 33, one past INVALID_16, so it works as a count or an exclusive upper bound.
        /// </summary>
        RDR_LED_VAL_INV_MAX
    }
}
