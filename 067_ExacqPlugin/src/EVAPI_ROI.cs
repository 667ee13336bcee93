/*
 * Sequential-layout region of interest: an overlap value, then left, top, width and height.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_ROI
    {
        public nuint cb;
        public int overlap; 
        public int left; 
        public int top; 
        public int width; 
        public int height;
    }
}
