using System;

// Call proxies that read or write one property, pinned by their callers: the slot index or group number at the call
// (slot N -> VirtualModule(N+1), group N -> Group(N+1)...), the record field assigned, or the property type.
namespace Holders
{
    internal static class SingletonHolder1122 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group1VerifyGroup; }
    internal static class ValueHolder140 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group2VerifyGroup; }
    internal static class Sentinel90 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group3VerifyGroup; }
    internal static class Sentinel058 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group4VerifyGroup; }
    internal static class SelfHolder43 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group5VerifyGroup; }
    internal static class Marker098 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group6VerifyGroup; }
    internal static class SingletonHolder912 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group7VerifyGroup; }
    internal static class InstanceHolder0237 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group8VerifyGroup; }
    internal static class InstanceHolder10110 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group1AllPathFaultInput; }
    internal static class Sentinel0793 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group2AllPathFaultInput; }
    internal static class Marker102 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group3AllPathFaultInput; }
    internal static class GroupAllPathFaultHolder3 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group4AllPathFaultInput; }
    internal static class Sentinel93 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group5AllPathFaultInput; }
    internal static class InstanceHolder0808 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group6AllPathFaultInput; }
    internal static class InstanceHolder27 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group7AllPathFaultInput; }
    internal static class ProtectedSingleton105 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group8AllPathFaultInput; }
    internal static class SingletonHolder1462 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group1SinglePathFaultInput; }
    internal static class Holder012 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group2SinglePathFaultInput; }
    internal static class SelfHolder1262 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group3SinglePathFaultInput; }
    internal static class SingletonHolder20 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group4SinglePathFaultInput; }
    internal static class DunePylon { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group5SinglePathFaultInput; }
    internal static class InstanceHolder0416 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group6SinglePathFaultInput; }
    internal static class Sentinel142 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group7SinglePathFaultInput; }
    internal static class SingletonHolder0742 { internal static global::IXLAVO.Integriti.DbObjects.Input Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.Group8SinglePathFaultInput; }
    internal static class HollowAnchor { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule1 = value; }
    internal static class Holder104 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule2 = value; }
    internal static class MapleLedger { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule3 = value; }
    internal static class ValueHolder144 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule4 = value; }
    internal static class SelfHolder0522 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule5 = value; }
    internal static class StaticHolder1142 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule6 = value; }
    internal static class InstanceHolder0299 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule7 = value; }
    internal static class Sentinel056 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule8 = value; }
    internal static class InstanceHolder005 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule9 = value; }
    internal static class StaticSelfHolder104 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule10 = value; }
    internal static class Sentinel1293 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule11 = value; }
    internal static class InstanceHolder1098 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule12 = value; }
    internal static class InstanceHolder0585 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule13 = value; }
    internal static class InstanceHolder0325 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule14 = value; }
    internal static class Holder047 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule15 = value; }
    internal static class InstanceHolder0313 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o, global::IXLAVO.Integriti.DbObjects.VirtualModule value) => o.VirtualModule16 = value; }
    internal static class SingletonHolder1406 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.ReportTimeoutMinutes; }
    internal static class InstanceHolder1424 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.AlarmReportingWebWayOneFormat Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.WebWayOneFormat; }
    internal static class InstanceHolder0895 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.SiaIpInternetProtocol Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPReportingProtocol; }
    internal static class InstanceHolder1182 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.SiaIpReportingFormat Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPReportingFormat; }
    internal static class ValueHolder046 { internal static string Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPAddress; }
    internal static class Sentinel89 { internal static ushort Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPPort; }
    internal static class GarnetHarbor { internal static global::IXLAVO.Integriti.DbObjects.DNSName Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPDnsName; }
    internal static class Sentinel1402 { internal static global::IXLAVO.Integriti.DbObjects.DNSName Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPDnsName2; }
    internal static class SingletonHolder43 { internal static long Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPAccountPrefix; }
    internal static class SiaRrcvrAccessor { internal static long Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPReceiverNumber; }
    internal static class InstanceHolder1396 { internal static string Get(global::IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming o) => o.SIAIPEncryptionKey; }
    internal static class StaticHolder021 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule1; }
    internal static class Sentinel128 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule2; }
    internal static class InstanceHolder0054 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule3; }
    internal static class InstanceHolder0235 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule4; }
    internal static class InstanceHolder1297 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule5; }
    internal static class VmSlot5Extractor { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule6; }
    internal static class SelfHolder029 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule7; }
    internal static class InstanceHolder13110 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule8; }
    internal static class SingletonHolder1424 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule9; }
    internal static class InstanceHolder1404 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule10; }
    internal static class SelfHolder049 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule11; }
    internal static class SelfHolder0822 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule12; }
    internal static class SelfHolder104 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule13; }
    internal static class Marker121 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule14; }
    internal static class ValueHolder124 { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule15; }
    internal static class NotifierMarker { internal static global::IXLAVO.Integriti.DbObjects.VirtualModule Apply(global::IXLAVO.Integriti.DbObjects.FenceModuleMap o) => o.VirtualModule16; }
    internal static class Sentinel0763 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Entity1; }
    internal static class InstanceHolder0569 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Entity2; }
    internal static class SelfHolder0772 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Entity3; }
    internal static class InstanceHolder1365 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Entity4; }
    internal static class Sentinel146 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Entity5; }
    internal static class InstanceHolder1096 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Entity6; }
    internal static class SingletonHolder933 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Entity7; }
    internal static class SingletonHolder1015 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Entity8; }
    internal static class InstanceHolder0213 { internal static bool Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.InvertEntity1; }
    internal static class CompoundEntity2Reader { internal static bool Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.InvertEntity2; }
    internal static class DuneDepot { internal static bool Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.InvertEntity3; }
    internal static class StaticHolder0212 { internal static bool Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.InvertEntity4; }
    internal static class Sentinel63 { internal static bool Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.InvertEntity5; }
    internal static class PebbleRelay { internal static bool Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.InvertEntity6; }
    internal static class BirchRelay { internal static bool Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.InvertEntity7; }
    internal static class StaticSelfHolder003 { internal static bool Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.InvertEntity8; }
    internal static class SingletonHolder108 { internal static global::IXLAVO.Integriti.DbObjects.BinaryLogicalOperator.OperatorType Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Operator1; }
    internal static class CompoundOperator2Reader { internal static global::IXLAVO.Integriti.DbObjects.BinaryLogicalOperator.OperatorType Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Operator2; }
    internal static class CompoundOperator3Reader { internal static global::IXLAVO.Integriti.DbObjects.BinaryLogicalOperator.OperatorType Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Operator3; }
    internal static class CompoundOperator4Reader { internal static global::IXLAVO.Integriti.DbObjects.BinaryLogicalOperator.OperatorType Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Operator4; }
    internal static class StaticHolder022 { internal static global::IXLAVO.Integriti.DbObjects.BinaryLogicalOperator.OperatorType Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Operator5; }
    internal static class InstanceHolder0787 { internal static global::IXLAVO.Integriti.DbObjects.BinaryLogicalOperator.OperatorType Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Operator6; }
    internal static class SelfHolder14 { internal static global::IXLAVO.Integriti.DbObjects.BinaryLogicalOperator.OperatorType Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Operator7; }
    internal static class InstanceHolder09 { internal static global::IXLAVO.Integriti.DbObjects.BinaryLogicalOperator.OperatorType Invoke(global::IXLAVO.Integriti.DbObjects.CompoundEntity o) => o.Operator8; }
    internal static class SelfHolder0382 { internal static global::IXLAVO.Integriti.DbObjects.Action Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o) => o.Action1; }
    internal static class StaticHolder082 { internal static global::IXLAVO.Integriti.DbObjects.Action Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o) => o.Action2; }
    internal static class InstanceHolder0375 { internal static global::IXLAVO.Integriti.DbObjects.Action Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o) => o.Action3; }
    internal static class Marker095 { internal static global::IXLAVO.Integriti.DbObjects.Action Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o) => o.Action4; }
    internal static class Marker066 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o) => o.ControlArea1; }
    internal static class FobEntity2Reader { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.FobTemplate o) => o.ControlArea2; }
    internal static class StaticHolder111 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.Entity1; }
    internal static class InstanceHolder02810 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.Entity2; }
    internal static class InstanceHolder1010 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.Entity3; }
    internal static class Holder052 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.Entity4; }
    internal static class SingletonHolder962 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o) => o.Entity5; }
    internal static class InstanceHolder0717 { internal static global::IXLAVO.Integriti.DbObjects.Auxiliary Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.ReverseCompressor; }
    internal static class InstanceHolder0304 { internal static global::IXLAVO.Integriti.DbObjects.Auxiliary Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.Fan; }
    internal static class InstanceHolder0192 { internal static global::IXLAVO.Integriti.DbObjects.Auxiliary Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.FreshAirDamper; }
    internal static class InstanceHolder14210 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.AirConditioner o) => o.MinBypassZones; }
    internal static class SingletonHolder753 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.User o) => o.TenancyArea; }
    internal static class SingletonHolder0252 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.TenancyArea = value; }
    internal static class InstanceHolder0783 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::IXLAVO.Integriti.DbObjects.User o) => o.DefaultFloor; }
    internal static class Sentinel1224 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.DefaultFloor = value; }
    internal static class InstanceHolder0987 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, global::IXLAVO.Integriti.DbObjects.PermissionGroup value) => o.PrimaryPermissionGroup = value; }
    internal static class Sentinel072 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.UserPermission> Invoke(global::IXLAVO.Integriti.DbObjects.User o) => o.Permissions; }
    internal static class RemoteListSetter { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.RfRemote> value) => o.RfRemotes = value; }
    internal static class HashSentinel { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.Entity1 = value; }
    internal static class InstanceHolder0516 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.Entity2 = value; }
    internal static class EntityFilterThreeSetter { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.Entity3 = value; }
    internal static class Sentinel047 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.Entity4 = value; }
    internal static class StaticHolder123 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.CTReviewFilter o, global::IXLAVO.Integriti.DbObjects.Entity value) => o.Entity5 = value; }
    internal static class SingletonHolder0163 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneQPair Invoke(global::IXLAVO.Integriti.DbObjects.EModem o) => o.PhoneNumber1; }
    internal static class StaticHolder0993 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneQPair Invoke(global::IXLAVO.Integriti.DbObjects.EModem o) => o.PhoneNumber2; }
    internal static class InstanceHolder1095 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.EModem o, global::IXLAVO.Integriti.DbObjects.TelephoneQPair value) => o.PhoneNumber1 = value; }
    internal static class InstanceHolder03410 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.EModem o, global::IXLAVO.Integriti.DbObjects.TelephoneQPair value) => o.PhoneNumber2 = value; }
    internal static class InstanceHolder0037 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.EModem o) => o.MaxDialAttempts; }
    internal static class InstanceHolder0974 { internal static global::IXLAVO.Integriti.DbObjects.ExternalModemType Invoke(global::IXLAVO.Integriti.DbObjects.EModem o) => o.EModemType; }
    internal static class SingletonHolder1432 { internal static global::IXLAVO.Integriti.DbObjects.EModem Apply() => new global::IXLAVO.Integriti.DbObjects.EModem(); }
    internal static class InstanceHolder04910 { internal static global::IXLAVO.Integriti.DbObjects.CTReviewFilter Apply() => new global::IXLAVO.Integriti.DbObjects.CTReviewFilter(); }
    internal static class InstanceHolder1149 { internal static global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping Apply() => new global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping(); }
    internal static class SingletonHolder141 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o, byte value) => o.CallLocation = value; }
    internal static class SingletonHolder120 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o, global::IXLAVO.Integriti.DbObjects.Door value) => o.Door = value; }
    internal static class Sentinel1253 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o, global::IXLAVO.Integriti.DbObjects.LiftCar value) => o.LiftCar1 = value; }
    internal static class SelfHolder1213 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o, global::IXLAVO.Integriti.DbObjects.LiftCar value) => o.LiftCar2 = value; }
    internal static class Sentinel0173 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o, global::IXLAVO.Integriti.DbObjects.LiftCar value) => o.LiftCar3 = value; }
    internal static class ValueHolder109 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o, global::IXLAVO.Integriti.DbObjects.LiftCar value) => o.LiftCar4 = value; }
    internal static class Marker022 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o, ushort value) => o.EntranceStationID = value; }
    internal static class SelfHolder060 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class InstanceHolder21 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.Mappings; }
    internal static class SingletonHolder872 { internal static int Invoke(System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> mappings, System.Predicate<global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> match) => mappings.RemoveAll(match); }
    internal static class KestrelToken { internal static void Invoke(System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> mappings, global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping mapping) => mappings.Add(mapping); }
    internal static class InstanceHolder0587 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o, global::IXLAVO.Integriti.DbObjects.MonthOfYear value) => o.StartMonth = value; }
    internal static class SingletonHolder0203 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o, global::IXLAVO.Integriti.DbObjects.MonthOfYear value) => o.EndMonth = value; }
    internal static class InstanceHolder09510 { internal static global::IXLAVO.Integriti.DbObjects.BatTestDayOfWeek Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.BatteryTestDayOfWeek; }
    internal static class ValueHolder108 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.BatteryTestFrequency; }
    internal static class InstanceHolder0294 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.BatteryTestFailureLimit; }
    internal static class Sentinel1244 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.SaltoCacheDays; }
    internal static class Holder027 { internal static global::IXLAVO.Integriti.DbObjects.Actor Invoke(global::IXLAVO.Integriti.DbObjects.AbstractIntegritiObject o) => o.ModifiedBy; }
    internal static class InstanceHolder1277 { internal static global::IXLAVO.Integriti.DbObjects.SiteKeyword Call(global::IXLAVO.Integriti.DbObjects.AbstractIntegritiObject o) => o.Site; internal static global::IXLAVO.Integriti.DbObjects.SiteKeyword Invoke(global::IXLAVO.Integriti.DbObjects.AbstractIntegritiObject o) => o.Site; }
    internal static class Sentinel0902 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.SiteCodeOffset; }
    internal static class Marker088 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.SiteCodeLength; }
    internal static class SingletonHolder643 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.CardNumberOffset; }
    internal static class UmberGate { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.CardNumberLength; }
    internal static class SelfHolder101 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.IssueNumberOffset; }
    internal static class SelfHolder1202 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.IssueNumberLength; }
    internal static class InstanceHolder0662 { internal static global::IXLAVO.Integriti.DbObjects.WiegandType Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.RdrWiegandType; }
    internal static class NextFormatGetter { internal static global::IXLAVO.Integriti.DbObjects.CardFormat Invoke(global::IXLAVO.Integriti.DbObjects.CardFormat o) => o.AlternateCardFormat; }
    internal static class InstanceHolder0596 { internal static long Invoke(global::IXLAVO.Integriti.DbObjects.CardTemplate o) => o.SiteCodeNumber; }
    internal static class FormatAccessor { internal static global::IXLAVO.Integriti.DbObjects.CardFormat Invoke(global::IXLAVO.Integriti.DbObjects.CardTemplate o) => o.Format; }
    internal static class InstanceHolder1147 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Holiday o, System.DateTime value) => o.EndDateTime = value; }
    internal static class InstanceHolder0027 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Holiday> Invoke(global::IXLAVO.Integriti.DbObjects.TimePeriod o) => o.Holidays; }
    internal static class ValueHolder034 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.TimePeriodElement> Invoke(global::IXLAVO.Integriti.DbObjects.TimePeriod o) => o.Periods; }
    internal static class SingletonHolder12 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.TimePeriodElement> Invoke(global::IXLAVO.Integriti.DbObjects.TimePeriod o) => o.Periods; }
    internal static class InstanceHolder1009 { internal static global::IXLAVO.Integriti.DbObjects.TimePeriodElement Call() => new global::IXLAVO.Integriti.DbObjects.TimePeriodElement(); }
    internal static class CedarEmblem { internal static int Invoke(System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.TimePeriodElement> elements) => elements.Count; }
    internal static class ElementListAppender { internal static void Invoke(System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.TimePeriodElement> elements, global::IXLAVO.Integriti.DbObjects.TimePeriodElement element) => elements.Add(element); }
    internal static class InstanceHolder09010 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.IDoorAccessModule o) => o.NumReaders; }
    internal static class Holder051 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.BatteryTestHour; }
    internal static class ValueHolder047 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.BatteryTestMinute; }
    internal static class InstanceHolder1289 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.TimeReportHour; }
    internal static class InstanceHolder035 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.SkyTunnelOnlineInput; }
    internal static class CurrentLevelHolder { internal static global::IXLAVO.Integriti.DbObjects.ReviewBase.Levels Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.ReviewLevel; }
    internal static class InstanceHolder412 { internal static global::IXLAVO.Integriti.DbObjects.RadioExpanderModule Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.DefaultRFModule; }
    internal static class Marker007 { internal static global::IXLAVO.Integriti.DbObjects.ReviewTextHeaderFormat Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.ReviewTextHeaderFormat; }
    internal static class SingletonHolder1206 { internal static global::IXLAVO.Integriti.DbObjects.ReviewTextBodyFormat Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.ReviewTextBodyFormat; }
    internal static class SingletonHolder1373 { internal static global::IXLAVO.Integriti.DbObjects.TcpMode Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.TcpMode; }
    internal static class SingletonHolder1312 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.TerminalQPair> Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.QPairs; }
    internal static class InstanceHolder08810 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.GsmRegInput = value; }
    internal static class Marker105 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.GsmSignalInput = value; }
    internal static class SingletonHolder0243 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.GsmFailInput = value; }
    internal static class StaticHolder0772 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.GsmBackupInput = value; }
    internal static class SingletonHolder1033 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.GsmOnlineInput = value; }
    internal static class CidNumberSource { internal static global::IXLAVO.Integriti.DbObjects.TelephoneNumber Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.cid_number; }
    internal static class InstanceHolder013 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneNumber Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.service_number; }
    internal static class InstanceHolder0159 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneNumber Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.sms_control_number; }
    internal static class Bank0EolAccessor { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o) => o.EOLRange1; }
    internal static class SingletonHolder0473 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o) => o.EOLRange2; }
    internal static class StaticHolder1003 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o) => o.EOLRange3; }
    internal static class StaticHolder1243 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o) => o.EOLRange4; }
    internal static class StaticSelfHolder063 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLRange1 = value; }
    internal static class InstanceHolder312 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLRange2 = value; }
    internal static class SingletonHolder0073 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLRange3 = value; }
    internal static class SelfHolder033 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o, global::IXLAVO.Integriti.DbObjects.EndOfLine value) => o.EOLRange4 = value; }
    internal static class InstanceHolder01510 { internal static global::IXLAVO.Integriti.DbObjects.AnalogModuleInputMode Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o) => o.TemperatureSenseMode; }
    internal static class Sentinel001 { internal static byte Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o) => o.AnalogHysteresis; }
    internal static class Sentinel0922 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.EOLRange1; }
    internal static class StaticSelfHolder031 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.EOLRange2; }
    internal static class BankEolHolder3 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.EOLRange3; }
    internal static class StaticHolder049 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.EOLRange4; }
    internal static class SingletonHolder392 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.TerminalQPair> Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.QPairs; }
    internal static class ProtectedSingleton084 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Entity> Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.IdleEntities; }
    internal static class ProtectedSingleton019 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.Door value) => o.Door1 = value; }
    internal static class InstanceHolder0197 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.Area value) => o.AssociatedArea = value; }
    internal static class Sentinel057 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, global::IXLAVO.Integriti.DbObjects.AirConditioner value) => o.Airconditioner = value; }
    internal static class SelfHolder1133 { internal static global::IXLAVO.Integriti.DbObjects.Area Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.AssociatedArea; }
    internal static class Sentinel0292 { internal static global::IXLAVO.Integriti.DbObjects.AirConditioner Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.Airconditioner; }
    internal static class InstanceHolder14010 { internal static global::IXLAVO.Integriti.DbObjects.GraphicTerminal.GraphicTerminalAreaArming Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.AreaArmingMode; }
    internal static class SelfHolder1252 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.EOLConfig; }
    internal static class MapleToken { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.DualCodeWait; }
    internal static class InstanceHolder35 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.Lockout; }
    internal static class StaticHolder1353 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o) => o.PinAttemptTimeout; }
    internal static class SingletonHolder025 { internal static global::IXLAVO.Integriti.DbObjects.Area Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.AssociatedArea; }
    internal static class SingletonHolder1343 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.EOLRange; }
    internal static class InstanceHolder048 { internal static System.TimeSpan Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o) => o.AttemptTimeout; }
    internal static class Marker142 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap1 = value; }
    internal static class StaticHolder003 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap1; }
    internal static class InstanceHolder0259 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap2 = value; }
    internal static class SingletonHolder1222 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap2; }
    internal static class InstanceHolder0479 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap3 = value; }
    internal static class SelfHolder123 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap3; }
    internal static class ModWriter3 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap4 = value; }
    internal static class Sentinel1194 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap4; }
    internal static class Holder029 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap5 = value; }
    internal static class Sentinel0743 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap5; }
    internal static class StaticHolder054 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap6 = value; }
    internal static class InstanceHolder0414 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap6; }
    internal static class ModWriter6 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap7 = value; }
    internal static class Holder137 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap7; }
    internal static class InstanceHolder0804 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap8 = value; }
    internal static class InstanceHolder0184 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap8; }
    internal static class ModWriter8 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap9 = value; }
    internal static class Sentinel127 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap9; }
    internal static class StaticHolder0102 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap10 = value; }
    internal static class Sentinel1164 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap10; }
    internal static class SingletonHolder1314 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap11 = value; }
    internal static class Marker080 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap11; }
    internal static class InstanceHolder0058 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap12 = value; }
    internal static class ModuleMap11Holder { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap12; }
    internal static class InstanceHolder0999 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap13 = value; }
    internal static class InstanceHolder1438 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap13; }
    internal static class SelfHolder05 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap14 = value; }
    internal static class InstanceHolder1039 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap14; }
    internal static class ValueHolder093 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap15 = value; }
    internal static class SelfHolder0702 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap15; }
    internal static class StaticHolder050 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap16 = value; }
    internal static class BrarozoGate { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap16; }
    internal static class UmberAnchor { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.FenceModuleMap value) => o.FenceMap17 = value; }
    internal static class Sentinel0223 { internal static global::IXLAVO.Integriti.DbObjects.FenceModuleMap Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o) => o.FenceMap17; }
    internal static class InstanceHolder0746 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneQPair value) => o.QualifiedPhoneNumber1 = value; }
    internal static class InstanceHolder0047 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneQPair Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.QualifiedPhoneNumber1; }
    internal static class Marker078 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneQPair value) => o.QualifiedPhoneNumber2 = value; }
    internal static class InstanceHolder1154 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneQPair Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.QualifiedPhoneNumber2; }
    internal static class Sentinel1414 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneNumber value) => o.CallbackTelnum = value; }
    internal static class SelfHolder1183 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneNumber value) => o.ClientTelnum = value; }
    internal static class SelfHolder096 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class InstanceHolder97 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.FailInput = value; }
    internal static class SingletonHolder0913 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.BackupInput = value; }
    internal static class Marker096 { internal static global::IXLAVO.Integriti.DbObjects.Input Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.OnlineInput; }
    internal static class ValueHolder053 { internal static global::IXLAVO.Integriti.DbObjects.Input Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.FailInput; }
    internal static class SingletonHolder372 { internal static global::IXLAVO.Integriti.DbObjects.Input Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.BackupInput; }
    internal static class InstanceHolder0379 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneNumber Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.CallbackTelnum; }
    internal static class SingletonHolder342 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneNumber Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.ClientTelnum; }
    internal static class InstanceHolder1042 { internal static byte Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.MaxDialAttempts; }
    internal static class StaticHolder017 { internal static ushort Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.HandshakeWaitTimeMS; }
    internal static class MaxTimeReader { internal static ushort Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.MaxOnlineTimeMS; }
    internal static class Sentinel0882 { internal static ushort Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.MaxBackupWaitTimeMS; }
    internal static class SelfHolder40 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, ushort value) => o.MaxBackupWaitTimeMS = value; }
    internal static class SingletonHolder0832 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, byte value) => o.MaxDialAttempts = value; }
    internal static class StaticHolder026 { internal static string Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.Client_Code; }
    internal static class BasaltAnchor { internal static System.TimeSpan Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.ReportBufferTimeout; }
    internal static class ProtectedSingleton051 { internal static System.TimeSpan Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o) => o.DelayReport; }
    internal static class InstanceHolder0096 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneQPair value) => o.QualifiedSMSNumber1 = value; }
    internal static class ProtectedSingleton123 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneQPair Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.QualifiedSMSNumber1; internal static global::IXLAVO.Integriti.DbObjects.TelephoneQPair Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.QualifiedSMSNumber1; }
    internal static class SelfHolder88 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, global::IXLAVO.Integriti.DbObjects.TelephoneQPair value) => o.QualifiedSMSNumber2 = value; }
    internal static class Sentinel56 { internal static global::IXLAVO.Integriti.DbObjects.TelephoneQPair Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.QualifiedSMSNumber2; internal static global::IXLAVO.Integriti.DbObjects.TelephoneQPair Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.QualifiedSMSNumber2; }
    internal static class StaticHolder0233 { internal static byte Get(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o) => o.MaximumMessages; }
    internal static class InstanceHolder0145 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.PeerToPeerCTProgramming o) => o.DestinationController; }
    internal static class CedarAnchor { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.IntrepidCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class Lift1Holder { internal static global::IXLAVO.Integriti.DbObjects.LiftCar Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o) => o.LiftCar1; }
    internal static class InstanceHolder1394 { internal static global::IXLAVO.Integriti.DbObjects.LiftCar Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o) => o.LiftCar2; }
    internal static class SingletonHolder0862 { internal static global::IXLAVO.Integriti.DbObjects.LiftCar Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o) => o.LiftCar3; }
    internal static class AlderRelay { internal static global::IXLAVO.Integriti.DbObjects.LiftCar Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o) => o.LiftCar4; }
    internal static class InstanceHolder1103 { internal static global::IXLAVO.Integriti.DbObjects.Door Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o) => o.Door; }
    internal static class InstanceHolder0174 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class Sentinel0632 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.BackupInput = value; }
    internal static class SingletonHolder252 { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o) => o.OnlineInput; }
    internal static class BackupInputHolder { internal static global::IXLAVO.Integriti.DbObjects.Input Invoke(global::IXLAVO.Integriti.DbObjects.SecuritelCTProgramming o) => o.BackupInput; }
    internal static class Sentinel1364 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o, global::IXLAVO.Integriti.DbObjects.AntiPassbackMode value) => o.EntryAntiPassbackMode = value; }
    internal static class SelfHolder1402 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o, global::IXLAVO.Integriti.DbObjects.ButtonModes value) => o.EntryButtonMode = value; }
    internal static class Marker143 { internal static global::IXLAVO.Integriti.DbObjects.AntiPassbackMode Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o) => o.EntryAntiPassbackMode; }
    internal static class Holder121 { internal static global::IXLAVO.Integriti.DbObjects.ButtonModes Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o) => o.EntryButtonMode; }
    internal static class GladeRelay { internal static global::IXLAVO.Integriti.DbObjects.CredentialModes Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o) => o.EntryCredentialMode; }
    internal static class StaticHolder0833 { internal static global::IXLAVO.Integriti.DbObjects.AntiPassbackMode Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o) => o.ExitAntiPassbackMode; }
    internal static class SingletonHolder073 { internal static global::IXLAVO.Integriti.DbObjects.ButtonModes Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o) => o.ExitButtonMode; }
    internal static class SingletonHolder1064 { internal static global::IXLAVO.Integriti.DbObjects.CredentialModes Invoke(global::IXLAVO.Integriti.DbObjects.LiftType o) => o.ExitCredentialMode; }
    internal static class InstanceHolder0045 { internal static global::IXLAVO.Integriti.DbObjects.CommsTask.IntercomType Invoke(global::IXLAVO.Integriti.DbObjects.IntercomCTProgramming o) => o.IntercomType; }
    internal static class InstanceHolder0905 { internal static System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.EntityType> Invoke() => new System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.EntityType>(); }
    internal static class InstanceHolder32 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class InstanceHolder0142 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.FailInput = value; }
    internal static class SelfHolder21 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.BackupInput = value; }
    internal static class ProtectedSingleton031 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.NemTekCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class SingletonHolder06 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class SingletonHolder303 { internal static global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming.CommsMode Invoke(global::IXLAVO.Integriti.DbObjects.ModBusCTProgramming o) => o.CommMode; }
    internal static class SingletonHolder0673 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class SelfHolder048 { internal static global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming.FirePanelType Invoke(global::IXLAVO.Integriti.DbObjects.FirePanelCTProgramming o) => o.Protocol; }
    internal static class ProtectedSingleton033 { internal static void Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o, global::IXLAVO.Integriti.DbObjects.Input value) => o.OnlineInput = value; }
    internal static class InstanceHolder1079 { internal static global::IXLAVO.Integriti.DbObjects.DNSName Access(global::IXLAVO.Integriti.DbObjects.Printer_Automation_CTCommon o) => o.DnsName; }
    internal static class InstanceHolder13810 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.ExpanderModule o, byte value) => o.AnalogHysteresis = value; }
    internal static class StaticSelfHolder006 { internal static global::IXLAVO.Integriti.DbObjects.DNSName Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.SkyDnsName2; }
    internal static class ProtectedSingleton009 { internal static global::IXLAVO.Integriti.DbObjects.DNSName Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.SkyDnsName3; }
    internal static class InstanceHolder0743 { internal static global::IXLAVO.Integriti.DbObjects.DNSName Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.SkyDnsName4; }
    internal static class Tcp1DnsHolder { internal static global::IXLAVO.Integriti.DbObjects.DNSName Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.SkyDnsName1; }
    internal static class StaticHolder1202 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.Port; }
    internal static class SelfHolder1333 { internal static ushort Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.PeerToPeerTimeWindowSeconds; }
    internal static class StaticHolder025 { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o) => o.EOLRange; }
    internal static class BackupModeHolder { internal static global::IXLAVO.Integriti.DbObjects.Reader.BackupMode Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o) => o.OfflineMode; }
    internal static class InstanceHolder02010 { internal static global::IXLAVO.Integriti.DbObjects.OSDPCryptMode Invoke(global::IXLAVO.Integriti.DbObjects.ReaderModule o) => o.OSDP_CryptMode; }
    internal static class SableGate { internal static global::IXLAVO.Integriti.DbObjects.EndOfLine Invoke(global::IXLAVO.Integriti.DbObjects.IntelligentReaderModule o) => o.EOLRange1; }
    internal static class StaticHolder126 { internal static global::IXLAVO.Integriti.DbObjects.OSDPCryptMode Invoke(global::IXLAVO.Integriti.DbObjects.IntelligentReaderModule o) => o.OSDP_CryptMode; }
    internal static class InstanceHolder06610 { internal static global::IXLAVO.Integriti.DbObjects.OSDPCryptMode Invoke(global::IXLAVO.Integriti.DbObjects.ControlModule o) => o.OSDP_CryptMode; }
}
