using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies that convert between a number and a controller record number (DNS/EOL/lift/list/telephone record
// numbers are one-byte record-number types that callers cast numbers to); pinned by the number type on one side and
// the record-number type on the other at every call site.
namespace Holders
{
    internal static class StaticHolder130 { internal static DNS_RECORD_T Apply(byte value) => (DNS_RECORD_T)value; internal static DNS_RECORD_T Convert(byte value) => (DNS_RECORD_T)value; internal static DNS_RECORD_T Invoke(byte value) => (DNS_RECORD_T)value; }
    internal static class Sentinel1453 { internal static EOL_RECORD_T Apply(byte value) => (EOL_RECORD_T)value; internal static EOL_RECORD_T Call(byte value) => (EOL_RECORD_T)value; }
    internal static class LiftIdHolder { internal static LIFT_RECORD_T Apply(byte value) => (LIFT_RECORD_T)value; }
    internal static class InstanceHolder0433 { internal static uint Convert(DNS_RECORD_T value) => (uint)value; }
    internal static class InstanceHolder0188 { internal static uint Apply(LIST_RECORD_T value) => (uint)value; }
    internal static class BankEolAccessor { internal static uint Apply(EOL_RECORD_T value) => (uint)value; }
    internal static class EndOfLineNumberReader { internal static uint Apply(EOL_RECORD_T value) => (uint)value; }
    internal static class EolNumberConverter { internal static uint Call(EOL_RECORD_T value) => (uint)value; }
    internal static class BankEolHolder { internal static uint Apply(EOL_RECORD_T value) => (uint)value; }
    internal static class InstanceHolder0172 { internal static uint Invoke(TELEPHONE_RECORD_T value) => (uint)value; }
    internal static class InstanceHolder0653 { internal static TELEPHONE_RECORD_T Apply(ushort value) => (TELEPHONE_RECORD_T)value; }
}
