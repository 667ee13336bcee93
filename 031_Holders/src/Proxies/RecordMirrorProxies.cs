// Call proxies that read or write one entity property, pinned by the record field they move and the property the
// opposite handler (read vs write) moves through that field, or by the field's name where one property of the
// value's type fits it (entry credential mode from m_enter, AC holdoff, lockout attempts, aux current).
namespace Holders
{
    internal static class InstanceHolder1136 { internal static long Get(global::IXLAVO.Integriti.DbObjects.Entity o) => o.ID; }
    internal static class InstanceHolder18 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.TimeAdjustment; }
    internal static class Marker060 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.ClockTimeAdjust; }
    internal static class Sentinel0123 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o, global::IXLAVO.Integriti.DbObjects.CredentialModes value) => o.EntryCredentialMode = value; }
    internal static class SingletonHolder1363 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o) => o.ACHoldOffTime; }
    internal static class InstanceHolder1253 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o, global::System.TimeSpan value) => o.ACHoldOffTime = value; }
    internal static class DuneIsland { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, byte value) => o.MaxFailedPins = value; }
    internal static class StaticSelfHolder124 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.PowerSupplyModule o, byte value) => o.AuxOvercurrent = value; }
    internal static class SelfHolder102 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.PowerSupplyModule o) => o.AuxOvercurrent; }
}
