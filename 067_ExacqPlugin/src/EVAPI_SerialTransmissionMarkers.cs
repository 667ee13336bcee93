/*
 * Sequential-layout start and end transmission markers, each a text pointer with its length, plus
 * the marker format.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialTransmissionMarkers
    {
        public nuint cb;
        public IntPtr sotMarker;
        public nuint cbSotMarker;
        public IntPtr eotMarker;
        public nuint cbEotMarker;
        public EVAPI_SerialTransmissionMarkerType markerType;
    }
}
