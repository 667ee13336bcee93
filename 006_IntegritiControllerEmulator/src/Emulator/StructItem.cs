using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Emulator
{
    /// <summary>
    /// One numbered record slot of a struct type in the controller's tables.
    /// </summary>
    public sealed class StructItem
    {
        public STRUCT_TYPE_T StructType { get; private set; }

        public int Index { get; set; }

        public static StructItem CreateStructItem(STRUCT_TYPE_T structType)
        {
            return new StructItem { StructType = structType };
        }
    }
}
