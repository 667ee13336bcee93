/*
 * Sequential-layout disk record: the four string pairs of EVAPI_StorageController, then SMART
 * flags, controller and unit names, speeds, hot-spare, attachment, RAID port and supportsPrep.
 * linkSpeed is the only double, eight bytes wide, so moving it changes the offsets of later
 * fields.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_StorageDisk
    {
        public nuint cb;
        public IntPtr model; 
        public nuint cbModel;
        public IntPtr serial; 
        public nuint cbSerial;
        public IntPtr driver; 
        public nuint cbDriver;
        public IntPtr firmware; 
        public nuint cbFirmware;
        public int smartAvailable; 
        public int smartEnabled; 
        public IntPtr controllerName; 
        public nuint cbControllerName;
        public IntPtr unitName; 
        public nuint cbUnitName;
        public int diskSpeed; 
        public double linkSpeed; 
        public int hotspare; 
        public int attached; 
        public int raidPort; 
        public int supportsPrep;
    }
}
