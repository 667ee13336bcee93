using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;

// Call proxies of the review and load-balancer messages: each stands for the one call its callers make.
namespace IXLAVO.Integriti.WELLEVIO
{
    // A parsed review record joins the batch's records.
    internal static class CallingLog { internal static void PrimeEvent(List<ReviewEntry> records, ReviewEntry entry) => records.Add(entry); }
}

namespace IXLAVO.Integriti.WELLEVIO.Core
{
    /// <summary>
    /// EntityRecordCommand's log call, joined to IXLAVO.Logging's Log.
    /// </summary>
    internal static class Logger
    {
        internal static void Log(LogLevel level, string format, params object[] args) => IXLAVO.Logging.Log.Write(level, format, args);
    }
}

namespace IXLAVO.Integriti.WELLEVIO
{
    // LoadBalancerStatusMessage's two flags of m_lbcsf, first and second bit.
    internal static class FlagStateHolder { internal static bool Invoke(ref WELLEVIO_LB_CS_FLAGS_T flags) => ((byte)flags & 0x01) != 0; }
    internal static class KeypadLayout { internal static bool Invoke(ref WELLEVIO_LB_CS_FLAGS_T flags) => ((byte)flags & 0x02) != 0; }
}

namespace IXLAVO.Integriti.WELLEVIO
{
    // Firmware update commands: file name, identifier, connection flag, module numbers.
    internal static class SelfHolder17 { internal static string Invoke(ref WELLEVIO_UPDATE_FWARE_T data) => CommonCodebase.ConvertFromTerminalString(data.Clone_m_filename(0, 13)); }
    internal static class InstanceHolder071 { internal static void Invoke(ref WELLEVIO_UPDATE_FWARE_T data, string value) => data.Update_m_filename(CommonCodebase.ConvertToTerminalString(value)); }
    internal static class SelfHolder31 { internal static byte[] Invoke(ref WELLEVIO_UPDATE_FWARE_T data, int start, int length) => data.Clone_m_id(start, length); }
    internal static class InstanceHolder013 { internal static void Invoke(ref WELLEVIO_UPDATE_FWARE_T data, byte[] value) => data.Update_m_id(value); }
    internal static class SelfHolder37 { internal static byte[] Invoke(ref System.Guid value) => value.ToByteArray(); }
    internal static class SelfHolder28 { internal static bool Invoke(ref ICRF_FLAGS_T flags) => flags.tcp; }
    internal static class InstanceHolder43 { internal static void Invoke(ref ICRF_FLAGS_T flags, bool value) => flags.tcp = value; }
    internal static class InstanceHolder50 { internal static string Invoke(ref WELLEVIO_UPDATE_MOD_FWARE_CMD_T data) => CommonCodebase.ConvertFromTerminalString(data.Clone_m_filename(0, 13)); }
    internal static class InstanceHolder030 { internal static void Invoke(ref WELLEVIO_UPDATE_MOD_FWARE_CMD_T data, string value) => data.Update_m_filename(CommonCodebase.ConvertToTerminalString(value)); }
    internal static class InstanceHolder57 { internal static byte[] Invoke(ref WELLEVIO_UPDATE_MOD_FWARE_CMD_T data, int start, int length) => data.Clone_m_modules(start, length); }
    internal static class InstanceHolder1152 { internal static void Invoke(ref WELLEVIO_UPDATE_MOD_FWARE_CMD_T data, byte[] value) => data.Update_m_modules(value); }
}

namespace IXLAVO.Integriti.WELLEVIO
{
    // ActionCommand: the action's edge actions and option, the doer's duress flag, the variable action's entity flag.
    internal static class ActionToTakeReader { internal static ACTION_T.ActionToTake Invoke(ref ACTION_T action) => action.InitialAction; }
    internal static class AckMessage { internal static void Invoke(ref ACTION_T action, ACTION_T.ActionToTake value) => action.InitialAction = value; }
    internal static class InstanceHolder045 { internal static ACTION_T.ActionToTake Invoke(ref ACTION_T action) => action.ResetAction; }
    internal static class SelfHolder41 { internal static void Invoke(ref ACTION_T action, ACTION_T.ActionToTake value) => action.ResetAction = value; }
    internal static class ActionOptionReader { internal static bool Invoke(ref ACTION_T action) => action.Option; }
    internal static class InstanceHolder050 { internal static void Invoke(ref ACTION_T action, bool value) => action.Option = value; }
    internal static class SelfHolder104 { internal static bool Invoke(ref DRF_T flags) => flags.Duress; }
    internal static class InstanceHolder122 { internal static void Invoke(ref DRF_T flags, bool value) => flags.Duress = value; }
    internal static class SelfHolder74 { internal static bool Invoke(ref GVAR_ACTION_T action) => action.IsEntity; }
}

namespace IXLAVO.Integriti.WELLEVIO
{
    // PacketDecoder's gate: decoding is refused while a debugger is attached.
    internal static class InstanceHolder1352 { internal static bool IsActive() => System.Diagnostics.Debugger.IsAttached; }
}
