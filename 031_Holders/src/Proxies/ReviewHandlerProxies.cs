using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies of the review handlers and the review translator, each written from its callers;
// see the report for those the callers do not pin down.
namespace Holders
{
    internal static class InstanceHolder0426 { internal static byte Invoke(FPLATE_RECORD_T o) => (byte)o; }
    internal static class SelfHolder069 { internal static string Invoke(ref uint deviceId, string format) => string.Format(format, deviceId); internal static string Call(ref uint value, string format) => string.Format(format, value); }
    internal static class SelfHolder0192 { internal static byte Invoke(ref byte zoneIndex) => zoneIndex; }
    internal static class SelfHolder1003 { internal static void Apply(Review o, object value) => o.Object_2 = value; }
    internal static class SingletonHolder1152
    {
        internal static RV_XMIT_INPUT_CHT_T Get(ref RV_INPUT_XMIT_FLAGS_T o) => (RV_XMIT_INPUT_CHT_T)(byte)o;
        internal static RV_XMIT_INPUT_CHT_T Invoke(ref RV_INPUT_XMIT_FLAGS_T o) => (RV_XMIT_INPUT_CHT_T)(byte)o;
        internal static RV_XMIT_INPUT_CHT_T Apply(ref RV_INPUT_XMIT_FLAGS_T o) => (RV_XMIT_INPUT_CHT_T)(byte)o;
    }
    internal static class SingletonHolder1464 { internal static bool Invoke(ref byte flags) => flags != 0; }
    internal static class Sentinel0662
    {
        internal static byte Get(byte floor) => floor;
        internal static byte Invoke(byte floor) => floor;
    }
    internal static class InstanceHolder352
    {
        internal static void Set(Review o, double value) => o.AnalogValue = value;
        internal static void Apply(Review o, double value) => o.AnalogValue = value;
    }
    internal static class NectarGate { internal static double Invoke(float calibrated) => calibrated; }
    internal static class InstanceHolder0696 { internal static void Apply(Review o, long value) => o.Entity_4_ID = value; }
    internal static class SingletonHolder802 { internal static long Invoke(Review o) => o.Actor_ID; }
    internal static class EntityIdReader { internal static byte Get(ref ENTITY_T o) => o.m_generic.m_num; }
    internal static class InstanceHolder0246 { internal static bool Call(ref ACK_FLAGS_T o) => o != 0; }
    internal static class Sentinel0533 { internal static string Invoke(ReviewContext context) => context.Message; }
    internal static class SelfHolder028 { internal static string Invoke(Controller controller) => controller.Site?.Name; }
    internal static class InstanceHolder0673 { internal static void Invoke(Review o, string siteName) => o.SiteName = siteName; }
    internal static class SingletonHolder1344 { internal static void Invoke(Review o) => System.Diagnostics.Debug.WriteLine(o); }
}
