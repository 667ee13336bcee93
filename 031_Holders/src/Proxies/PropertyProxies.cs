using System;

// Call proxies that stand for one property read or write, pinned at every call site by the value types
// or by the record field named beside the call (see the report for the list).
namespace Holders
{
    internal static class SelfHolder95 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReviewBase o, global::IXLAVO.Integriti.DbObjects.ReviewBase.ClassificationFlags value) => o.Classification = value; }
    internal static class InstanceHolder14211 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReviewBase o, global::IXLAVO.Integriti.DbObjects.ReviewBase.Priorities value) => o.Priority = value; }
    internal static class SelfHolder18 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReviewBase o, global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions value) => o.Transition = value; }
    internal static class SingletonHolder0943 { internal static string Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.ClientCode; }
    internal static class ProgrammingKeyProvider { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.ReviewFilter; }
    internal static class InstanceHolder0214 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.AlarmReportingProtocol Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.AlarmProtocol; }
    internal static class StaticHolder0322 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder0317 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.CidMap; }
    internal static class GarnetOrchard { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.AlarmReportingBrarozoFormat Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.BrarozoFormat; }
    internal static class InstanceHolder04 { internal static string Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.ReceiverIPAddress; }
    internal static class ValueHolder045 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap.IntrepidModType value) => o.FenceModType = value; }
    internal static class Sentinel1413 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, int value) => o.ID = value; }
    internal static class StaticHolder1293 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap.IntrepidModType Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.FenceModType; }
    internal static class SingletonHolder24 { internal static int Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.ID; }
    internal static class InstanceHolder1212 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o) => o.Input1; }
    internal static class Sentinel0152 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o) => o.Input2; }
    internal static class Holder113 { internal static global::IXLAVO.Integriti.DbObjects.Auxiliary Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.BypassDamper; }
    internal static class SelfHolder85 { internal static global::IXLAVO.Integriti.DbObjects.Auxiliary Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.Compressor2; }
    internal static class LinkStamp { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.ReturnZone; }
    internal static class GarnetLantern { internal static decimal Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.DeadBand; }
    internal static class LinkedEntityGetter { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.LCDMessage o) => o.Qualifier; }
    internal static class Sentinel061 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, uint value) => o.QualifyPinData = value; }
    internal static class InstanceHolder0152 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, uint value) => o.SecurityPinData = value; }
    internal static class InstanceHolder03510 { internal static global::IXLAVO.Integriti.DbObjects.CommsTaskGroup Access(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.CommsTaskGroups; internal static global::IXLAVO.Integriti.DbObjects.CommsTaskGroup Get(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.CommsTaskGroups; internal static global::IXLAVO.Integriti.DbObjects.CommsTaskGroup Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.CommsTaskGroups; }
    internal static class InstanceHolder0449 { internal static global::IXLAVO.Integriti.DbObjects.ReviewClassificationFlags Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.ReviewClassifications; }
    internal static class CedarCache { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.ReviewInputChangeXmitFlags value) => o.InputChangeType = value; }
    internal static class InstanceHolder1315 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.GlobalState value) => o.InputState = value; }
    internal static class InstanceHolder1359 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.ReviewBase.Levels value) => o.Level = value; }
    internal static class InstanceHolder0956 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.EModem o) => o.MaxOnlineTime; }
    internal static class InstanceHolder452 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.EModem o) => o.Rs232; }
    internal static class VectorTag { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.EModem o, ushort value) => o.MaxOnlineTime = value; }
    internal static class InstanceHolder13210 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.EModem o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class SelfHolder0692 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.EModem o, global::IXLAVO.Integriti.DbObjects.ExternalModemType value) => o.EModemType = value; }
    internal static class StaticHolder1442 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class InstanceHolder0872 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder0104 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.IntercomType value) => o.IntercomType = value; }
    internal static class IntercomDoorTimeWriter { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o, System.TimeSpan value) => o.DoorTime = value; }
    internal static class InstanceHolder1293 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o, System.TimeSpan value) => o.FloorTime = value; }
    internal static class Sentinel1072 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o, System.TimeSpan value) => o.HeartbeatTimeout = value; }
    internal static class SingletonHolder1204 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.MenuGroup o, global::IXLAVO.Integriti.DbObjects.ReviewBase.Levels value) => o.ReviewLevel = value; }
    internal static class Marker109 { internal static global::IXLAVO.Integriti.DbObjects.ReviewClassificationFlags Invoke(global::IXLAVO.Integriti.DbObjects.MenuGroup o) => o.ReviewClassification; }
    internal static class Sentinel052 { internal static global::IXLAVO.Integriti.DbObjects.ActionGroups Invoke(global::IXLAVO.Integriti.DbObjects.MenuGroup o) => o.ActionGroup; }
    internal static class StaticHolder0713 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Schedule o, global::IXLAVO.Integriti.DbObjects.Schedule.ScheduleRecurrence value) => o.Recurrence = value; }
    internal static class InstanceHolder0225 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Schedule o, System.DateTime value) => o.StartTime = value; }
    internal static class InstanceHolder0016 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Schedule o, System.DateTime value) => o.StopTime = value; }
    internal static class InstanceHolder0885 { internal static System.DateTime Invoke(global::IXLAVO.Integriti.DbObjects.Schedule o) => o.StartTime; }
    internal static class StaticSelfHolder025 { internal static System.DateTime Invoke(global::IXLAVO.Integriti.DbObjects.Schedule o) => o.StopTime; }
    internal static class InstanceHolder0676 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, global::IXLAVO.Integriti.DbObjects.WiegandType value) => o.RdrWiegandType = value; }
    internal static class SingletonHolder1144 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, global::IXLAVO.Integriti.DbObjects.CardTypes value) => o.CardType = value; }
    internal static class SingletonHolder532 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, global::IXLAVO.Integriti.DbObjects.CardFormatAlgorithms value) => o.Algorithm = value; }
    internal static class Sentinel1242 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, byte value) => o.TotalBits = value; }
    internal static class NextFormatSetter { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, global::IXLAVO.Integriti.DbObjects.CardFormat value) => o.AlternateCardFormat = value; }
    internal static class Sentinel1034 { internal static global::IXLAVO.Integriti.DbObjects.CardTypes Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.CardType; }
    internal static class SingletonHolder0142 { internal static global::IXLAVO.Integriti.DbObjects.CardFormatAlgorithms Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.Algorithm; }
    internal static class Marker054 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.TotalBits; }
    internal static class FormatSetter { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardTemplate o, global::IXLAVO.Integriti.DbObjects.CardFormat value) => o.Format = value; }
    internal static class SelfHolder1243 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Holiday o, System.DateTime value) => o.StartDateTime = value; }
    internal static class StaticHolder012 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.EngineerOnSiteInput; }
    internal static class Marker103 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.ControllerEntity o) => o.ControllerID; }
    internal static class StaticSelfHolder133 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.ReportingOffset; }
    internal static class StaticHolder0342 { internal static global::IXLAVO.Integriti.DbObjects.CountryType Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.Country; }
    internal static class SelfHolder23 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.RingsToAnswer; }
    internal static class SingletonHolder1073 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.FaxBypassTime; }
    internal static class StaticSelfHolder102 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.RingCadenceTime; }
    internal static class StaticHolder007 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.RfDevice; }
    internal static class SingletonHolder332 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.SerialReader; }
    internal static class Holder028 { internal static global::IXLAVO.Integriti.DbObjects.MonthOfYear Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.StartMonth; }
    internal static class InstanceHolder1379 { internal static global::IXLAVO.Integriti.DbObjects.MonthOfYear Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.EndMonth; }
    internal static class SelfHolder0642 { internal static global::IXLAVO.Integriti.DbObjects.SundayOfMonth Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.StartSunday; }
    internal static class InstanceHolder03110 { internal static global::IXLAVO.Integriti.DbObjects.SundayOfMonth Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.EndSunday; }
    internal static class InstanceHolder05810 { internal static global::IXLAVO.Integriti.DbObjects.LANModuleBase Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.DefaultReaderModule; }
    internal static class Sentinel0753 { internal static uint Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.RingCadence; }
    internal static class PeerAddressHolder { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.IPAddress; }
    internal static class InstanceHolder1102 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.Entity o) => o.Address; }
    internal static class ProtectedSingleton094 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.Port; }
    internal static class SingletonHolder71 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.Entity o) => o.Address; }
    internal static class InstanceHolder0125 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.Port; }
    internal static class SelfHolder0412 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.Entity o) => o.Address; }
    internal static class InstanceHolder03810 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.Port; }
    internal static class StaticHolder0483 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.Entity o) => o.Address; }
    internal static class ProtectedSingleton124 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.Port; }
    internal static class Sentinel1203 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class InstanceHolder1375 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.Rs232; }
    internal static class StaticHolder0583 { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.CTReviewFilter; }
    internal static class InstanceHolder067 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.ReviewTextHeaderFormat value) => o.ReviewTextHeaderFormat = value; }
    internal static class Sentinel1314 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.ReviewTextBodyFormat value) => o.ReviewTextBodyFormat = value; }
    internal static class InstanceHolder0527 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, System.TimeSpan value) => o.PollTime = value; }
    internal static class StaticHolder0723 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, System.TimeSpan value) => o.PacingTime = value; }
    internal static class Sentinel0943 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, System.TimeSpan value) => o.RepeatTime = value; }
    internal static class TundraLedger { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, ushort value) => o.Port = value; }
    internal static class Sentinel19 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.DNSName value) => o.DnsName = value; }
    internal static class TcpModeWriter { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.TcpMode value) => o.TcpMode = value; }
    internal static class TcpRetriesWriter { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, byte value) => o.Retries = value; }
    internal static class SelfHolder0882 { internal static global::IXLAVO.Integriti.DbObjects.Input Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.OnlineInput; }
    internal static class FjordFlint { internal static System.TimeSpan Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.PollTime; }
    internal static class Holder058 { internal static System.TimeSpan Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.PacingTime; }
    internal static class Marker141 { internal static System.TimeSpan Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.RepeatTime; }
    internal static class InstanceHolder0406 { internal static ushort Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.Port; }
    internal static class Marker094 { internal static byte Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.Retries; }
    internal static class InstanceHolder1029 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, ushort value) => o.LockoutAttempts = value; }
    internal static class StaticHolder018 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, System.TimeSpan value) => o.LockoutTime = value; }
    internal static class SelfHolder106 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.LCDTerminal.LCDTerminalIdleDisplay value) => o.IdleMode = value; }
    internal static class UmberRelay { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.LCDTerminal.LCDTerminalLEDMode value) => o.LEDMode = value; }
    internal static class Holder087 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.Reader value) => o.Reader1 = value; }
    internal static class SingletonHolder992 { internal static global::IXLAVO.Integriti.DbObjects.Reader Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.Reader1; }
    internal static class TerminalAccessor4 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.Door value) => o.Door1 = value; }
    internal static class EmberRidge { internal static global::IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.Door1HardwareOptions; }
    internal static class TerminalAccessor5 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.AreaList value) => o.AssociatedAreaList = value; }
    internal static class SingletonHolder383 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.Area value) => o.AssociatedArea = value; }
    internal static class ProtectedSingleton144 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.LCDTerminal.ArrowMode value) => o.LoggedOffArrowMode = value; }
    internal static class Sentinel059 { internal static global::IXLAVO.Integriti.DbObjects.MessageCategory Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.InputAlarmMessagesCategories; }
    internal static class StaticHolder068 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLRange = value; }
    internal static class SingletonHolder0352 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.LockoutAttempts; }
    internal static class InstanceHolder0404 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.LockoutTime; }
    internal static class InstanceHolder12211 { internal static global::IXLAVO.Integriti.DbObjects.LCDTerminal.LCDTerminalIdleDisplay Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.IdleMode; }
    internal static class SingletonHolder17 { internal static global::IXLAVO.Integriti.DbObjects.Door Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.Door1; }
    internal static class StaticSelfHolder039 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.Reader value) => o.Reader1 = value; }
    internal static class SingletonHolder442 { internal static global::IXLAVO.Integriti.DbObjects.Reader Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.Reader1; }
    internal static class SingletonHolder0103 { internal static global::IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.Door1HardwareOptions; }
    internal static class SelfHolder0082 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLConfig = value; }
    internal static class InstanceHolder0356 { internal static global::IXLAVO.Integriti.DbObjects.MessageCategory Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.InputAlarmMessagesCategories; }
    internal static class Sentinel0323 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalLEDMode value) => o.LEDMode = value; }
    internal static class StaticHolder1082 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalIdleDisplay value) => o.IdleMode = value; }
    internal static class StaticHolder0372 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalIdleDisplay value) => o.IdleAreaOffMode = value; }
    internal static class DuneSummit { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalAreaArming value) => o.AreaArmingMode = value; }
    internal static class SingletonHolder5 { internal static global::IXLAVO.Integriti.DbObjects.Door Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.Door1; }
    internal static class SingletonHolder0892 { internal static global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalLEDMode Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.LEDMode; }
    internal static class SingletonHolder078 { internal static global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalIdleDisplay Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.IdleMode; }
    internal static class BirchToken { internal static global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalIdleDisplay Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.IdleAreaOffMode; }
    internal static class Sentinel77 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o, global::IXLAVO.Integriti.DbObjects.AnalogModuleInputMode value) => o.TemperatureSenseMode = value; }
    internal static class InstanceHolder0612 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.OSDPCryptMode value) => o.OSDP_CryptMode = value; }
    internal static class SingletonHolder065 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.SerialReader = value; }
    internal static class Sentinel0963 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o) => o.SerialReader; }
    internal static class InstanceHolder129 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.Reader.BackupMode value) => o.OfflineMode = value; }
    internal static class SingletonHolder462 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.Reader.CacheTime value) => o.CardCacheTime = value; }
    internal static class InstanceHolder42 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.Reader.CacheTime value) => o.ButtonCacheTime = value; }
    internal static class InstanceHolder0166 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLRange = value; }
    internal static class SingletonHolder097 { internal static global::IXLAVO.Integriti.DbObjects.Reader.CacheTime Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o) => o.CardCacheTime; }
    internal static class SelfHolder135 { internal static global::IXLAVO.Integriti.DbObjects.Reader.CacheTime Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o) => o.ButtonCacheTime; }
    internal static class InstanceHolder063 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.PowerSupplyModule o) => o.NumSlaves; }
    internal static class StaticHolder0782 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.IntelligentReaderModule o) => o.RfDevice; }
    internal static class Sentinel1172 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.IntelligentReaderModule o) => o.SerialReader; }
    internal static class GarnetQuarry { internal static global::IXLAVO.Integriti.DbObjects.Reader.CacheTime Invoke(global::IXLAVO.Integriti.DbObjects.IntelligentReaderModule o) => o.CardCacheTime; }
    internal static class StaticHolder0082 { internal static global::IXLAVO.Integriti.DbObjects.Reader.CacheTime Invoke(global::IXLAVO.Integriti.DbObjects.IntelligentReaderModule o) => o.ButtonCacheTime; }
    internal static class StaticHolder1152 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class StaticHolder045 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.Rs232; internal static global::IXLAVO.Integriti.DbObjects.Rs232 Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.Rs232; }
    internal static class SingletonHolder0402 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneNumber value) => o.cid_number = value; }
    internal static class SingletonHolder193 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneNumber value) => o.service_number = value; }
    internal static class SingletonHolder14 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneNumber value) => o.sms_control_number = value; }
    internal static class ProtectedSingleton039 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, string value) => o.Client_Code = value; }
    internal static class InstanceHolder0319 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType value) => o.CidMap = value; }
    internal static class StaticSelfHolder023 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.CTReviewFilter value) => o.ReviewFilter = value; }
    internal static class StaticHolder039 { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.ReviewFilter; internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.ReviewFilter; }
    internal static class BrarozoLedger { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.CTReviewFilter value) => o.SMSReviewFilter = value; }
    internal static class SingletonHolder08 { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.SMSReviewFilter; internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.SMSReviewFilter; }
    internal static class InstanceHolder0625 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat value) => o.Format = value; }
    internal static class InstanceHolder0567 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.GsmRegInput; }
    internal static class Sentinel0692 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.GsmSignalInput; }
    internal static class InstanceHolder0572 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.GsmFailInput; }
    internal static class InstanceHolder0613 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.GsmBackupInput; }
    internal static class SingletonHolder0063 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.GsmOnlineInput; }
    internal static class Sentinel17 { internal static string Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.Client_Code; }
    internal static class CidMapSource { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.CidMap; }
    internal static class Sentinel0673 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat value) => o.Format = value; }
    internal static class SelfHolder012 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.Action value) => o.SeizeAction = value; }
    internal static class InstanceHolder102 { internal static global::IXLAVO.Integriti.DbObjects.Action Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.SeizeAction; }
    internal static class KestrelLedger { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.Action value) => o.PassAction = value; }
    internal static class InstanceHolder1128 { internal static global::IXLAVO.Integriti.DbObjects.Action Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.PassAction; }
    internal static class SelfHolder074 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, byte value) => o.SiaMap = value; }
    internal static class InstanceHolder0836 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType value) => o.CidMap = value; }
    internal static class ReviewFilterWriter { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.CTReviewFilter value) => o.ReviewFilter = value; }
    internal static class InstanceHolder1204 { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.ReviewFilter; }
    internal static class SelfHolder75 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.Format; }
    internal static class BasaltFlint { internal static byte Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.SiaMap; }
    internal static class StaticSelfHolder113 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.CidMap; }
    internal static class SingletonHolder552 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.PeerToPeerCTProgramming o) => o.ClientCode; }
    internal static class Holder106 { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Invoke(global::IXLAVO.Integriti.DbObjects.PeerToPeerCTProgramming o) => o.ReviewFilter; }
    internal static class MapperSignal { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, string value) => o.IPAddress = value; }
    internal static class ProtectedSingleton126 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, ushort value) => o.Port = value; }
    internal static class SingletonHolder1356 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.IPAddress; }
    internal static class ProtectedSingleton025 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.Port; }
    internal static class SingletonHolder1293 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.OnlineInput; }
    internal static class SelfHolder0362 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class SingletonHolder1106 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder46 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat value) => o.Format = value; }
    internal static class SelfHolder01 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.CTReviewFilter value) => o.ReviewFilter = value; }
    internal static class InstanceHolder0395 { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.ReviewFilter; }
    internal static class InstanceHolder0293 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType value) => o.CidMap = value; }
    internal static class SelfHolder041 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, System.TimeSpan value) => o.PollTime = value; }
    internal static class StaticHolder0123 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, string value) => o.ClientCode = value; }
    internal static class InstanceHolder0938 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.Format; }
    internal static class Sentinel0442 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.CidMap; }
    internal static class Marker006 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.PollTime; }
    internal static class InstanceHolder0904 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.ClientCode; }
    internal static class BasaltTrellis { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.NemTekCTProgramming o, string value) => o.IPAddress = value; }
    internal static class StaticSelfHolder119 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.NemTekCTProgramming o, ushort value) => o.Port = value; }
    internal static class ProtectedSingleton092 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.NemTekCTProgramming o) => o.IPAddress; }
    internal static class Sentinel0723 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.NemTekCTProgramming o) => o.Port; }
    internal static class Sentinel0832 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.NemTekCTProgramming o) => o.OnlineInput; }
    internal static class SingletonHolder101 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, string value) => o.IPAddress = value; }
    internal static class Sentinel0503 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, ushort value) => o.Port = value; }
    internal static class StaticHolder0632 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class InstanceHolder0454 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o) => o.Rs232; }
    internal static class StaticHolder1213 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, System.TimeSpan value) => o.PollTime = value; }
    internal static class StaticSelfHolder105 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, System.TimeSpan value) => o.SlaveTimeOut = value; }
    internal static class ValueHolder113 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming.CommsMode value) => o.CommMode = value; }
    internal static class InstanceHolder0238 { internal static string Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o) => o.IPAddress; }
    internal static class InstanceHolder0762 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o) => o.Port; }
    internal static class BasaltCrest { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o) => o.OnlineInput; }
    internal static class Sentinel015 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o) => o.PollTime; }
    internal static class Sentinel0553 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o) => o.SlaveTimeOut; }
    internal static class SingletonHolder0273 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class Marker044 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o) => o.Rs232; }
    internal static class SingletonHolder1126 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o, System.TimeSpan value) => o.HeartbeatTimeout = value; }
    internal static class InstanceHolder0549 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o, global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming.FirePanelType value) => o.Protocol = value; }
    internal static class StaticHolder0842 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o) => o.OnlineInput; }
    internal static class StaticHolder139 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o) => o.HeartbeatTimeout; }
    internal static class InstanceHolder09210 { internal static global::IXLAVO.Integriti.DbObjects.EntityManager.EntityIdentityType Call(global::IXLAVO.Integriti.DbObjects.EntityManager.Entry o) => o.IdentityType; internal static global::IXLAVO.Integriti.DbObjects.EntityManager.EntityIdentityType Invoke(global::IXLAVO.Integriti.DbObjects.EntityManager.Entry o) => o.IdentityType; }
    internal static class SingletonHolder602 { internal static global::IXLAVO.Integriti.DbObjects.EntityType Call(global::IXLAVO.Integriti.DbObjects.EntityManager.Entry o) => o.EntityType; }
    internal static class SingletonHolder0453 { internal static System.Type Call(global::IXLAVO.Integriti.DbObjects.EntityManager.Entry o) => o.Type; }
    internal static class StaticHolder0952 { internal static string Call(global::IXLAVO.Integriti.DbObjects.EntityManager.Entry o) => o.AddressPrefix; }
    internal static class InstanceHolder05010 { internal static global::IXLAVO.Integriti.DbObjects.ModuleType Call(global::IXLAVO.Integriti.DbObjects.EntityManager.Entry o) => o.ModuleType; }
    internal static class SelfHolder078 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o, global::IXLAVO.Integriti.DbObjects.AntiPassbackMode value) => o.ExitAntiPassbackMode = value; }
    internal static class InstanceHolder0809 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o, global::IXLAVO.Integriti.DbObjects.ButtonModes value) => o.ExitButtonMode = value; }
    internal static class ExitCredentialModeAccessor { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o, global::IXLAVO.Integriti.DbObjects.CredentialModes value) => o.ExitCredentialMode = value; }
    internal static class SingletonHolder1342 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LANModuleBase o, System.TimeSpan value) => o.PollTime = value; }
    internal static class CedarIsland { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LANModuleBase o, global::IXLAVO.Integriti.DbObjects.LANModuleType value) => o.LANModuleType = value; }
    internal static class InstanceHolder67 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.DoorTime; }
    internal static class StaticHolder0253 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.FloorTime; }
    internal static class StaticHolder067 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.HeartbeatTimeout; }
    internal static class Holder092 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o) => o.EntranceStationID; }
    internal static class SingletonHolder0782 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.OnlineInput; }
    internal static class SingletonHolder833 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class StaticHolder138 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder0822 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Action value) => o.AuxAction = value; }
    internal static class InstanceHolder1047 { internal static global::IXLAVO.Integriti.DbObjects.Action Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o) => o.AuxAction; }
    internal static class SingletonHolder33 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o, uint value) => o.HardID = value; }
    internal static class ProtectedSingleton030 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o, global::IXLAVO.Integriti.DbObjects.CTReviewFilter value) => o.ReviewFilter = value; }
    internal static class StaticHolder1362 { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o) => o.ReviewFilter; }
    internal static class InstanceHolder0843 { internal static uint Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o) => o.HardID; }
    internal static class StaticHolder0053 { internal static global::IXLAVO.Integriti.DbObjects.ControllerBase Invoke(global::IXLAVO.Integriti.DbObjects.ModuleEntity o) => o.Controller; }
    internal static class Sentinel1383 { internal static global::IXLAVO.Integriti.DbObjects.Action Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.ActionToTake; }
    internal static class StaticHolder137 { internal static global::IXLAVO.Integriti.DbObjects.SIAReportType Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.SiaType; }
    internal static class SingletonHolder0793 { internal static System.Guid Invoke(global::IXLAVO.Integriti.DbObjects.PendingOutOfBandControllerWrite o) => o.ID; }
}
