// Call proxies that read or write the name of a controller programming record (the record name field, cut to 32
// characters by the callers), pinned by the record type and the GetTruncatedName/SetTruncatedName call around them.
namespace Holders
{
    internal static class Sentinel0643 { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.CENTITYP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder362 { internal static string Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.FPLATEP_T record) => record.Name; }
    internal static class Sentinel041 { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.FPLATEP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder1367 { internal static string Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.AIRCONP_T record) => record.Name; }
    internal static class EmberAnchor { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.AIRCONP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder0535 { internal static string Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LCDMSGP_T record) => record.Name; }
    internal static class SharedSingletonHolder129 { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LCDMSGP_T record, string name) => record.Name = name; }
    internal static class Singleton081 { internal static string Get(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.USERP_T record) => record.Name; }
    internal static class Sentinel0353 { internal static string Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.MGRPP_T record) => record.Name; }
    internal static class ValueHolder055 { internal static void Execute(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.MGRPP_T record, string name) => record.Name = name; }
    internal static class SharedSingletonHolder95 { internal static string Execute(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ALISTP_T record) => record.Name; }
    internal static class ValueHolder013 { internal static void Execute(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ALISTP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder11010 { internal static string Execute(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DLISTP_T record) => record.Name; }
    internal static class SingletonHolder45 { internal static string Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.TPERIODP_T record) => record.Name; }
    internal static class Sentinel80 { internal static void Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.TPERIODP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder0963 { internal static string Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.SCHEDULEP_T record) => record.Name; }
    internal static class TundraAnchor { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.SCHEDULEP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder1215 { internal static string Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.CARD_FORMATP_T record) => record.Name; }
    internal static class InstanceHolder0194 { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.CARD_FORMATP_T record, string name) => record.Name = name; }
    internal static class SingletonHolder112 { internal static string Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.CARD_TEMPLATEP_T record) => record.Name; }
    internal static class InstanceHolder0398 { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.CARD_TEMPLATEP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder0207 { internal static string Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.HOLIDAYP_T record) => record.Name; }
    internal static class ValueHolder075 { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.QLTYPEP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder1307 { internal static string Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LTYPEP_T record) => record.Name; }
    internal static class Marker025 { internal static void Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LTYPEP_T record, string name) => record.Name = name; }
    internal static class InstanceHolder0338 { internal static string Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.MODCOMP_T record) => record.Name; }
    internal static class InputNameSetter { internal static void InvokeStatic(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUTP_T record, string name) => record.Name = name; }
}
