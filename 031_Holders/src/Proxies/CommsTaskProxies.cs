using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies of the comms-task handlers that stand for one element read or write of a fixed record
// array, its length, a record-number conversion, the client-code parse and empty test, or a named
// property write; each pinned by the record field, index and value type at its call sites.
namespace Holders
{
    internal static class InstanceHolder0684
    {
        internal static QPAIR_T Apply(ref QPAIR_T_modprog__COMPLEXARRAY_2 numbers, int index) => numbers[index];
        internal static QPAIR_T Invoke(ref QPAIR_T_modprog__COMPLEXARRAY_2 numbers, int index) => numbers[index];
    }
    internal static class SingletonHolder80
    {
        internal static void Apply(ref QPAIR_T_modprog__COMPLEXARRAY_2 numbers, int index, QPAIR_T value) => numbers[index] = value;
        internal static void Invoke(ref QPAIR_T_modprog__COMPLEXARRAY_2 numbers, int index, QPAIR_T value) => numbers[index] = value;
    }
    internal static class GarnetCrest { internal static INPREPID_MOD_MAP_T Call(ref INPREPID_MOD_MAP_T_ctask__COMPLEXARRAY_17 maps, int index) => maps[index]; }
    internal static class StaticHolder1242 { internal static void Call(ref INPREPID_MOD_MAP_T_ctask__COMPLEXARRAY_17 maps, int index, INPREPID_MOD_MAP_T value) => maps[index] = value; }
    internal static class ValueHolder010 { internal static MOD_RECORD_T Invoke(ref MOD_RECORD_T_ctask__COMPLEXARRAY_16 modules, int index) => modules[index]; }
    internal static class Marker003 { internal static void Invoke(ref MOD_RECORD_T_ctask__COMPLEXARRAY_16 modules, int index, MOD_RECORD_T value) => modules[index] = value; }
    internal static class StaticHolder087 { internal static int Call(ref MOD_RECORD_T_ctask__COMPLEXARRAY_32 modules) => modules.Count; }
    internal static class StaticHolder037 { internal static MOD_RECORD_T Call(ref MOD_RECORD_T_ctask__COMPLEXARRAY_32 modules, int index) => modules[index]; }
    internal static class InstanceHolder11711 { internal static void Call(ref MOD_RECORD_T_ctask__COMPLEXARRAY_32 modules, int index, MOD_RECORD_T value) => modules[index] = value; }
    internal static class BasaltIsland
    {
        internal static DOOR_RECORD_T Apply(ref DOOR_RECORD_T_ctask__COMPLEXARRAY_32 doors, int index) => doors[index];
        internal static DOOR_RECORD_T Call(ref DOOR_RECORD_T_ctask__COMPLEXARRAY_32 doors, int index) => doors[index];
    }
    internal static class InstanceHolder10910
    {
        internal static LIFT_RECORD_T Apply(ref LIFT_RECORD_T_ctask__COMPLEXARRAY_32 lifts, int index) => lifts[index];
        internal static LIFT_RECORD_T Call(ref LIFT_RECORD_T_ctask__COMPLEXARRAY_32 lifts, int index) => lifts[index];
    }
    internal static class SelfHolder094 { internal static void Invoke(ref ALARM_REPORTING_EN_GROUP_T_ctask__COMPLEXARRAY_8 groups, int index, ALARM_REPORTING_EN_GROUP_T value) => groups[index] = value; }
    internal static class Holder086
    {
        internal static byte Call(MOD_RECORD_T module) => (byte)module;
        internal static byte Invoke(MOD_RECORD_T module) => (byte)module;
    }
    internal static class StaticHolder1343
    {
        internal static uint Call(string text, int radix) => Convert.ToUInt32(text, radix);
        internal static uint Invoke(string text, int radix) => Convert.ToUInt32(text, radix);
    }
    internal static class SingletonHolder054
    {
        internal static bool Call(string text) => string.IsNullOrEmpty(text);
        internal static bool Invoke(string text) => string.IsNullOrEmpty(text);
    }
    internal static class SingletonHolder114
    {
        internal static void Call(object target, string propertyName, object value) => IXLAVO.Util.PropertyUtil.SetDynamic(target, propertyName, value);
        internal static void Apply(object target, string propertyName, object value) => IXLAVO.Util.PropertyUtil.SetDynamic(target, propertyName, value);
    }

    // Times: the same pair of proxies reads and writes the "_100ms" fields of other records and the
    // comms-task poll, repeat, heartbeat, slave and TCP times, so those are in 100 ms steps; the pair
    // used for the "_sec" fields (door time, supervision time, report delay) is in seconds.
    internal static class Sentinel0542
    {
        internal static TimeSpan Apply(ref ushort value) => TimeSpan.FromMilliseconds(value * 100.0);
        internal static TimeSpan Call(ref ushort value) => TimeSpan.FromMilliseconds(value * 100.0);
        internal static TimeSpan Convert(ref ushort value) => TimeSpan.FromMilliseconds(value * 100.0);
        internal static TimeSpan Convert(ref U16_100MS_T value) => value.ToTimeSpan();
    }
    internal static class SingletonHolder1352
    {
        internal static void Apply(ref ushort field, TimeSpan value) => field = (ushort)(value.TotalMilliseconds / 100);
        internal static void Call(ref ushort field, TimeSpan value) => field = (ushort)(value.TotalMilliseconds / 100);
        internal static void Convert(ref ushort field, TimeSpan value) => field = (ushort)(value.TotalMilliseconds / 100);
        internal static void Convert(ref U16_100MS_T field, TimeSpan value) => field.Set(value);
    }
    internal static class SingletonHolder019
    {
        internal static TimeSpan Apply(ref ushort value) => TimeSpan.FromSeconds(value);
        internal static TimeSpan Call(ref ushort value) => TimeSpan.FromSeconds(value);
        internal static TimeSpan Invoke(ref ushort value) => TimeSpan.FromSeconds(value);
    }
    internal static class GarnetBeacon
    {
        internal static void Apply(ref ushort field, TimeSpan value) => field = (ushort)value.TotalSeconds;
        internal static void Call(ref ushort field, TimeSpan value) => field = (ushort)value.TotalSeconds;
        internal static void Invoke(ref ushort field, TimeSpan value) => field = (ushort)value.TotalSeconds;
        internal static void InvokeStatic(ref ushort field, TimeSpan value) => field = (ushort)value.TotalSeconds;
        internal static void InvokeStatic(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.WORD_VALUE_T field, TimeSpan value) => field.Value = (ushort)value.TotalSeconds;
    }

    // Property writes whose property the read handler's getter of the same record field names.
    internal static class InstanceHolder108 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.EModem o, byte value) => o.MaxDialAttempts = value; }
    internal static class InstanceHolder1035 { internal static void Apply(global::IXLAVO.Integriti.DbObjects.GsmCTProgramming o, byte value) => o.MaximumMessages = value; }
    internal static class SingletonHolder1463 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, ushort value) => o.HandshakeWaitTimeMS = value; }
    internal static class InstanceHolder05610 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, ushort value) => o.MaxOnlineTimeMS = value; }
}
