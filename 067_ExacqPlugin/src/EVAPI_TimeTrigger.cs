/*
 * Sequential-layout time trigger: an id, a name pointer with its length, a day mask, and 64-bit
 * start and end values.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_TimeTrigger
    {
        public nuint cb;
        public uint id; //4 
        public IntPtr name;  //ptr 
        public nuint cbName;//8 
        /// <summary>
        /// days is a char, which is one byte under the default Ansi marshaling. Weekdays OR
        /// together, so Monday plus Friday is 2 | 32 = 34.
        /// </summary>
        public char days;
        /* 'days' bitstring values:
		 * EVAPI_TIMETRIGGER_SUNDAY    (1)
		 * EVAPI_TIMETRIGGER_MONDAY    (2)
		 * EVAPI_TIMETRIGGER_TUESDAY   (4)
		 * EVAPI_TIMETRIGGER_WEDNESDAY (8)
		 * EVAPI_TIMETRIGGER_THURSDAY  (16)
		 * EVAPI_TIMETRIGGER_FRIDAY    (32)
		 * EVAPI_TIMETRIGGER_SATURDAY  (64)
         */
        public long tmStart;//8 
        public long tmEnd;//8 
    }
}
