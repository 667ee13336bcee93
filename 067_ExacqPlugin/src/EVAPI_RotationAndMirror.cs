/*
 * Sequential-layout rotation and mirror options, each a pointer to its allowed steps with a cb
 * count, followed by the current value.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_RotationAndMirror
    {
        public nuint cb;
        public nuint cbRotationSteps; 
        public IntPtr rotationSteps; 
        public int rotationValue;
        public nuint cbMirrorSteps; 
        public IntPtr mirrorSteps; 
        public int mirrorValue;
    }
}
