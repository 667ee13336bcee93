// Call proxies over the writer's private card/permission bundle (one member each), nested in the writer because the
// bundle is private to it; pinned by the value types at every call site.
namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        private static class CardListAccessor { internal static global::System.Collections.Generic.List<global::IXLAVO.Integriti.IntegritiPlatformDefinitions.CREDENTIAL_T> Invoke(CardPermissionBundle o) => o.Cards; }
        private static class SableCache { internal static void Invoke(CardPermissionBundle o, global::System.Collections.Generic.List<global::IXLAVO.Integriti.IntegritiPlatformDefinitions.CREDENTIAL_T> value) => o.Cards = value; }
        private static class StaticHolder128 { internal static global::System.Collections.Generic.IEnumerable<global::IXLAVO.Integriti.IntegritiPlatformDefinitions.QPAIR_T> Invoke(CardPermissionBundle o) => o.Permissions; }
    }
}
