/*
 * Sequential-layout storage controller record: model, serial, driver and firmware strings, each a
 * pointer directly followed by its cb length. These are followed by RAID array, port and disk
 * counts, int policy settings and a supportsPrep flag.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_StorageController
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
        public int numRaidArrays; 
        public int numRaidPorts; 
        public int numDisks; 
        public int jbodExportPolicy; 
        public int diskSpinupPolicy; 
        public int spinupStaggerTime; 
        public int autoCarvingPolicy; 
        public int autoCarvingSize; 
        public int autoRebuildPolicy; 
        public int supportsPrep;
    }
}
