using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies of StateBitMapping's group/category bit packing, pinned by position: each Pack function writes the
// record's numbered flags (Group1..Group16, Category1..Category8) line by line into the GROUP16_T/GROUP8_T bit view,
// so the n-th writer sets bit n-1 from flag n; the Unpack functions pair each decoder with the same flag's reader
// (and PackCommsTaskGroup/PackActionGroups share their sixteen writers, as the file's comment says).
namespace Holders
{
    internal static class SingletonHolder051 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(0, value); }
    internal static class ProxyHolder13 { internal static bool Access(CommsTaskGroup o) => o.Group1; }
    internal static class ProxyHolder14 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(1, value); }
    internal static class StaticHolder0522 { internal static bool Access(CommsTaskGroup o) => o.Group2; }
    internal static class InstanceHolder1186 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(2, value); }
    internal static class SingletonHolder1202 { internal static bool Access(CommsTaskGroup o) => o.Group3; }
    internal static class ValueHolder058 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(3, value); }
    internal static class ValueHolder071 { internal static bool Access(CommsTaskGroup o) => o.Group4; }
    internal static class Sentinel1382 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(4, value); }
    internal static class InstanceHolder96 { internal static bool Access(CommsTaskGroup o) => o.Group5; }
    internal static class InstanceHolder1032 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(5, value); }
    internal static class CedarTrellis { internal static bool Access(CommsTaskGroup o) => o.Group6; }
    internal static class InstanceHolder502 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(6, value); }
    internal static class ProtectedSingleton072 { internal static bool Access(CommsTaskGroup o) => o.Group7; }
    internal static class InstanceHolder1275 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(7, value); }
    internal static class StaticSelfHolder097 { internal static bool Access(CommsTaskGroup o) => o.Group8; }
    internal static class Singleton113 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(8, value); }
    internal static class SingletonHolder0263 { internal static bool Access(CommsTaskGroup o) => o.Group9; }
    internal static class ValueHolder121 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(9, value); }
    internal static class StaticSelfHolder033 { internal static bool Access(CommsTaskGroup o) => o.Group10; }
    internal static class SingletonHolder1055 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(10, value); }
    internal static class InstanceHolder086 { internal static bool Access(CommsTaskGroup o) => o.Group11; }
    internal static class ProxyHolder15 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(11, value); }
    internal static class InstanceHolder1328 { internal static bool Access(CommsTaskGroup o) => o.Group12; }
    internal static class InstanceHolder12010 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(12, value); }
    internal static class ProxyHolder16 { internal static bool Access(CommsTaskGroup o) => o.Group13; }
    internal static class InstanceHolder0632 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(13, value); }
    internal static class Sentinel0342 { internal static bool Access(CommsTaskGroup o) => o.Group14; }
    internal static class SingletonHolder363 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(14, value); }
    internal static class InstanceHolder0342 { internal static bool Access(CommsTaskGroup o) => o.Group15; }
    internal static class InstanceHolder096 { internal static void Invoke(ref GROUP16_DATA_T bits, bool value) => bits.Set(15, value); }
    internal static class QuarryLedger { internal static bool Access(CommsTaskGroup o) => o.Group16; }
    internal static class Sentinel106 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(0); }
    internal static class SelfHolder1313 { internal static void Access(CommsTaskGroup o, bool value) => o.Group1 = value; }
    internal static class InstanceHolder1385 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(1); }
    internal static class SelfHolder58 { internal static void Access(CommsTaskGroup o, bool value) => o.Group2 = value; }
    internal static class StaticHolder0863 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(2); }
    internal static class SelfHolder98 { internal static void Access(CommsTaskGroup o, bool value) => o.Group3 = value; }
    internal static class StaticHolder0412 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(3); }
    internal static class ProxyHolder17 { internal static void Access(CommsTaskGroup o, bool value) => o.Group4 = value; }
    internal static class SelfHolder1043 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(4); }
    internal static class SingletonHolder0293 { internal static void Access(CommsTaskGroup o, bool value) => o.Group5 = value; }
    internal static class SingletonHolder0513 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(5); }
    internal static class FjordPylon { internal static void Access(CommsTaskGroup o, bool value) => o.Group6 = value; }
    internal static class RecordSignal { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(6); }
    internal static class SingletonHolder100 { internal static void Access(CommsTaskGroup o, bool value) => o.Group7 = value; }
    internal static class BrarozoAnchor { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(7); }
    internal static class InstanceHolder0382 { internal static void Access(CommsTaskGroup o, bool value) => o.Group8 = value; }
    internal static class SingletonHolder4 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(8); }
    internal static class InstanceHolder0254 { internal static void Access(CommsTaskGroup o, bool value) => o.Group9 = value; }
    internal static class ProxyHolder18 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(9); }
    internal static class ProxyHolder19 { internal static void Access(CommsTaskGroup o, bool value) => o.Group10 = value; }
    internal static class SingletonHolder1142 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(10); }
    internal static class SingletonHolder0623 { internal static void Access(CommsTaskGroup o, bool value) => o.Group11 = value; }
    internal static class SelfHolder134 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(11); }
    internal static class Holder065 { internal static void Access(CommsTaskGroup o, bool value) => o.Group12 = value; }
    internal static class ValueHolder001 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(12); }
    internal static class SelfHolder111 { internal static void Access(CommsTaskGroup o, bool value) => o.Group13 = value; }
    internal static class InstanceHolder0358 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(13); }
    internal static class ProxyHolder20 { internal static void Access(CommsTaskGroup o, bool value) => o.Group14 = value; }
    internal static class Sentinel1324 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(14); }
    internal static class InstanceHolder05210 { internal static void Access(CommsTaskGroup o, bool value) => o.Group15 = value; }
    internal static class StaticSelfHolder060 { internal static bool Invoke(ref GROUP16_DATA_T bits) => bits.Get(15); }
    internal static class InstanceHolder001 { internal static void Access(CommsTaskGroup o, bool value) => o.Group16 = value; }
    internal static class ProxyHolder24 { internal static bool Access(ActionGroups o) => o.Group1; }
    internal static class SelfHolder0122 { internal static bool Access(ActionGroups o) => o.Group2; }
    internal static class SingletonHolder712 { internal static bool Access(ActionGroups o) => o.Group3; }
    internal static class SingletonHolder0472 { internal static bool Access(ActionGroups o) => o.Group4; }
    internal static class Sentinel1312 { internal static bool Access(ActionGroups o) => o.Group5; }
    internal static class SingletonHolder203 { internal static bool Access(ActionGroups o) => o.Group6; }
    internal static class InstanceHolder1068 { internal static bool Access(ActionGroups o) => o.Group7; }
    internal static class InstanceHolder0403 { internal static bool Access(ActionGroups o) => o.Group8; }
    internal static class SelfHolder117 { internal static bool Access(ActionGroups o) => o.Group9; }
    internal static class Sentinel025 { internal static bool Access(ActionGroups o) => o.Group10; }
    internal static class InstanceHolder65 { internal static bool Access(ActionGroups o) => o.Group11; }
    internal static class SelfHolder0432 { internal static bool Access(ActionGroups o) => o.Group12; }
    internal static class Sentinel088 { internal static bool Access(ActionGroups o) => o.Group13; }
    internal static class InstanceHolder0513 { internal static bool Access(ActionGroups o) => o.Group14; }
    internal static class SingletonHolder60 { internal static bool Access(ActionGroups o) => o.Group15; }
    internal static class InstanceHolder1332 { internal static bool Access(ActionGroups o) => o.Group16; }
    internal static class InstanceHolder81 { internal static void Access(ActionGroups o, bool value) => o.Group1 = value; }
    internal static class Marker052 { internal static void Access(ActionGroups o, bool value) => o.Group2 = value; }
    internal static class SingletonHolder752 { internal static void Access(ActionGroups o, bool value) => o.Group3 = value; }
    internal static class ProtectedSingleton010 { internal static void Access(ActionGroups o, bool value) => o.Group4 = value; }
    internal static class InstanceHolder2 { internal static void Access(ActionGroups o, bool value) => o.Group5 = value; }
    internal static class SingletonHolder0413 { internal static void Access(ActionGroups o, bool value) => o.Group6 = value; }
    internal static class SingletonHolder40 { internal static void Access(ActionGroups o, bool value) => o.Group7 = value; }
    internal static class Sentinel16 { internal static void Access(ActionGroups o, bool value) => o.Group8 = value; }
    internal static class InstanceHolder0499 { internal static void Access(ActionGroups o, bool value) => o.Group9 = value; }
    internal static class SingletonHolder0362 { internal static void Access(ActionGroups o, bool value) => o.Group10 = value; }
    internal static class Marker082 { internal static void Access(ActionGroups o, bool value) => o.Group11 = value; }
    internal static class InstanceHolder1210 { internal static void Access(ActionGroups o, bool value) => o.Group12 = value; }
    internal static class InstanceHolder0948 { internal static void Access(ActionGroups o, bool value) => o.Group13 = value; }
    internal static class InstanceHolder0768 { internal static void Access(ActionGroups o, bool value) => o.Group14 = value; }
    internal static class InstanceHolder1097 { internal static void Access(ActionGroups o, bool value) => o.Group15 = value; }
    internal static class InstanceHolder0417 { internal static void Access(ActionGroups o, bool value) => o.Group16 = value; }
    internal static class SelfHolder15 { internal static void Invoke(ref GROUP8_DATA_T bits, bool value) => bits.Set(0, value); }
    internal static class SelfHolder1282 { internal static bool Access(MessageCategory o) => o.Category1; }
    internal static class InstanceHolder08910 { internal static void Invoke(ref GROUP8_DATA_T bits, bool value) => bits.Set(1, value); }
    internal static class InstanceHolder1058 { internal static bool Access(MessageCategory o) => o.Category2; }
    internal static class InstanceHolder0438 { internal static void Invoke(ref GROUP8_DATA_T bits, bool value) => bits.Set(2, value); }
    internal static class StaticSelfHolder084 { internal static bool Access(MessageCategory o) => o.Category3; }
    internal static class ValueHolder063 { internal static void Invoke(ref GROUP8_DATA_T bits, bool value) => bits.Set(3, value); }
    internal static class ValueHolder085 { internal static bool Access(MessageCategory o) => o.Category4; }
    internal static class InstanceHolder0073 { internal static void Invoke(ref GROUP8_DATA_T bits, bool value) => bits.Set(4, value); }
    internal static class ProxyHolder21 { internal static bool Access(MessageCategory o) => o.Category5; }
    internal static class InstanceHolder0656 { internal static void Invoke(ref GROUP8_DATA_T bits, bool value) => bits.Set(5, value); }
    internal static class StaticHolder1342 { internal static bool Access(MessageCategory o) => o.Category6; }
    internal static class WillowToken { internal static void Invoke(ref GROUP8_DATA_T bits, bool value) => bits.Set(6, value); }
    internal static class ProxyHolder22 { internal static bool Access(MessageCategory o) => o.Category7; }
    internal static class SharedSingletonHolder117 { internal static void Invoke(ref GROUP8_DATA_T bits, bool value) => bits.Set(7, value); }
    internal static class SingletonHolder792 { internal static bool Access(MessageCategory o) => o.Category8; }
    internal static class HollowDepot { internal static bool Invoke(ref GROUP8_DATA_T bits) => bits.Get(0); }
    internal static class InstanceHolder1124 { internal static void Access(MessageCategory o, bool value) => o.Category1 = value; }
    internal static class Sentinel064 { internal static bool Invoke(ref GROUP8_DATA_T bits) => bits.Get(1); }
    internal static class ValueHolder122 { internal static void Access(MessageCategory o, bool value) => o.Category2 = value; }
    internal static class SingletonHolder062 { internal static bool Invoke(ref GROUP8_DATA_T bits) => bits.Get(2); }
    internal static class SingletonHolder352 { internal static void Access(MessageCategory o, bool value) => o.Category3 = value; }
    internal static class SingletonHolder0323 { internal static bool Invoke(ref GROUP8_DATA_T bits) => bits.Get(3); }
    internal static class Sentinel0912 { internal static void Access(MessageCategory o, bool value) => o.Category4 = value; }
    internal static class ValueHolder049 { internal static bool Invoke(ref GROUP8_DATA_T bits) => bits.Get(4); }
    internal static class SingletonHolder54 { internal static void Access(MessageCategory o, bool value) => o.Category5 = value; }
    internal static class ValueHolder033 { internal static bool Invoke(ref GROUP8_DATA_T bits) => bits.Get(5); }
    internal static class ProxyHolder23 { internal static void Access(MessageCategory o, bool value) => o.Category6 = value; }
    internal static class SingletonHolder982 { internal static bool Invoke(ref GROUP8_DATA_T bits) => bits.Get(6); }
    internal static class EditorTag { internal static void Access(MessageCategory o, bool value) => o.Category7 = value; }
    internal static class InstanceHolder0012 { internal static bool Invoke(ref GROUP8_DATA_T bits) => bits.Get(7); }
    internal static class InstanceHolder1172 { internal static void Access(MessageCategory o, bool value) => o.Category8 = value; }
}
