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
}
