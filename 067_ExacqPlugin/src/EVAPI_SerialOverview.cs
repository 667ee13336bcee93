/*
 * Sequential-layout serial capability summary: the highest port use and IP serial type, a
 * line-ending support flag, and UART and IP port counts.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialOverview
    {
        public nuint cb;
        public EVAPI_SerialPortUse maxUse; 
        public EVAPI_IPSerialType maxIpType; 
        public int supportsAdvancedLineEnding;
        public nuint numUartPorts; 
        public nuint numIpSerialPorts;
    }
}
