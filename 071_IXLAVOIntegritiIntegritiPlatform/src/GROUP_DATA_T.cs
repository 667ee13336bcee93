using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Bit view of a GROUP8_T: eight group bits in one byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GROUP8_DATA_T
    {
        private byte m_byte;

        public bool Get(int bit)
        {
            return (m_byte & (1 << bit)) != 0;
        }

        public void Set(int bit, bool value)
        {
            m_byte = (byte)(value ? m_byte | (1 << bit) : m_byte & ~(1 << bit));
        }
    }

    /// <summary>
    /// Bit view of a GROUP16_T: sixteen group bits in two bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GROUP16_DATA_T
    {
        private ushort m_word;

        public bool Get(int bit)
        {
            return (m_word & (1 << bit)) != 0;
        }

        public void Set(int bit, bool value)
        {
            m_word = (ushort)(value ? m_word | (1 << bit) : m_word & ~(1 << bit));
        }
    }
}
