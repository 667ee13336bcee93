using System;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Option bytes of reader, report and GSM records. No caller names a bit, so none is listed here.

    [Flags]
    public enum CMF_FLAGS_T : byte { }

    [Flags]
    public enum RDR_FLAGS_T : byte { }

    [Flags]
    public enum REPORT_BUFFERING_FLAGS_T : byte { }

    /// <summary>
    /// Bit view of GSM_CT_DESTINATION_T (one byte).
    /// </summary>
    [Flags]
    public enum GSM_CT_DESTINATION_BITS_T : byte { }

    /// <summary>
    /// Second byte of the two-byte GSM_CT_MODIFY_PATH_T.
    /// </summary>
    [Flags]
    public enum GSM_CT_MODIFY_FLAGS_T : byte { }

    /// <summary>
    /// A reader display preset. No caller names a value.
    /// </summary>
    public enum DISPLAY_PRESET_T : byte { }

    /// <summary>
    /// A time span in minutes held in 16 bits (shown as days, hours and minutes).
    /// </summary>
    public enum U16_DD_HH_MM_MIN : ushort { }
}
