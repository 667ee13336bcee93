/*
 * Turns an input into a numeric reporting address under one of three CID mapping schemes, plus a
 * module or area code. GetAddress returns an override or a report-type code for inputs not on a
 * module, and a per-module-type table entry for module inputs. ResolveCidAddress dispatches to the
 * OEM, Scope or SIA calculation. Each calculation reads the module type, module number N and input
 * number L from the input's module address and offsets into the range-table row at module type
 * minus one. The lookup tables are static fields shared by every call.
 */
using IXLAVO.ORM;

using IXLAVO.Logging;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.CommsTask;
using System.Security.Principal;
using IXLAVO.Util;

namespace Singletons
{
    public static class InputAddressMapper
    {
        /// <summary>
        /// One row per module type, at the module type value minus one; column 0 is the first
        /// address of the range, column 1 the last, and a row of two zeros means the type has no
        /// range.
        /// </summary>
        private static ushort[,] SiaCidRanges;
        private static ushort[,] InputsPerControlPanel80_IOU;
        /// <summary>
        /// Subtype per module type, indexed by module type value minus one, formatted into Scope
        /// addresses.
        /// </summary>
        private static byte[] InputSubtypeForPanel;
        private static ushort[] InputsPerControlPanel10;
        private static ushort[] InputsPerControlPanel80;
        private static ushort[] InputsPerIO82;
        private static ushort[] InputsPerGateModule;
        private static ushort[] InputsPerLSMDoorModule;
        private static ushort[] InputsPerIOD800;
        private static ushort[] InputsPerIOE800;
        private static ushort[] InputsPerLSMIO800;
        /// <summary>
        /// Indexed by input number minus one; a non-zero entry is the input's one-based slot within
        /// an IOD800 module's block of 11 OEM addresses, and zero leaves the input without an
        /// address.
        /// </summary>
        private static ushort[] InputSubtypeForIOD;

        public static ushort GetAddress(Input input, ProcessGroup processGroup)
        {
            var moduleType = InstanceHolder09210.GetModuleType(EntityIdProvider.GetModuleAddress(input));
            if (!MarkerDc.IsModuleInput(input))
            {
                // An override on the input takes precedence over one on the process group; zero
                // means no override.
                if (MarkerEy.GetCidOverride(input) != 0)
                    return MarkerEy.GetCidOverride(input);
                if (InstanceHolder002.GetCidOverride(processGroup) != 0)
                    return InstanceHolder002.GetCidOverride(processGroup);

                // Without an override the code comes from the process group's report type; any
                // type not listed returns 0.
                switch (Holder092.GetReportType(processGroup))
                {
                    case GenericReportType.GENERAL: return 140;
                    case GenericReportType.BURGLARY: return 130;
                    case GenericReportType.FIRE: return 110;
                    case GenericReportType.HOLDUP: return 121;
                    case GenericReportType.MEDICAL: return 100;
                    case GenericReportType.PANIC: return 120;
                    case GenericReportType.EMERGENCY: return 101;
                    case GenericReportType.GAS: return 151;
                    case GenericReportType.HEAT: return 114;
                    case GenericReportType.SPRINKLER: return 113;
                    case GenericReportType.TAMPER: return 145;
                    case GenericReportType.WATER: return 154;
                    case GenericReportType.FREEZER: return 152;
                    case GenericReportType.INTRUSION_CONFIRMED: return 139;
                    case GenericReportType.HOLDUP_CONFIRMED: return 129;
                    default: return 0;
                }
            }

            // Zero-based table index: input number 5 on a module type whose input offset is 0
            // gives index 4.
            var inputIndex = (byte)(InputNumberReader.Read(input) - Holder1342.GetInputOffset(moduleType) - 1);
            switch (moduleType)
            {
                case ModuleType.v3_ControlPanel10: return InputsPerControlPanel10[inputIndex];
                case ModuleType.v3_ControlPanel80: return InputsPerControlPanel80[inputIndex];
                case ModuleType.v3_IO82:
                    return InputsPerIO82[inputIndex];
                case ModuleType.v3_GateModule: return InputsPerGateModule[inputIndex];
                case ModuleType.v3_LSMDoorModule: return InputsPerLSMDoorModule[inputIndex];
                case ModuleType.v3_IOD800: return InputsPerIOD800[inputIndex];
                case ModuleType.v3_IOE800: return InputsPerIOE800[inputIndex];
                case ModuleType.v3_LSMIO800: return InputsPerLSMIO800[inputIndex];
                default:
                    break;
            }
            // Module types without a table fall through to 999.
            return 999;
        }

        public static byte GetCidCode(CIDMapType mapType, Area area, Input input)
        {
            // Scope mapping reports the module number bounded by ValueLimiter.Limit at 35; every
            // other map type reports the area number bounded at 99.
            if (mapType == CIDMapType.CIDMapScope)
                return (byte)ValueLimiter.Limit(SharedHolder025.GetModuleNumber(EntityIdProvider.GetModuleAddress(input)), 35);
            return (byte)ValueLimiter.Limit(SingletonHolder393.GetAreaNumber(area), 99);
        }

        public static ushort ResolveCidAddress(CIDMapType mapType, Input input)
        {
            switch (mapType)
            {
                case CIDMapType.CIDMapIntegritiOEM:
                    return GetOemAddress(input);
                case CIDMapType.CIDMapScope:
                    return GetScopeAddress(input);
                case CIDMapType.CIDMapSIA:
                    return GetSiaAddress(input, SiaCidRanges);
            }

            // Any map type other than the three handled is logged as fatal and thrown, so callers
            // never receive a default address.
            var message = SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(269336), InstanceHolder0349.Describe(mapType));
            Log.Write(LogLevel.FATAL, message);
            throw SingletonHolder13411.CreateException(message);
        }


        private static ushort GetScopeAddress(Input input)
        {
            var moduleType = InstanceHolder09210.GetModuleType(EntityIdProvider.GetModuleAddress(input));
            var N = SharedHolder025.GetModuleNumber(EntityIdProvider.GetModuleAddress(input));
            // For module inputs the module type's input offset is subtracted before the value is
            // bounded at 99.
            var L = (ushort)ValueLimiter.Limit(MarkerDc.IsModuleInput(input) ? SingletonHolder0042.GetInputNumber(EntityIdProvider.GetModuleAddress(input)) - Holder1342.GetInputOffset(moduleType) : SingletonHolder0042.GetInputNumber(EntityIdProvider.GetModuleAddress(input)), 99);
            var moduleIndex = (int)moduleType - 1;
            var subtype = InputSubtypeForPanel[moduleIndex];
            // Subtype and L are written through a resource format string and the text is parsed
            // back into the numeric address.
            return CodeParser.Parse(Sentinel1112.Format(ResourceStrings.FromMilliseconds(269381), subtype, L));
        }

        static ushort GetSiaAddress(Input input, ushort[,] cidRanges)
        {
            var moduleType = InstanceHolder09210.GetModuleType(EntityIdProvider.GetModuleAddress(input));
            var N = SharedHolder025.GetModuleNumber(EntityIdProvider.GetModuleAddress(input));
            var L = SingletonHolder0042.GetInputNumber(EntityIdProvider.GetModuleAddress(input));
            var moduleIndex = (int)moduleType - 1;
            var CIDStartRange = InstanceHolder0367.GetCell(cidRanges, moduleIndex, 0);
            var CIDEndRange = InstanceHolder0367.GetCell(cidRanges, moduleIndex, 1);
            var inputsPerModule = (ushort)InstanceHolder1056.GetInputsPerModule(moduleType);
            // IOE800 uses 60 addresses per module and its end is pulled in to module N's last
            // address: start 500, end 800 and N 2 give 500 + 120 - 1 = 619.
            if (moduleType == ModuleType.v3_IOE800)
            {
                inputsPerModule = 60;
                var lastInModule = (ushort)(CIDStartRange + inputsPerModule * N - 1);
                if (lastInModule < CIDEndRange) { CIDEndRange = lastInModule; }
            }
            // Modules occupy consecutive blocks: start 100, 16 inputs per module, N 2 and L 3 give
            // 100 + 16 + 2 = 118.
            var cidAddress = CIDStartRange + (inputsPerModule * (N - 1) + (L - 1));
            // An address past the end, or an all-zero row, yields 999; in the IOE800 example L 61
            // gives 620, past 619.
            if (cidAddress > CIDEndRange || (CIDStartRange == 0 && CIDEndRange == 0)) { cidAddress = 999; }
            return (ushort)cidAddress;
        }

        static ushort GetOemAddress(Input input)
        {
            var moduleType = InstanceHolder09210.GetModuleType(EntityIdProvider.GetModuleAddress(input));
            var N = SharedHolder025.GetModuleNumber(EntityIdProvider.GetModuleAddress(input));
            var L = SingletonHolder0042.GetInputNumber(EntityIdProvider.GetModuleAddress(input));
            var moduleIndex = (int)moduleType - 1;
            var CIDStartRange = InstanceHolder0367.GetCell(InputsPerControlPanel80_IOU, moduleIndex, 0);
            var CIDEndRange = InstanceHolder0367.GetCell(InputsPerControlPanel80_IOU, moduleIndex, 1);
            var cidAddress = 999;
            if (moduleType == ModuleType.v3_IOE800)
            {
                var inputsPerModule = (ushort)60;
                cidAddress = CIDStartRange + (inputsPerModule * (N - 1) + (L - 1));
                // An IOE800 address beyond its own module's 60-address block is rejected before
                // the general range check.
                if (cidAddress > (ushort)(CIDStartRange + inputsPerModule * N - 1)) { cidAddress = 999; }
            }
            else if (moduleType == ModuleType.v3_IOD800)
            {
                var inputsPerModule = (ushort)11;
                // IOD800 inputs are placed by subtype, not input number: start 200, N 3 and
                // subtype 4 give 200 + 22 + 3 = 225; a zero subtype leaves 999.
                if (InputSubtypeForIOD[L - 1] != 0) cidAddress = CIDStartRange + inputsPerModule * (N - 1) + InputSubtypeForIOD[L - 1] - 1;
            }
            else
            {
                var inputsPerModule = (ushort)InstanceHolder1056.GetInputsPerModule(moduleType);
                cidAddress = CIDStartRange + (inputsPerModule * (N - 1) + (L - 1));
            }
            // The table's end and the all-zero row check apply to every module type, including the
            // two special cases above.
            if (cidAddress > CIDEndRange || (CIDStartRange == 0 && CIDEndRange == 0)) { cidAddress = 999; }
            return (ushort)cidAddress;
        }

    }
}
