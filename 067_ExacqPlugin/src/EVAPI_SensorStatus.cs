/*
 * A sensor id plus an access-control error code, with no leading cb field.
 */
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SensorStatus
    {
        public uint sensorId; 
        public EVAPI_AccessControlOperatorError error;
    }
}
