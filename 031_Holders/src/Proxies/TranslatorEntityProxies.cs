// Call proxies that read or write one entity property (or call one entity method), pinned at every call site by
// the value types, by the record field / variable named beside the call, by the slot index (slot n -> property n+1),
// or by the property that the opposite handler (read vs write) moves through the same record field.
namespace Holders
{
    internal static class CardWaitHolder { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.CardWait; }
    internal static class CedarDepot { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardTemplate o, uint value) => o.Priority = value; }
    internal static class DualWaitHolder { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.DualWait; }
    internal static class InstanceHolder00510 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::IXLAVO.Integriti.DbObjects.Auxiliary value) => o.BypassDamper = value; }
    internal static class InstanceHolder0147 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.PowerSupplyModule o, byte value) => o.NumSlaves = value; }
    internal static class InstanceHolder0183 { internal static global::IXLAVO.Integriti.DbObjects.Area Invoke(global::IXLAVO.Integriti.DbObjects.RefInputArea o) => o.Area; }
    internal static class InstanceHolder0563 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Entity> o, int index) => o[index]; }
    internal static class InstanceHolder0672 { internal static global::System.Collections.Generic.IEnumerator<global::IXLAVO.Integriti.DbObjects.Controller> Invoke(global::System.Collections.Generic.IEnumerable<global::IXLAVO.Integriti.DbObjects.Controller> o) => o.GetEnumerator(); }
    internal static class InstanceHolder10810 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, byte value) => o.MinBypassZones = value; }
    internal static class InstanceHolder1126 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::IXLAVO.Integriti.DbObjects.Auxiliary value) => o.ReverseCompressor = value; }
    internal static class InstanceHolder13111 { internal static global::IXLAVO.Integriti.DbObjects.ProcessGroup Invoke(global::IXLAVO.Integriti.DbObjects.RefInputArea o) => o.ProcessGroup; }
    internal static class InstanceHolder57 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IDoorAccessModule o, int a0, global::IXLAVO.Integriti.DbObjects.Door a1) => o.SetDoor(a0, a1); }
    internal static class ProtectedSingleton024 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDMessage o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.Qualifier = value; }
    internal static class ProtectedSingleton059 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IDoorAccessModule o, int a0, global::IXLAVO.Integriti.DbObjects.Reader a1) => o.SetReader(a0, a1); }
    internal static class SelfHolder0282 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.LogInterval; }
    internal static class SelfHolder0612 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::IXLAVO.Integriti.DbObjects.Auxiliary value) => o.Fan = value; }
    internal static class SelfHolder125 { internal static global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Auxiliary> Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.Dampers; }
    internal static class Sentinel0373 { internal static global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Input> Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.TempSensors; }
    internal static class Sentinel054 { internal static global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Door> Invoke(global::IXLAVO.Integriti.DbObjects.DoorList o) => o.Doors; }
    internal static class SingletonHolder482 { internal static global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Area> Invoke(global::IXLAVO.Integriti.DbObjects.AreaList o) => o.Areas; }
    internal static class SingletonHolder513 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, byte value) => o.ReturnZone = value; }
    internal static class StaticHolder0032 { internal static global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.QualifiedLiftTypeQpair> Invoke(global::IXLAVO.Integriti.DbObjects.QualifiedLiftType o) => o.QPairs; }
    internal static class StaticHolder058 { internal static global::IXLAVO.Integriti.DbObjects.TerminalQPair Invoke(global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.TerminalQPair> o, int index) => o[index]; }
    internal static class StaticSelfHolder054 { internal static global::IXLAVO.Integriti.DbObjects.TimePeriodElement Invoke(global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.TimePeriodElement> o, int index) => o[index]; }
    internal static class StaticSelfHolder125 { internal static global::IXLAVO.Integriti.DbObjects.QualifiedLiftTypeQpair Invoke(global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.QualifiedLiftTypeQpair> o, int index) => o[index]; }
    internal static class TypeEnumReader { internal static global::IXLAVO.Integriti.DbObjects.ReviewInputChangeXmitFlags Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.InputChangeType; }
    internal static class ValueHolder043 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::IXLAVO.Integriti.DbObjects.Auxiliary value) => o.FreshAirDamper = value; }
    internal static class ZoneDamperSetter { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Auxiliary> value) => o.Dampers = value; }
    internal static class ZoneSenseSetter { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Input> value) => o.TempSensors = value; }
    internal static class StaticHolder0262 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming.ReportBufferOption value) => o.ReportBufferMode = value; }
    internal static class FjordDepot { internal static bool Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.EnableReportBuffering; }
    internal static class GarnetIsland { internal static global::System.TimeSpan Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPSupervisionTime; }
    internal static class Holder082 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::System.TimeSpan value) => o.MinCompressorOnTime = value; }
    internal static class InstanceHolder08610 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.AcHoldoff; }
    internal static class InstanceHolder84 { internal static void Access(global::IXLAVO.Integriti.DbObjects.AutomationCTProgramming o, global::System.TimeSpan value) => o.ConnectAttemptTimeout = value; }
    internal static class SelfHolder091 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::System.TimeSpan value) => o.MinCompressorOffTime = value; }
    internal static class Sentinel0083 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::System.TimeSpan value) => o.DamperTime = value; }
    internal static class Sentinel0843 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.MinCompressorOffTime; }
    internal static class Sentinel0892 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.ThreeBadgeWait; }
    internal static class SingletonHolder1095 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.DamperTime; }
    internal static class SingletonHolder111 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.DaylightSavingsDelta; }
    internal static class SingletonHolder70 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.WarnTime; }
    internal static class StaticHolder1063 { internal static global::System.TimeSpan Access(global::IXLAVO.Integriti.DbObjects.AutomationCTProgramming o) => o.ConnectAttemptTimeout; }
    internal static class StaticSelfHolder145 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.MinCompressorOnTime; }
    internal static class Marker053 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::IXLAVO.Integriti.DbObjects.Auxiliary value) => o.Compressor2 = value; }
    internal static class SelfHolder1122 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.Input1 = value; }
    internal static class SelfHolder1433 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, global::IXLAVO.Integriti.DbObjects.Auxiliary value) => o.Compressor = value; }
    internal static class Sentinel29 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.Input2 = value; }
    internal static class StaticHolder1272 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o, global::IXLAVO.Integriti.DbObjects.Action value) => o.Action1 = value; }
    internal static class StaticSelfHolder106 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o, global::IXLAVO.Integriti.DbObjects.Action value) => o.Action2 = value; }
    internal static class StaticHolder0272 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o, global::IXLAVO.Integriti.DbObjects.Action value) => o.Action3 = value; }
    internal static class InstanceHolder06810 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o, global::IXLAVO.Integriti.DbObjects.Action value) => o.Action4 = value; }
    internal static class InstanceHolder40 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.ControlArea1 = value; }
    internal static class Sentinel70 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.ControlArea2 = value; }
    internal static class StaticHolder1322 { internal static global::IXLAVO.Integriti.DbObjects.Schedule.ScheduleRecurrence Invoke(global::IXLAVO.Integriti.DbObjects.Schedule o) => o.Recurrence; }
    internal static class SingletonHolder89 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::System.TimeSpan value) => o.DualCodeWait = value; }
    internal static class InstanceHolder1 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::System.TimeSpan value) => o.PinAttemptTimeout = value; }
    internal static class InstanceHolder05510 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o, decimal value) => o.DeadBand = value; }
    internal static class SiteOffsetSetter { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, byte value) => o.SiteCodeOffset = value; }
    internal static class InstanceHolder0023 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, byte value) => o.SiteCodeLength = value; }
    internal static class SingletonHolder233 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, byte value) => o.CardNumberOffset = value; }
    internal static class StaticHolder1402 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, byte value) => o.CardNumberLength = value; }
    internal static class KernelSlot { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, byte value) => o.IssueNumberOffset = value; }
    internal static class Sentinel39 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, byte value) => o.IssueNumberLength = value; }
    internal static class Holder057 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.ContactIDMsg; }
    internal static class SelfHolder0262 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.TimePeriodElement o) => o.StartTime; }
    internal static class StaticHolder0643 { internal static global::System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.TimePeriodElement o) => o.EndTime; }
    internal static class InstanceHolder262 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.TimePeriodElement o, global::System.TimeSpan value) => o.StartTime = value; }
    internal static class SingletonHolder1233 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.TimePeriodElement o, global::System.TimeSpan value) => o.EndTime = value; }
    internal static class Marker009 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.EOLConfiguration; }
    internal static class InstanceHolder1306 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.FixedPinLength; }
    internal static class InstanceHolder1168 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.MaximumPinLength; }
    internal static class SingletonHolder090 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.MaxWELLEVIOConnections; }
    internal static class InstanceHolder0645 { internal static global::IXLAVO.Integriti.DbObjects.InputType Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.InputType; }
    internal static class InstanceHolder0617 { internal static global::IXLAVO.Integriti.DbObjects.Calibration Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.AnalogCalibration; }
    internal static class InstanceHolder0678 { internal static global::IXLAVO.Integriti.DbObjects.Calibration Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.CountCalibration; }
}
