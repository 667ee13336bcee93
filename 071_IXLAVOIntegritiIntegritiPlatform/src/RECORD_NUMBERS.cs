using System;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Record numbers: one byte each in the controller records; callers cast numbers to them.

    public enum AUX_RECORD_T : byte { }

    public enum DOOR_RECORD_T : byte { }

    public enum FPLATE_RECORD_T : byte { }

    public enum HOLIDAY_RECORD_T : byte { }

    public enum LOCATION_RECORD_T : byte { }

    public enum LIFT_RECORD_T : byte { }

    public enum SCHEDULE_RECORD_T : byte { }

    public enum TELEPHONE_RECORD_T : byte { }

    public enum TPERIOD_RECORD_T : byte { }

    public enum AREA_RECORD_T : byte { }

    public enum CALIBRATION_T : byte { }

    public enum RTOS_PROCESS_TYPES_T : byte { }

    public enum DOORS_T : byte { }

    public enum CARDFORMAT_ITEM_NO_T : byte { }

    public enum INPUT_RECORD_T : byte { }

    public enum LBANK_RECORD_T : byte { }

    public enum LIST_RECORD_T : byte { }

    public enum LOCKER_RECORD_T : byte { }

    public enum MOD_RECORD_T : byte { }

    public enum PGRP_RECORD_T : byte { }

    public enum QDTYPE_RECORD_T : byte { }

    public enum QGRP_RECORD_T : byte { }

    public enum QLTYPE_RECORD_T : byte { }

    /// <summary>
    /// Reader head on a module (callers compute it from the door number and direction).
    /// </summary>
    public enum RDRHEAD_RECORD_T : byte { }

    /// <summary>
    /// Day bits of a time slot; callers cast bit patterns to it.
    /// </summary>
    [Flags]
    public enum DAY_FLAGS_T : byte { Monday = 0x02 }
}

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public static class ModRecordNumbers
    {
        /// <summary>The module number a module record number stands for.</summary>
        public static byte ModeNum(this MOD_RECORD_T record) => (byte)record;
    }
}
