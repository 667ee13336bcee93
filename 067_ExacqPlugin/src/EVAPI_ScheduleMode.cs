/*
 * Int-backed schedule modes, with Off as 0, the default value.
 */
namespace ExacqPlugin
{
    public enum EVAPI_ScheduleMode : int
    {
        Off = 0,
        Motion = 1,
        Free = 2,
        Alarm = 3
    }
}
