/*
 * Sequential-layout reading of one SMART attribute: its id, current and worst values, and min and
 * max thresholds.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SmartAttribute
    {
        public nuint cb;
        public int id;
        public int currentValue; 
        public int worstValue; 
        public int minThreshold; 
        public int maxThreshold;
    }
}
