using IXLAVO.Integriti.Common.Communication;
using Newtonsoft.Json.Serialization;

namespace Singletons
{
    // Call proxies of the HID portal's contract resolver (PortalVersionContractResolver), written from its
    // callers: a property whose JSON name holds the marker text gets that name formatted with the portal version.

    /// <summary>Call proxy: whether a text contains another (the callers do not pin down Contains against Equals).</summary>
    internal static class InstanceHolder0145
    {
        internal static bool TryPass(string text, string value) => text.Contains(value);
    }

    /// <summary>Call proxy: a JSON property's name.</summary>
    internal static class SentinelHolder041
    {
        internal static string GetPropertyType(JsonProperty property) => property.PropertyName;
    }

    /// <summary>Call proxy: sets a JSON property's name.</summary>
    internal static class InstanceHolder0078
    {
        internal static void SetValueProvider(JsonProperty property, string name) => property.PropertyName = name;
    }

    /// <summary>Call proxy: the portal version's name (as the HID client writes it into attribute names and media types).</summary>
    internal static class SingletonHolder09410
    {
        internal static string Create2(HIDPortalVersion version) => version.ToString();
    }
}
