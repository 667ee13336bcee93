using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// The bit view and the raw byte share offset 0. The struct stays one byte wide.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]  // Must be byte alligned!!
    [HardwareClass()]
    public struct GROUP8_T
    {
	    [FieldOffset(0)]
        public GROUP8_DATA_T m_bits;       // Field for accessing  components of type
	    [FieldOffset(0)]
        private byte m_byte;
    }
}
