/*
 * Sequential-layout PoE device summary: a pointer-sized port count, a power limit, and the port
 * grid rows, columns and orientation.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_PoeDeviceInfo
    {
        public nuint cb;
        public nuint numPoePorts;
        public int maxPower; 
        public int rows; 
        public int cols; 
        public int verticalLayout; 
    }
}
