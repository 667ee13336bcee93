/*
 * Sequential-layout rectangle given by origin x, y and its width and height, led by a cb field.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_Rectangle
    {
        public nuint cb;
        public int x; 
        public int y; 
        public int width; 
        public int height;
    }
}
