using System.Collections.Generic;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Inputs and auxiliaries on each module type (012's EntityKey range checks). The counts are those
    /// of 019's Controller.NumInputs/NumAuxes for the module types both name.
    /// </summary>
    public class ModuleDimensions
    {
        public static readonly ModuleDimensions s_ModuleDimensions = new ModuleDimensions();

        public sealed class Dimensions
        {
            public int NumInputs { get; private set; }
            public int NumAuxes { get; private set; }

            public Dimensions(int numInputs, int numAuxes)
            {
                NumInputs = numInputs;
                NumAuxes = numAuxes;
            }
        }

        private readonly Dictionary<MOD_TYPES_T, Dimensions> m_dimensions = new Dictionary<MOD_TYPES_T, Dimensions>
        {
            { MOD_TYPES_T.MOD_CM, new Dimensions(222, 32) },
            { MOD_TYPES_T.MOD_LT, new Dimensions(10, 8) },
            { MOD_TYPES_T.MOD_GT, new Dimensions(25, 16) },
            { MOD_TYPES_T.MOD_VM, new Dimensions(32, 32) },
        };

        public bool IsKnownModule(MOD_TYPES_T moduleType)
        {
            return m_dimensions.ContainsKey(moduleType);
        }

        public Dimensions GetDimensions(MOD_TYPES_T moduleType)
        {
            return m_dimensions[moduleType];
        }

        /// <summary>
        /// Whether the record type is a module's record.
        /// </summary>
        public static bool IsModuleStruct(STRUCT_TYPE_T structType)
        {
            return CommonCodebase.IsModuleType(structType);
        }
    }
}
