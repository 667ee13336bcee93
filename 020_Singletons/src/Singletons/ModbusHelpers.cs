using System.Collections.Generic;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;

namespace Singletons
{
    internal static class ModbusSettingsFields
    {
        /// <summary>The custom field (its key) that the Modbus slave settings name for an access function.</summary>
        internal static string GetCustomFieldId(this ModbusTcpSlaveServiceSettings settings, AccessFunction function)
        {
            switch (function)
            {
                case AccessFunction.DoorLock: return settings.CF_ReadDoorLocked;
                case AccessFunction.DoorOpen: return settings.CF_ReadDoorOpen;
                case AccessFunction.DoorForced: return settings.CF_ReadDoorForced;
                case AccessFunction.DoorDotl: return settings.CF_ReadDoorDotl;
                case AccessFunction.AreaArmed: return settings.CF_ReadAreaArmed;
                case AccessFunction.AuxState: return settings.CF_ReadAuxOn;
                case AccessFunction.InputAlarm: return settings.CF_ReadInputAlarm;
                case AccessFunction.InputIsolate: return settings.CF_ReadInputIsolated;
                case AccessFunction.ControlDoorUnlock: return settings.CF_ControlDoorUnlock;
                case AccessFunction.ControlDoorGrantAccess: return settings.CF_ControlDoorGrantAccess;
                case AccessFunction.ControlAreaArm: return settings.CF_ControlAreaArm;
                case AccessFunction.ControlAuxTurnOn: return settings.CF_ControlAuxTurnOn;
                case AccessFunction.ControlInputIsolate: return settings.CF_ControlInputIsolate;
                default: return null;
            }
        }

        /// <summary>The numbers (1 to 16) of the zone states that are set on the input.</summary>
        internal static List<int> GetAllAlarms(this InputState state)
        {
            var result = new List<int>();
            var mask = state.StateMask;
            if (mask == null)
                return result;
            bool[] states = { mask.State1, mask.State2, mask.State3, mask.State4, mask.State5, mask.State6, mask.State7, mask.State8,
                              mask.State9, mask.State10, mask.State11, mask.State12, mask.Spare, mask.State14, mask.State15, mask.State16 };
            for (int i = 0; i < states.Length; i++)
                if (states[i])
                    result.Add(i + 1);
            return result;
        }
    }

    /// <summary>Writes a log line now (the common layer's Log).</summary>
    internal static class Util
    {
        internal static void LogNow(LogLevel level, string format, params object[] args) => Log.Write(level, format, args);
    }

    /// <summary>Named texts of the Modbus slave, read from the common layer's Strings resource like its other named texts
    /// (not shipped, so a read stops there).</summary>
    internal static class OEMHelpers
    {
        internal static string c_modbus_tcp_slave___0__bad_modbus_id__1_ => Strings.GetString("c_modbus_tcp_slave___0__bad_modbus_id__1_");
    }
}
