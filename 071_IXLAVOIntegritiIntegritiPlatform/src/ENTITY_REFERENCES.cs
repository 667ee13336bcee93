using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reference to a module: entity type, module type and module number (4 bytes, as ENTITY_T).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MODULE_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        [SpareBit]
        private byte _1;
    }

    /// <summary>
    /// Reference to an input: entity type, the module it is on, and the input number on that module.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct INPUT_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        public INPUT_RECORD_T m_input_num;
    }

    /// <summary>
    /// One time slot: start and stop times.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TIMES_T
    {
        public ushort m_start;
        public ushort m_stop;
    }
}
