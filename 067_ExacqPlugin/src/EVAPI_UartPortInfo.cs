/*
 * Sequential-layout UART port setup: name, port use, port string, profile or protocol id, baud,
 * data and stop bits, parity, flow control, maximum line length, line-ending string and timeout.
 * Its enum fields marshal as int, their declared base type.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_UartPortInfo
    {
        public nuint cb;
        public IntPtr name; 
        public nuint cbName;
        public EVAPI_SerialPortUse use; 
        public IntPtr port; 
        public nuint cbPort;
        public uint profileOrProtocolId;
        public int baudRate; 
        public int dataBits; 
        public int stopBits; 
        public EVAPI_SerialPortParity parity; 
        public EVAPI_UartFlowControl flowControl; 
        public int maxLineLength; 
        public IntPtr lineEnding; 
        public nuint cbLineEnding; 
        public int timeout;
    }
}
