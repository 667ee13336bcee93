/*
 * Int-backed sensor kinds, with Unknown at 0 as the default.
 */
namespace ExacqPlugin
{
    public enum EVAPI_SensorType : int
    {
        Unknown = 0,
        Voltage = 1,
        Temperature = 2,
        Fanspeed = 3
    }
}
