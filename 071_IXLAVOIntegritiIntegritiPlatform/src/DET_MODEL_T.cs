namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Controller hardware models, as the emulator and the model translator name them.
    /// </summary>
    public enum DET_MODEL_T : byte
    {
        DET_MODEL_PLINTHUP,
        DET_CPURDR,
        DET_MAX,
        DET_OSDP,
        IR200,
        IR350,
    }

    /// <summary>
    /// Controller families.
    /// </summary>
    public enum DET_FAMILY_T : byte
    {
        DET_FAMILY_GENII,
        DET_FAMILY_INFI,
        DET_FAMILY_ENTERPRISE,
    }

    /// <summary>
    /// A controller's device information as the model translator (031) reads it: its model and
    /// whether it runs as software.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct DEV_INFO_T
    {
        public DET_MODEL_T m_model;
        public byte m_flags;

        public bool IS_SOFTWARE()
        {
            return (m_flags & 0x01) != 0;
        }

        public DET_MODEL_T DETERMINE_MODEL()
        {
            return m_model;
        }
    }

    /// <summary>
    /// Macro expression operators named by the model translator (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum MACRO_OPERATORS : byte
    {
        AND, OR, XOR, EQUALS, LESSTHAN, LESSTHANEQUAL, GREATERTHAN, GREATERTHANEQUAL,
        ADD, SUBTRACT, MULTIPLY, DIVIDE, SHIFTLEFT, SHIFTRIGHT, BITAND, BITOR, BITXOR,
    }
}
