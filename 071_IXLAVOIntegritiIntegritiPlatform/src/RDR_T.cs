using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RDR_T
    {
        /// <summary>
        /// With Pack = 1 the fields are contiguous, so any size change in a member type shifts
        /// every later field.
        /// </summary>
        public CMF_FLAGS_T m_cmf; // 1

        public RDR_DATA_T m_data;

        public RDR_RLOC_T m_rdr_location;
        public RDR_PINMODE_T m_rdr_pin_mode;
        public RDR_AMODE_T m_arm_mode;

        /// <summary>
        /// The spare byte keeps m_pin_device at its fixed offset after the three single-byte modes.
        /// </summary>
        [SpareBit]
        private byte _1;

        public ENTITY_T m_pin_device; // (5)

        public AREA_RECORD_T m_keypad_area;     /* auto-arming keypad mode must specify an area.  if no keypad mode, must be zero */

        // Didn't get round to porting this in older boards.
        public CARDFORMAT_ITEM_NO_T m_cformat_item;  /* optionally specify the card format to use */

        public RDR_PURPOSE_T m_rdr_purpose;

        public RDR_FLAGS_T m_flags;
    }
}
