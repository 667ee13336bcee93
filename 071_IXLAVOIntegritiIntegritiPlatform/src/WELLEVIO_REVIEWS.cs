using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Review (event log) records and the commands that carry them. Sizes follow the wellevio minimum
    // sub-packet sizes: one review is MIN_REVIEW_SUB (48) less the sub-packet header (8) = 40 bytes; a
    // second-revision item is MIN_REVIEW2_SUB (224) less 8 = 216 bytes (the review and its text); the
    // run-length form adds RLE_DATA (8) bytes of review information. Only the fields callers read are named.

    /// <summary>
    /// Review record type (callers cast numbers to it).
    /// </summary>
    public enum REVIEW_TYPE_T : byte { }

    /// <summary>
    /// One review: sequence number, time stamp, record type and the type's data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REVIEW_T
    {
        public uint m_sequence;
        public TSTAMP_T m_tstamp;
        public REVIEW_TYPE_T m_rtype;
        public REV_CLASS_FLAGS_T m_rclassify;
        public RLEVEL_T m_rlevel;
        public IRR_PRIORITY_T m_rpriority_OBSOLETE_V_4_2_1;
        public REVIEW_DATA_T m_rdata;
    }

    /// <summary>
    /// Review level of a record (callers convert it to the database's review level).
    /// </summary>
    public enum RLEVEL_T : byte { }

    /// <summary>
    /// Priority of a record; no longer used from version 4.2.1.
    /// </summary>
    public enum IRR_PRIORITY_T : byte { }

    /// <summary>
    /// Classification flags of a review record, one bit per classification.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REV_CLASS_FLAGS_T
    {
        public uint m_bits;
    }

    /// <summary>
    /// The type's data of a review record: one view per review type over the same 23 bytes that
    /// follow the record's header (40 bytes in all).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 23)]
    [HardwareClass]
    public struct REVIEW_DATA_T
    {
        [FieldOffset(0)]
        public PUP_REV_T m_pup_rev;
        [FieldOffset(0)]
        public XMIT_INPUT_REV_T m_xmit_input_rev;
        [FieldOffset(0)]
        public XMIT_ONOFF_REV_T m_xmit_onoff_rev;
        [FieldOffset(0)]
        public XMIT_NEW_INPUT_REV_T m_xmit_new_input_rev;
        [FieldOffset(0)]
        public ZST_REV_T m_zst_rev;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_T
    {
        public REVIEW_T m_content;
    }

    /// <summary>
    /// A second-revision review item: the review and its message text (176 bytes, terminal encoding).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_REVIEW2_ITEM_T
    {
        public const int TextLength = 176;

        public WELLEVIO_REVIEW_T m_review;
        public fixed byte m_text[TextLength];

        public string GetMessage()
        {
            fixed (byte* p = m_text) return WellevioText.Get(p, TextLength);
        }
    }

    /// <summary>
    /// Reviews, first revision: up to MAX_REVIEW (25).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)wellevio__ENTRIESs.MAX_REVIEW)]
        public WELLEVIO_REVIEW_T[] m_review;
    }

    /// <summary>
    /// Reviews, second revision: up to MAX_REVIEW2 (4) items.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW2_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_REVIEW2_ITEM_T_wellevio__COMPLEXARRAY_4 m_items;
    }

    /// <summary>
    /// Run-length information of a compressed review command: the size of the items once expanded.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_RLE_INFO_T
    {
        public ushort m_uncompressed_size;
        public ushort m_compressed_size;
    }

    /// <summary>
    /// Reviews, second revision, run-length coded: the RLE information, then the (expanded) items.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_RLE_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_REVIEW_RLE_INFO_T m_review_info;
        public WELLEVIO_REVIEW2_ITEM_T_wellevio__COMPLEXARRAY_4 m_items;
    }

    /// <summary>
    /// The sequence and time of the newest contiguous review.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REV_CONTIGUOUS_T
    {
        public uint m_sequence;
        public TSTAMP_T m_timestamp;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_RV_STAT_DATA_T
    {
        public WELLEVIO_REV_CONTIGUOUS_T m_rev_contiguous;
    }

    /// <summary>
    /// Review status: what the controller's review store holds, and its newest contiguous review.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_STAT_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_RV_STAT_T m_type;
        public WELLEVIO_RV_STAT_DATA_T m_data;
    }
}
