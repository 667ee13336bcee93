/*
 * Sequential-layout tracking target: a rectangle as four uints, background and border opacity and
 * color, the target device, and a preset kind plus preset number.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_TrackingTarget
    {
        public nuint cb;
        public uint rectX; 
        public uint rectY; 
        public uint rectWidth; 
        public uint rectHeight; 
        public uint backgroundOpacity; 
        public uint backgroundColor; 
        public uint borderOpacity; 
        public uint borderColor; 
        public uint targetDevice; 
        public EVAPI_PresetType presetType; 
        public int preset;
    }
}
