using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies of EntityStatusDescriber: each reads one status flag. The callers give only the order of the
// flags, so each proxy reads the flag at its place in that order (031 StatusMapper's flag names).
namespace IXLAVO.Integriti.WELLEVIO
{
    // Area flags.
    internal static class LanguagePack { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Secured; }
    internal static class AreaStateHolderA { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Unsecured; }
    internal static class AreaStateHolderB { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Alarm; }
    internal static class AccessLevel { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.EntryDelay; }
    internal static class SelfHolder35 { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.ExitDelay; }
    internal static class SelfHolder88 { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Tamper; }
    internal static class InstanceHolder008 { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Fire; }
    internal static class InstanceHolder091 { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Panic; }
    internal static class InstanceHolder67 { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Isolated; }
    internal static class InstanceHolder113 { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Warning; }
    internal static class InstanceHolder95 { internal static bool Invoke(ref WELLEVIO_AREA_STATUS_FLAGS_T flags) => flags.Ready; }
    // The sixteen input state bits, in bit order.
    internal static class InstanceHolder121 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0001) != 0; }
    internal static class KeyFob { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0002) != 0; }
    internal static class InputStateHolderA { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0004) != 0; }
    internal static class InputStateHolderB { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0008) != 0; }
    internal static class InstanceHolder85 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0010) != 0; }
    internal static class InstanceHolder1182 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0020) != 0; }
    internal static class SelfHolder1 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0040) != 0; }
    internal static class AlertPolicy { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0080) != 0; }
    internal static class SelfHolder38 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0100) != 0; }
    internal static class InstanceHolder1172 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0200) != 0; }
    internal static class SelfHolder16 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0400) != 0; }
    internal static class InstanceHolder107 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x0800) != 0; }
    internal static class InstanceHolder87 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x1000) != 0; }
    internal static class GatewayHost { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x2000) != 0; }
    internal static class InstanceHolderTwentyEight { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x4000) != 0; }
    internal static class InstanceHolder053 { internal static bool Invoke(ref ZONE_STATE_FLAGS bits) => (bits.RawBits & 0x8000) != 0; }
    // Module flags.
    internal static class InstanceHolder021 { internal static bool Invoke(ref WELLEVIO_MODULE_STATUS_FLAGS_T flags) => flags.Tamper; }
    internal static class PortMapper { internal static bool Invoke(ref WELLEVIO_MODULE_STATUS_FLAGS_T flags) => flags.Offline; }
    internal static class InstanceHolder13 { internal static bool Invoke(ref WELLEVIO_MODULE_STATUS_FLAGS_T flags) => flags.LowBattery; }
    internal static class InstanceHolder034 { internal static bool Invoke(ref WELLEVIO_MODULE_STATUS_FLAGS_T flags) => flags.MainsFail; }
    internal static class CardFormat { internal static bool Invoke(ref WELLEVIO_MODULE_STATUS_FLAGS_T flags) => flags.FuseFail; }
    // Aux, time period, schedule, holiday and comms task.
    internal static class InstanceHolder104 { internal static bool Invoke(ref WELLEVIO_AUX_STATUS_FLAGS_T flags) => flags.On; }
    internal static class InstanceHolder095 { internal static bool Invoke(ref WELLEVIO_TPERIOD_STATUS_FLAGS_T flags) => flags.Valid; }
    internal static class InstanceHolder94 { internal static bool Invoke(ref WELLEVIO_SCHEDULE_STATUS_FLAGS_T flags) => flags.Active; }
    internal static class ScanResult { internal static bool Invoke(ref WELLEVIO_HOLIDAY_STATUS_FLAGS_T flags) => flags.Active; }
    internal static class LockSchedule { internal static bool Invoke(ref WELLEVIO_CTASK_STATUS_FLAGS_T flags) => flags.Active; }
}

namespace IXLAVO.Integriti.WELLEVIO
{
    // ActivityLogMessage and StreamCountPacket entries.
    internal static class InstanceHolder080 { internal static WELLEVIO_ALOG_ENTRY_T Invoke(ref WELLEVIO_ALOG_ENTRY_T[] items, int index) => items[index]; }
    internal static class InstanceHolder69 { internal static short Invoke(ref WELLEVIO_ALOG_ENTRY_T entry) => entry.m_cal_alog; }
    internal static class InputMapper { internal static uint Invoke(ref WELLEVIO_COUNT_ENTRY_T entry) => entry.m_count; }
}
