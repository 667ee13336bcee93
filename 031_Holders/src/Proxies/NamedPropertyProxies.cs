using System;

// Call proxies that read or write one property, pinned by the record field that the caller assigns from or passes in
// (m_online_input -> OnlineInput) together with the value type where it is known.
namespace Holders
{
    internal static class SingletonHolder0062 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.OnlineInput; }
    internal static class SingletonHolder1104 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.FailInput; }
    internal static class InstanceHolder0242 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.BackupInput; }
    internal static class SingletonHolder0583 { internal static string Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPAddress2; }
    internal static class Holder109 { internal static ushort Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPPort2; }
    internal static class SingletonHolder75 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.SiaIpInternetProtocol Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPReportingProtocol2; }
    internal static class InstanceHolder0268 { internal static global::IXLAVO.Integriti.DbObjects.Auxiliary Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.Compressor; }
    internal static class Marker138 { internal static global::IXLAVO.Integriti.DbObjects.GlobalState Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.InputState; }
    internal static class InstanceHolder1449 { internal static global::IXLAVO.Integriti.DbObjects.ReviewBase.Levels Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.Level; }
    internal static class LanFailDelayHolder { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.LanFailDelaySeconds; }
    internal static class FilterWriter { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.CTReviewFilter value) => o.CTReviewFilter = value; }
    internal static class DuneRidge { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, string value) => o.IPAddress = value; }
    internal static class InstanceHolder1335 { internal static string Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.IPAddress; }
    internal static class SingletonHolder105 { internal static global::IXLAVO.Integriti.DbObjects.LCDTerminal.LCDTerminalLEDMode Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.LEDMode; }
    internal static class Sentinel003 { internal static global::IXLAVO.Integriti.DbObjects.LCDTerminal.ArrowMode Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.LoggedOffArrowMode; }
    internal static class InstanceHolder015 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.TerminalQPair> value) => o.QPairs = value; }
    internal static class InstanceHolder0134 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, byte value) => o.AirconZone = value; }
    internal static class ProtectedSingleton048 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.Lockout; }
    internal static class SelfHolder1083 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.AirconZone; }
    internal static class Holder204 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, byte value) => o.Max_Reporting_Attempts = value; }
    internal static class InstanceHolder0463 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.Format; }
    internal static class OnyxGate { internal static byte Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.Max_Reporting_Attempts; }
    internal static class SelfHolder131 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, ushort value) => o.AckWaitTimeMS = value; }
    internal static class SingletonHolder052 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, ushort value) => o.MaxEventsPerCall = value; }
    internal static class ProtectedSingleton114 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, System.TimeSpan value) => o.DelayReport = value; }
    internal static class AckWaitReader { internal static ushort Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.AckWaitTimeMS; }
    internal static class InstanceHolder1144 { internal static ushort Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.MaxEventsPerCall; }
    internal static class ProtectedSingleton076 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.PeerToPeerCTProgramming o) => o.BackupInput; }
    internal static class SelfHolder1042 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.PeerToPeerCTProgramming o) => o.FailInput; }
    internal static class InstanceHolder05710 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.OnlineInput; }
    internal static class InstanceHolder061 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.FailInput; }
    internal static class InstanceHolder051 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.BackupInput; }
    internal static class InstanceHolder1093 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.AnalogHysteresis; }
    internal static class SelfHolder91 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.MacroStatement> Invoke(global::IXLAVO.Integriti.DbObjects.Macro o) => o.Statements; }
}
