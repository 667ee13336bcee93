using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies over a door module's lists and over list/array counts (and the cap of a count at an array's size, as
// the loop comments say), pinned by their callers: the element the
// indexed list must yield (DoorHardwareOptions / Door / Reader, as BuildDoorProgram, BuildReaderProgram and BuildReader
// take them; IDoorAccessModule has one list of each) and, for the counts, their use as loop bounds and slot limits.
namespace Holders
{
    internal static class ReaderCollection { internal static List<Reader> Invoke(IDoorAccessModule o) => o.Readers; }
    internal static class InstanceHolder0517 { internal static Reader Invoke(List<Reader> o, int index) => o[index]; }
    internal static class SingletonHolder582 { internal static List<DoorHardwareOptions> Invoke(IDoorAccessModule o) => o.DoorHoles; }
    internal static class InstanceHolder044 { internal static DoorHardwareOptions Invoke(List<DoorHardwareOptions> o, int index) => o[index]; }
    internal static class SelfHolder136 { internal static List<Door> Invoke(IDoorAccessModule o) => o.Doors; }
    internal static class SingletonHolder27 { internal static Door Invoke(List<Door> o, int index) => o[index]; }
    internal static class DataMarker { internal static int Invoke(List<TerminalQPair> o) => o.Count; }
    internal static class SingletonHolder913 { internal static int Invoke(List<Entity> o) => o.Count; }
    internal static class InstanceHolder0659 { internal static int Invoke(List<QualifiedLiftTypeQpair> o) => o.Count; }
    internal static class InstanceHolder0633 { internal static int Invoke(List<MacroStatement> o) => o.Count; }
    internal static class SelfHolder067 { internal static int Apply(ref QPAIR_T_modprog__COMPLEXARRAY_6 o) => o.Count; }
    internal static class InstanceHolder0674 { internal static int Call(ref DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 o) => o.Count; }
    internal static class SingletonHolder863 { internal static int Apply(ref ENTITY_T_modprog__COMPLEXARRAY_10 o) => o.Count; }
    internal static class LockoutTimeAccessor { internal static void Invoke(GraphicTerminal o, System.TimeSpan value) => o.Lockout = value; }
    internal static class Sentinel062 { internal static int Apply(ref QPAIR_T_dbstruc__COMPLEXARRAY_8 o) => o.Count; }
    internal static class EmberRelay { internal static int Call(int a, int b) => System.Math.Min(a, b); internal static int Apply(int a, int b) => System.Math.Min(a, b); }
    internal static class InstanceHolder0725 { internal static int Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T_dbstruc__COMPLEXARRAY_8 o) => o.Count; }
    internal static class InstanceHolder131 { internal static int Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.AUX_T_dbstruc__COMPLEXARRAY_8 o) => o.Count; }
    internal static class DuneOrchard { internal static int Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_PROG_T_modprog__COMPLEXARRAY_4 o) => o.Count; }
    internal static class Sentinel1212 { internal static int Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.RDR_T_modprog__COMPLEXARRAY_8 o) => o.Count; }
    internal static class InstanceHolder1073 { internal static int Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_PROG_T_modprog__COMPLEXARRAY_2 o) => o.Count; }
    internal static class SelfHolder009 { internal static int Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ACCESS_OFFLINE_FLAGS_T_modprog__COMPLEXARRAY_4 o) => o.Count; internal static int Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ACCESS_OFFLINE_FLAGS_T_modprog__COMPLEXARRAY_4 o) => o.Count; }
    internal static class Holder049 { internal static int Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_PROG_T_modprog__COMPLEXARRAY_4 o) => o.Count; internal static int Call(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_PROG_T_modprog__COMPLEXARRAY_4 o) => o.Count; }
    internal static class InstanceHolder0466 { internal static int Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.RDR_T_modprog__COMPLEXARRAY_8 o) => o.Count; }
    internal static class DoorProgCountHolder { internal static int Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_PROG_T_modprog__COMPLEXARRAY_4 o) => o.Count; }
    internal static class SelfHolder021 { internal static int Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ACCESS_OFFLINE_FLAGS_T_modprog__COMPLEXARRAY_4 o) => o.Count; }
    internal static class JuniperAnchor { internal static int Invoke(global::System.Collections.Generic.List<global::Holders.ControllerWriteRequest> o) => o.Count; }
    internal static class InstanceHolder0813 { internal static void Invoke(List<CREDENTIAL_T> o, CREDENTIAL_T item) => o.Add(item); }
    internal static class InstanceHolder0051 { internal static void Invoke(List<Area> o, Area item) => o.Add(item); }
    internal static class SingletonHolder1393 { internal static int Invoke(List<RefInputArea> o) => o.Count; }
}
