/*
 * Gives each access function a fixed int value, so stored or exchanged numbers keep their meaning
 * if members are reordered.
 */
namespace Singletons
{
    public enum AccessFunction : int
    {
        DoorLock = 0,
        DoorOpen = 1,
        DoorForced = 2,
        DoorDotl = 3,
        AreaArmed = 4,
        AuxState = 5,
        InputAlarm = 6,
        InputIsolate = 7,
        /// <summary>
        /// Values from 8 upward name control actions rather than states.
        /// </summary>
        ControlDoorUnlock = 8,
        ControlDoorGrantAccess = 9,
        ControlAreaArm = 10,
        ControlAuxTurnOn = 11,
        ControlInputIsolate = 12,
    }
}
