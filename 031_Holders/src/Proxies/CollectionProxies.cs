using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;

// Call proxies that stand for one collection call (enumeration, count, add), pinned by the collection types at their call sites.
namespace Holders
{
    internal static class SelfHolder26 { internal static System.Collections.Generic.IEnumerator<global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> Invoke(System.Collections.Generic.IEnumerable<IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> items) => items.GetEnumerator(); }
    internal static class StaticHolder0163 { internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.RefInputArea>.Enumerator Invoke(System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.RefInputArea> list) => list.GetEnumerator(); }
    internal static class Singleton045 { internal static bool InvokeStatic(ref System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.RefInputArea>.Enumerator e) => e.MoveNext(); }
    internal static class InstanceHolder1466 { internal static global::IXLAVO.Integriti.DbObjects.RefInputArea InvokeStatic(ref System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.RefInputArea>.Enumerator e) => e.Current; }
    internal static class InstanceHolder027 { internal static int Invoke(System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.ReviewBase.Transitions> list) => list.Count; }
    internal static class InstanceHolder038 { internal static bool Invoke<T>(IEnumerator<T> e) => e.MoveNext(); }
    internal static class Sentinel0523 { internal static Controller Invoke(IEnumerator<Controller> e) => e.Current; }
    internal static class GarnetPylon { internal static void Invoke<T>(IEnumerator<T> e) => e.Dispose(); }
}
