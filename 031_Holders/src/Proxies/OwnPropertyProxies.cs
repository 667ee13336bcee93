using System;

// Call proxies that read or write one property of this assembly's own classes, pinned like those in PropertyProxies.cs.
namespace Holders
{
    internal static class SharedSingletonHolder68 { internal static void Invoke(global::Holders.ControllerWriteBase o, global::IXLAVO.Integriti.DbObjects.Controller value) => o.Controller = value; }
    internal static class InstanceHolder1347 { internal static string Invoke(global::Holders.ControllerWriteBase o) => o.Description; }
    internal static class InstanceHolder0168 { internal static void Invoke(System.Collections.Generic.List<Holders.ControllerWriteRequest> list, global::Holders.ControllerWriteRequest item) => list.Add(item); }

    // These three set properties whose setters are private, so they stand inside the class their callers are in.
    public sealed partial class ControllerWriteRequest
    {
        private static class InstanceHolder0737 { internal static void Invoke(global::Holders.ControllerWriteRequest o, global::Holders.ControllerWriteRequest.WriteKind value) => o.WhatFor = value; }
        private static class StaticSelfHolder101 { internal static void Invoke(global::Holders.ControllerWriteRequest o, uint value) => o.ControllerDBVersion = value; }
        private static class InstanceHolder0543 { internal static void Invoke(global::Holders.ControllerWriteRequest o, bool value) => o.HasBeenProcessed = value; }
    }
}
