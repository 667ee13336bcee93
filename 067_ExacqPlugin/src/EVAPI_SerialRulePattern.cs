/*
 * Sequential-layout rule pattern: an id, the field position, field text, a comparison operator and
 * value text, each text a pointer with its length.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialRulePattern
    {
        public nuint cb;
        public int id;
        public EVAPI_SerialRulePosition fieldPosition;
        public IntPtr field;
        public nuint cbField;
        public EVAPI_SerialRuleOperator op;
        public IntPtr value;
        public nuint cbValue;
    }
}
