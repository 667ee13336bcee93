/*
 * Sequential-layout pair of a priority kind and a uint value, with no cb field.
 */
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_UserGroupPriority
    {
        public EVAPI_PriorityType type;
        public uint value;
    }
}
