/*
 * Enumerates the time zone modes as consecutive integers starting at zero.
 */
namespace InsightInterfaceW
{
    public enum TimeZoneModeW
    {
        TZModeNone = 0,
        /// <summary>
        /// Each member counts up by one from the previous one, so inserting or reordering members
        /// changes their numbers.
        /// </summary>
        TZAuxOnOff,
        TZAreaOnOff,
        TZAreaListOnOff,
        TZDoorUnlockLock,
        TZDoorListUnlockLock,
        TZLiftCarFloor,
        TZLiftCarFloorList,
        TZTrgTimeRpt,
        TZAuxOnOffSec,
        TZAuxOnOffMinutes,
        TZLiftCarListFloorList,
        TZLiftCarListFloor,
        TZAreaDeferOn
    };
}
