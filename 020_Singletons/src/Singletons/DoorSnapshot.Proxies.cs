namespace Singletons
{
    using System;
    using IXLAVO.Integriti.DbObjects;

    // Call proxies of DoorSnapshot (the flat door record); each hides one call.

    /// <summary>Call proxy: sets a door record's name.</summary>
    internal static class AccessorHolder01 { internal static void Invoke(DoorSnapshot snapshot, string value) => snapshot.name = value; }

    /// <summary>Call proxy: sets a door record's number.</summary>
    internal static class SingletonHolder1383 { internal static void Invoke(DoorSnapshot snapshot, long value) => snapshot.number = value; }

    /// <summary>Call proxy: a door's standard unlock time, in ticks (Door.UnlockTimeStandardTicks).</summary>
    internal static class SelfInstanceHolder020 { internal static long Call(Door door) => door.UnlockTimeStandardTicks; }

    /// <summary>Call proxy: TimeSpan.FromTicks.</summary>
    internal static class AccessorHolder02 { internal static TimeSpan Call(long ticks) => TimeSpan.FromTicks(ticks); }

    /// <summary>Call proxy: sets a door record's unlock time, in seconds.</summary>
    internal static class Holder042 { internal static void Invoke(DoorSnapshot snapshot, int value) => snapshot.time = value; }

    /// <summary>Call proxy: a door's state (Door.State).</summary>
    internal static class SingletonHolder09511 { internal static DoorState Call(Door door) => door.State; }

    /// <summary>Call proxies: the forced flag of a door state, and its setter on the record.</summary>
    internal static class InstanceHolder1283 { internal static bool Call(DoorState state) => state.Forced; }
    internal static class Singleton033 { internal static void Invoke(DoorSnapshot snapshot, int value) => snapshot.forced = value; }

    /// <summary>Call proxies: the door-open-too-long flag, and its setter on the record.</summary>
    internal static class SingletonHolder0125 { internal static bool Call(DoorState state) => state.DOTL; }
    internal static class InstanceHolder10514 { internal static void Invoke(DoorSnapshot snapshot, int value) => snapshot.dotl = value; }

    /// <summary>Call proxies: the door-open flag, and the record's bool_state.</summary>
    internal static class SingletonHolder0874 { internal static bool Call(DoorState state) => state.IsOpen; }
    internal static class InstanceHolder0202 { internal static void Invoke(DoorSnapshot snapshot, int value) => snapshot.bool_state = value; }

    /// <summary>Call proxies: the door's lock state, and the record's state text.</summary>
    internal static class SingletonHolder282 { internal static DoorState.DState Call(DoorState state) => state.State; }
    internal static class AccessorHolder03 { internal static void Invoke(DoorSnapshot snapshot, string value) => snapshot.state = value; }

    /// <summary>Call proxies: the silenced door-open-too-long flag, and its setter on the record.</summary>
    internal static class StaticHolder072 { internal static bool Call(DoorState state) => state.SilentDOTL; }
    internal static class AccessorHolder04 { internal static void Invoke(DoorSnapshot snapshot, int value) => snapshot.silentDotl = value; }
}
