using System;

// Call proxies that read one property of this assembly's own classes (review processors, write requests), pinned like those in ManualPropertyProxies.cs.
namespace Holders
{
    internal static class Sentinel115 { internal static string Invoke(global::Holders.ControllerWriteBase o) => o.Description; }
}
