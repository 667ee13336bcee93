/*
 * Declares two numeric enumerations: entity states from None through Fault, and access levels from
 * None up to Admin.
 */
namespace Emulator
{
    public enum EntityState
    {
        None = 0,
        Opened = 1,
        Closed = 2,
        Locked = 3,
        Unlocked = 4,
        Forced = 5,
        Held = 6,
        Alarm = 7,
        Tamper = 8,
        Fault = 9,
    }

    public enum AccessLevel
    {
        None = 0,
        Read = 1,
        Write = 2,
        Admin = 3,
    }

}
