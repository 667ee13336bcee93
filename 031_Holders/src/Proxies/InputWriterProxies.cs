using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies of the input and macro writers: number conversions pinned by the number type on one side and the
// record field's type on the other at every call site, and the controller an entity belongs to (the writers pass it
// where UploadInputs passes the input's Controller, name it in the alert beside the entity, and upload a macro's
// controller's macros).
namespace Holders
{
    internal static class StaticHolder142 { internal static uint InvokeStatic(ushort value) => Convert.ToUInt32(value); }
    internal static class Sentinel050 { internal static byte InvokeStatic(byte value) => Convert.ToByte(value); internal static AREA_RECORD_T Apply(byte value) => (AREA_RECORD_T)value; }
    internal static class InstanceHolder0976 { internal static byte InvokeStatic(ushort value) => Convert.ToByte(value); }
    internal static class BasaltNexus { internal static uint Get(ushort value) => Convert.ToUInt32(value); }
    internal static class Sentinel0852 { internal static string InvokeStatic(string format, string arg0, string arg1, string arg2) => string.Format(format, arg0, arg1, arg2); }
    internal static class Sentinel76
    {
        internal static global::IXLAVO.Integriti.DbObjects.ControllerBase Invoke(global::IXLAVO.Integriti.DbObjects.ControllerEntity o) => o.Controller;
        internal static global::IXLAVO.Integriti.DbObjects.Controller Get(global::IXLAVO.Integriti.DbObjects.ControllerEntity o) => (global::IXLAVO.Integriti.DbObjects.Controller)o.Controller;
    }
}
