// Call proxies of the review handlers: the entry's two link slots, the doer's duress flag and the
// record numbers that the handlers pass on as numbers; see the report for the slot choice.
namespace Holders
{
    internal static class SingletonHolder1292
    {
        internal static void Apply(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_1_ID = value;
        internal static void Set(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_1_ID = value;
        internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_1_ID = value;
    }
    internal static class Marker034
    {
        internal static void Apply(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_2_ID = value;
        internal static void Set(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_2_ID = value;
        internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_2_ID = value;
    }
    internal static class SingletonHolder1426
    {
        internal static bool Invoke(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DRF_T o) => o.Duress;
        internal static bool Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DRF_T o) => o.Duress;
    }
    internal static class SingletonHolder0510
    {
        internal static byte Invoke(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_RECORD_T o) => (byte)o;
        internal static byte Apply(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_RECORD_T o) => (byte)o;
        internal static byte Call(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_RECORD_T o) => (byte)o;
    }
    internal static class Holder018 { internal static byte Invoke(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.HOLIDAY_RECORD_T o) => (byte)o; }
    internal static class ReviewScheduleIdConverter { internal static byte Invoke(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.SCHEDULE_RECORD_T o) => (byte)o; }
    internal static class SingletonHolder78 { internal static System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions> Call(global::IXLAVO.Integriti.DbObjects.ReviewBase.ReviewTypes type) => System.Linq.Enumerable.ToList(global::IXLAVO.Integriti.DbObjects.TransitionMetadataOracle.GetTransitionsFromType(type)); }
    internal static class AlderAnchor
    {
        internal static byte Get(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.AREA_RECORD_T o) => (byte)o;
        internal static byte Invoke(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.AREA_RECORD_T o) => (byte)o;
        internal static byte Apply(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.AREA_RECORD_T o) => (byte)o;
        internal static byte Call(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.AREA_RECORD_T o) => (byte)o;
    }
    internal static class AreaRecorder
    {
        internal static void Apply(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_3_ID = value;
        internal static void Set(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_3_ID = value;
        internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_3_ID = value;
    }
    internal static class SingletonHolder892 { internal static void Set(global::IXLAVO.Integriti.DbObjects.Review o, long value) => o.Entity_4_ID = value; }
    internal static class SingletonHolder1244
    {
        internal static void Apply(global::IXLAVO.Integriti.DbObjects.Review o, object value) => o.Object_1 = value;
        internal static void Invoke(global::IXLAVO.Integriti.DbObjects.Review o, object value) => o.Object_1 = value;
    }
    internal static class InstanceHolder1343
    {
        internal static byte Get(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_RECORD_T o) => (byte)o;
        internal static byte Invoke(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_RECORD_T o) => (byte)o;
        internal static byte Apply(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_RECORD_T o) => (byte)o;
        internal static byte Call(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_RECORD_T o) => (byte)o;
    }
    internal static class InstanceHolder0735
    {
        internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_RECORD_T Invoke(byte number) => (global::IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_RECORD_T)number;
        internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_RECORD_T Call(byte number) => (global::IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_RECORD_T)number;
    }
    internal static class DeviceSentinel { internal static byte Invoke(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.PGRP_RECORD_T o) => (byte)o; }
    internal static class Singleton034 { internal static byte Invoke(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LOCATION_RECORD_T o) => (byte)o; }
    internal static class SelfHolder1102 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T Invoke(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_TYPE_T o) => o.Type; }
}
