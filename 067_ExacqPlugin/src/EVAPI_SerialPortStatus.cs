/*
 * Int-backed port states; the numbers skip 3, so Error is 4.
 */
namespace ExacqPlugin
{
    public enum EVAPI_SerialPortStatus : int
    {
        Open = 0,
        Closed = 1,
        Unused = 2,
        Error = 4
    }
}
