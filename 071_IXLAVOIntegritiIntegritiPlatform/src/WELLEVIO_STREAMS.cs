using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Count stream: the counts of count inputs, sent as a status stream. An item is SIZE.STREAM_MIN_ITEM (8)
    // bytes (the entity and its count), so MAX_STREAM_STATUS (123) items fit in MAX_STREAM_STATUS (988) bytes.

    /// <summary>
    /// One count: the counting entity and its value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_COUNT_ENTRY_T
    {
        public ENTITY_T m_entity;
        public uint m_count;
    }

    /// <summary>
    /// Count stream: time stamp, number of counts, the counts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STREAM_COUNT_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public TSTAMP_T m_tstamp;
        public ushort m_number;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)wellevio__ITEMSs.MAX_STREAM_STATUS)]
        public WELLEVIO_COUNT_ENTRY_T[] m_item;
    }

    /// <summary>
    /// One entity of a delete command.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_DELETE_FDATA_WRITE_T
    {
        public ENTITY_T m_entity;
    }
}
