using System;

// Call proxies that stand for one property read or write, pinned by the types at every call site.
namespace Holders
{
    internal static class SelfHolder95 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReviewBase o, global::IXLAVO.Integriti.DbObjects.ReviewBase.ClassificationFlags value) => o.Classification = value; }
    internal static class InstanceHolder14211 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReviewBase o, global::IXLAVO.Integriti.DbObjects.ReviewBase.Priorities value) => o.Priority = value; }
    internal static class SelfHolder18 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReviewBase o, global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions value) => o.Transition = value; }
    internal static class StaticHolder0322 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Rs232; }
    internal static class ValueHolder045 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap.IntrepidModType value) => o.FenceModType = value; }
    internal static class StaticHolder1293 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap.IntrepidModType Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.FenceModType; }
    internal static class SelfHolder0032 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.UserPermission> value) => o.Permissions = value; }
    internal static class StaticSelfHolder011 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Card> value) => o.Cards = value; }
    internal static class InstanceHolder0449 { internal static global::IXLAVO.Integriti.DbObjects.ReviewClassificationFlags Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.ReviewClassifications; }
    internal static class InstanceHolder1315 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.GlobalState value) => o.InputState = value; }
    internal static class InstanceHolder1359 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.ReviewBase.Levels value) => o.Level = value; }
    internal static class InstanceHolder452 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.EModem o) => o.Rs232; }
    internal static class InstanceHolder13210 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.EModem o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class SelfHolder0692 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.EModem o, global::IXLAVO.Integriti.DbObjects.ExternalModemType value) => o.EModemType = value; }
    internal static class StaticHolder1442 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class InstanceHolder0872 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder0104 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.IntercomType value) => o.IntercomType = value; }
    internal static class SingletonHolder1204 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.MenuGroup o, global::IXLAVO.Integriti.DbObjects.ReviewBase.Levels value) => o.ReviewLevel = value; }
    internal static class Marker109 { internal static global::IXLAVO.Integriti.DbObjects.ReviewClassificationFlags Invoke(global::IXLAVO.Integriti.DbObjects.MenuGroup o) => o.ReviewClassification; }
    internal static class Sentinel052 { internal static global::IXLAVO.Integriti.DbObjects.ActionGroups Invoke(global::IXLAVO.Integriti.DbObjects.MenuGroup o) => o.ActionGroup; }
    internal static class SingletonHolder12 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.TimePeriodElement> Invoke(global::IXLAVO.Integriti.DbObjects.TimePeriod o) => o.Periods; }
    internal static class StaticHolder0713 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Schedule o, global::IXLAVO.Integriti.DbObjects.Schedule.ScheduleRecurrence value) => o.Recurrence = value; }
    internal static class InstanceHolder0676 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, global::IXLAVO.Integriti.DbObjects.WiegandType value) => o.RdrWiegandType = value; }
    internal static class SingletonHolder1144 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, global::IXLAVO.Integriti.DbObjects.CardTypes value) => o.CardType = value; }
    internal static class SingletonHolder532 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o, global::IXLAVO.Integriti.DbObjects.CardFormatAlgorithms value) => o.Algorithm = value; }
    internal static class InstanceHolder05810 { internal static global::IXLAVO.Integriti.DbObjects.LANModuleBase Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.DefaultReaderModule; }
    internal static class Sentinel1203 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class InstanceHolder1375 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.Rs232; }
    internal static class InstanceHolder067 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.ReviewTextHeaderFormat value) => o.ReviewTextHeaderFormat = value; }
    internal static class Sentinel1314 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.ReviewTextBodyFormat value) => o.ReviewTextBodyFormat = value; }
    internal static class Sentinel19 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.DNSName value) => o.DnsName = value; }
    internal static class SelfHolder0882 { internal static global::IXLAVO.Integriti.DbObjects.Input Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.OnlineInput; }
    internal static class Sentinel1252 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.TerminalQPair> value) => o.QPairs = value; }
    internal static class SelfHolder106 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.LCDTerminal.LCDTerminalIdleDisplay value) => o.IdleMode = value; }
    internal static class Holder087 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.Reader value) => o.Reader1 = value; }
    internal static class SingletonHolder383 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.Area value) => o.AssociatedArea = value; }
    internal static class ProtectedSingleton144 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.LCDTerminal.ArrowMode value) => o.LoggedOffArrowMode = value; }
    internal static class Sentinel059 { internal static global::IXLAVO.Integriti.DbObjects.MessageCategory Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.InputAlarmMessagesCategories; }
    internal static class StaticHolder068 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLRange = value; }
    internal static class SingletonHolder17 { internal static global::IXLAVO.Integriti.DbObjects.Door Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.Door1; }
    internal static class InstanceHolder015 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.TerminalQPair> value) => o.QPairs = value; }
    internal static class InstanceHolder0777 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Entity> value) => o.IdleEntities = value; }
    internal static class StaticSelfHolder039 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.Reader value) => o.Reader1 = value; }
    internal static class SelfHolder0082 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLConfig = value; }
    internal static class InstanceHolder0356 { internal static global::IXLAVO.Integriti.DbObjects.MessageCategory Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.InputAlarmMessagesCategories; }
    internal static class Sentinel0323 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalLEDMode value) => o.LEDMode = value; }
    internal static class SingletonHolder5 { internal static global::IXLAVO.Integriti.DbObjects.Door Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.Door1; }
    internal static class Sentinel77 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o, global::IXLAVO.Integriti.DbObjects.AnalogModuleInputMode value) => o.TemperatureSenseMode = value; }
    internal static class InstanceHolder0612 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.OSDPCryptMode value) => o.OSDP_CryptMode = value; }
    internal static class SingletonHolder065 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.SerialReader = value; }
    internal static class Sentinel0963 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o) => o.SerialReader; }
    internal static class InstanceHolder129 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.Reader.BackupMode value) => o.OfflineMode = value; }
    internal static class InstanceHolder0166 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLRange = value; }
    internal static class StaticHolder1152 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class StaticHolder045 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.Rs232; internal static global::IXLAVO.Integriti.DbObjects.Rs232 Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder0319 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType value) => o.CidMap = value; }
    internal static class InstanceHolder0625 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat value) => o.Format = value; }
    internal static class SingletonHolder1293 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.OnlineInput; }
    internal static class SelfHolder0362 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class SingletonHolder1106 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder46 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat value) => o.Format = value; }
    internal static class InstanceHolder0293 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType value) => o.CidMap = value; }
    internal static class Sentinel0832 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.NemTekCTProgramming o) => o.OnlineInput; }
    internal static class StaticHolder0632 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class InstanceHolder0454 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o) => o.Rs232; }
    internal static class ValueHolder113 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming.CommsMode value) => o.CommMode = value; }
    internal static class SingletonHolder0273 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class Marker044 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder0549 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o, global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming.FirePanelType value) => o.Protocol = value; }
    internal static class StaticHolder0842 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o) => o.OnlineInput; }
    internal static class Holder092 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o) => o.EntranceStationID; }
    internal static class SingletonHolder0782 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.OnlineInput; }
    internal static class SingletonHolder833 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Rs232 value) => o.Rs232 = value; }
    internal static class StaticHolder138 { internal static global::IXLAVO.Integriti.DbObjects.Rs232 Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o) => o.Rs232; }
    internal static class InstanceHolder0822 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Action value) => o.AuxAction = value; }
    internal static class InstanceHolder1047 { internal static global::IXLAVO.Integriti.DbObjects.Action Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o) => o.AuxAction; }
    internal static class Sentinel1383 { internal static global::IXLAVO.Integriti.DbObjects.Action Invoke(global::IXLAVO.Integriti.DbObjects.Input o) => o.ActionToTake; }
    internal static class SingletonHolder0793 { internal static System.Guid Invoke(global::IXLAVO.Integriti.DbObjects.PendingOutOfBandControllerWrite o) => o.ID; }
}
