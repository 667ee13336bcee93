using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

namespace Singletons
{
    // Call proxies of the elevator access log reviewer (LiftAccessReviewer), each the one call its uses make.

    /// <summary>Call proxy: the comparer the reviewer's four event-key sets share (not pinned down by the callers; keys compared ignoring case).</summary>
    internal static partial class SingletonHolder1349 { internal static IEqualityComparer<string> Call() => StringComparer.OrdinalIgnoreCase; }

    /// <summary>Call proxy: LiftAccessEvent.User.</summary>
    internal static class MapleHandle { internal static User Invoke(LiftAccessEvent e) => e.User; }

    /// <summary>Call proxy: LiftAccessEvent.VeldadexLogEntry.</summary>
    internal static class LogEntryReader { internal static AccessLogEntry Invoke(LiftAccessEvent e) => e.VeldadexLogEntry; }

    /// <summary>Call proxy: LiftAccessEvent.EventTypeInfoMap.</summary>
    internal static class ValueHolder22 { internal static Dictionary<string, string> Invoke(LiftAccessEvent e) => e.EventTypeInfoMap; }

    /// <summary>Call proxy: AccessLogEntry.EventTypeInfo (the event-type key).</summary>
    internal static class InstanceHolder0218 { internal static string Invoke(AccessLogEntry entry) => entry.EventTypeInfo; }

    /// <summary>Call proxy: the text put in place of the '~' run of an event text (not pinned down; the entry's VariableText).</summary>
    internal static class Sentinel062 { internal static string Invoke(AccessLogEntry entry) => entry.VariableText; }

    /// <summary>Call proxies: the three details appended to the description (not pinned down by the callers: name, card, device).</summary>
    internal static class InstanceHolder1403 { internal static string Invoke(AccessLogEntry entry) => entry.Name; }
    internal static class StaticHolder044 { internal static string Invoke(AccessLogEntry entry) => entry.CardNr; }
    internal static class SingletonHolder1328 { internal static string Invoke(AccessLogEntry entry) => entry.DeviceName; }

    /// <summary>Call proxy: LiftAccessEvent.Floor.</summary>
    internal static partial class SharedHolder060 { internal static LiftFloor Invoke(LiftAccessEvent e) => e.Floor; }

    /// <summary>Call proxy: LiftAccessEvent.Car.</summary>
    internal static class SingletonHolder0937 { internal static LiftCar Invoke(LiftAccessEvent e) => e.Car; }

    /// <summary>Call proxy: settings.ReviewLogger_EnableAccessEvents ("Log Access Events").</summary>
    internal static class SingletonHolder05113 { internal static bool Invoke(VeldadexElevatorIntegrationServiceSettings s) => s.ReviewLogger_EnableAccessEvents; }

    /// <summary>Call proxy: settings.ReviewLogger_EnableNonIRUserActivities (events of persons with no user).</summary>
    internal static class SingletonHolder474 { internal static bool Invoke(VeldadexElevatorIntegrationServiceSettings s) => s.ReviewLogger_EnableNonIRUserActivities; }

    /// <summary>Call proxy: HashSet&lt;string&gt;.Contains.</summary>
    internal static class SingletonHolder1247 { internal static bool Invoke(HashSet<string> set, string key) => set.Contains(key); }

    /// <summary>Call proxy: string.IsNullOrEmpty.</summary>
    internal static partial class SingletonHolder11911 { internal static bool Call(string value) => string.IsNullOrEmpty(value); }

    /// <summary>Call proxy: new string(char[]).</summary>
    internal static class SingletonHolder0538 { internal static string Call(char[] chars) => new string(chars); }

    /// <summary>Call proxy: char equality.</summary>
    internal static class Holder1223 { internal static bool Call(ref char ch, char other) => ch == other; }

    /// <summary>Call proxies of the deferred review fill: actor, the entry's device (not pinned down: Object1), time, transition, level.</summary>
    internal static class StateHolder032 { internal static Actor Invoke(LiftAccessEvent e) => e.Actor; }
    internal static partial class PebbleHandle { internal static void Invoke(ReviewBuilder b, Actor actor) => b.Actor = actor; }
    internal static class Sentinel006 { internal static string Call(AccessLogEntry entry) => entry.DeviceAddress; }
    internal static partial class ValueHolder138 { internal static void Invoke(ReviewBuilder b, object value) => b.Object1 = value; }
    internal static class InstanceHolder0864 { internal static DateTimeOffset Invoke(AccessLogEntry entry) => entry.LogDate; }
    internal static partial class InstanceHolder1059 { internal static void Invoke(ReviewBuilder b, DateTimeOffset? time) => b.TimeGenerated = time; }
    internal static partial class SharedHolder113 { internal static void Invoke(ReviewBuilder b, ReviewBase.Transitions t) => b.Transition = t; }
    internal static partial class InstanceHolder0074 { internal static void Invoke(ReviewBuilder b, ReviewBase.Levels level) => b.Level = level; }
}
