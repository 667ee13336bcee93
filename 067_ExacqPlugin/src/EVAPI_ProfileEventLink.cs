/*
 * Mirrors a native event-link record field for field. LayoutKind.Sequential places fields in
 * declaration order, so this field list is itself the contract with native code.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_ProfileEventLink
    {
        public nuint cb;
        public int timeout;
        public int priority;
        public int confirm;
        /// <summary>
        /// Here the count comes before its pointer (cMessage, then message), the reverse of the
        /// name-then-cbName order used in sibling structs; swapping them would misalign every later
        /// field.
        /// </summary>
        public nuint cMessage; 
        public IntPtr message; 
        /// <summary>
        /// GuidChar1 through GuidChar37 form an inline 37-character buffer. Under the default Ansi
        /// CharSet each char marshals as one byte, so the block occupies 37 bytes natively.
        /// </summary>
        public char GuidChar1; 
        public char GuidChar2; 
        public char GuidChar3; 
        public char GuidChar4; 
        public char GuidChar5; 
        public char GuidChar6; 
        public char GuidChar7; 
        public char GuidChar8; 
        public char GuidChar9; 
        public char GuidChar10; 
        public char GuidChar11; 
        public char GuidChar12; 
        public char GuidChar13; 
        public char GuidChar14;
        public char GuidChar15;
        public char GuidChar16;
        public char GuidChar17;
        public char GuidChar18;
        public char GuidChar19;
        public char GuidChar20;
        public char GuidChar21;
        public char GuidChar22;
        public char GuidChar23;
        public char GuidChar24;
        public char GuidChar25;
        public char GuidChar26;
        public char GuidChar27;
        public char GuidChar28;
        public char GuidChar29;
        public char GuidChar30;
        public char GuidChar31;
        public char GuidChar32;
        public char GuidChar33;
        public char GuidChar34;
        public char GuidChar35;
        public char GuidChar36;
        public char GuidChar37;
        public EVAPI_EventSource src;
        public uint idSrc;
        public uint extraSrc;
        public EVAPI_EventMonitoringTarget tgt;
        public uint idTgt;
        public uint extraTgt;
        public nuint cTgtName;
        public IntPtr tgtName;
        public int triggeredByEventLink;
    }
}
