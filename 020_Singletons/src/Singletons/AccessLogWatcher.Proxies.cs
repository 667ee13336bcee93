using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;

namespace Singletons
{
    // Call proxies of AccessLogWatcher, each written from its call sites as the one call it hides.
    public partial class AccessLogWatcher
    {
        private static class InstanceHolder0838 { internal static RunningStates Invoke(AccessLogWatcher w) => w.RunningState; }
        private static class SingletonHolder1255 { internal static string Invoke(AccessLogWatcher w) => w.RunningStateInfo; }
        private static class StaticHolder029 { internal static void Invoke(AccessLogWatcher w, RunningStates state) => w.RunningState = state; }
        private static class InstanceHolder12013 { internal static void Invoke(AccessLogWatcher w, string info) => w.RunningStateInfo = info; }
        private static class SingletonHolder1106 { internal static string Invoke(string format, params object[] args) => string.Format(format, args); }
        private static class SingletonHolder0934 { internal static bool Invoke(string a, string b) => a != b; }
        private static class InstanceHolder0819 { internal static List<AccessLogEntryBase>.Enumerator Call(List<AccessLogEntryBase> list) => list.GetEnumerator(); }
        private static class Holder0025 { internal static List<AccessLogEntryBase> Call(AccessLogEventArgs2 args) => args.LogMaterials; }
        private static class PrinterQueue { internal static bool Invoke(ref List<AccessLogEntryBase>.Enumerator e) => e.MoveNext(); }
        private static class SingletonHolder141 { internal static AccessLogEntryBase Invoke(ref List<AccessLogEntryBase>.Enumerator e) => e.Current; }
        private static class Holder0012 { internal static void Call(LiftAccessContext c, Actor actor) => c.Actor = actor; }
        private static class SingletonHolder93 { internal static void Call(LiftAccessContext c, User user) => c.User = user; }
        private static class Holder0623 { internal static void Call(LiftAccessContext c, AccessLogEntryBase entry) => c.VeldadexLogEntry = entry; }
        private static class Holder0094 { internal static void Call(LiftAccessContext c, LiftFloor floor) => c.Floor = floor; }
        private static class InstanceHolder0559 { internal static void Call(LiftAccessContext c, LiftCar car) => c.Car = car; }
        private static class SingletonHolder0443
        {
            internal static int? Call(SessionOpenLogEntry e) => e.UserId;
            internal static int? Invoke(SessionOpenLogEntry e) => e.UserId;
        }
        private static class Sentinel025 { internal static bool Call(ConcurrentDictionary<int, SessionOpenLogEntry> map, int key, ref SessionOpenLogEntry value) => map.TryGetValue(key, out value); }
        private static class JadeToken { internal static ConcurrentDictionary<int, SessionOpenLogEntry> Call(VeldadexElevatorService2 s) => s.SessionIdToLogEntry; }
        private static class InstanceHolder11211 { internal static int Call(SessionCloseLogEntry e) => e.AccessSessionId; }
        private static class Sentinel108 { internal static bool Invoke(ref int? value) => value.HasValue; }
        private static class SingletonHolder12017 { internal static string Call(AccessLogEntryBase e) => e.GetArea(); }
        private static class SingletonHolder20 { internal static string Call(AccessLogEntryBase e) => e.GetLift(); }
        private static class Holder0023 { internal static int Invoke(SessionOpenLogEntry e) => e.AreaId; }
        private static class InstanceHolder090 { internal static int Invoke(SessionOpenLogEntry e) => e.TerminalId; }
        private static class SharedHolder1162 { internal static string Invoke(ref int value) => value.ToString(); }
        private static class SingletonHolder14015 { internal static bool Call(ConcurrentDictionary<string, LiftFloor> map, string key, ref LiftFloor value) => map.TryGetValue(key, out value); }
        private static class MarkerFc { internal static ConcurrentDictionary<string, LiftFloor> Call(VeldadexElevatorService2 s) => s.LiftFloorMap; }
        private static class SingletonHolder184 { internal static string Call(Veldadex1KElevatorIntegrationServiceSettings s) => s.VeldadexCF_TerminalId; }
        private static class Holder65 { internal static void Call(Review review, string source) => review.SourceName = source; }
        private static class SingletonHolder0766 { internal static string Call(VeldadexElevatorService2 s) => s.ServiceSettings.Name; }
        private static class SharedHolder113 { internal static void Call(ReviewBuilder b, ReviewBase.Transitions t) => b.Transition = t; }
        private static class SingletonHolder1082 { internal static void Call(ConcurrentDictionary<int, SessionOpenLogEntry> map) => map.Clear(); }
        private static class SingletonHolder69 { internal static Veldadex1KServiceData Call(VeldadexElevatorService2 s) => s.VeldadexServiceStatusData; }
        private static class YearlyCalendar { internal static DateTimeOffset Call(Veldadex1KServiceData d) => d.LastKnownLogEntryTimeStamp; }
        private static class StateHolder041 { internal static void Call(Veldadex1KServiceData d, DateTimeOffset value) => d.LastKnownLogEntryTimeStamp = value; }
        private static class Holder0063 { internal static bool Call(Veldadex1KServiceData d) => d.DidCleanShutdown; }
        private static class Holder1122 { internal static void Call(Veldadex1KServiceData d, bool value) => d.DidCleanShutdown = value; }
        private static class InstanceHolder142 { internal static bool Invoke(DateTimeOffset a, DateTimeOffset b) => a != b; }
        // The time since the last poll: the later time (second) less the earlier (first).
        private static class InstanceHolder1262 { internal static TimeSpan Invoke(DateTimeOffset from, DateTimeOffset to) => to - from; }
        private static class ServiceHolder091 { internal static DateTimeOffset Invoke() => DateTimeOffset.Now; }
        private static class InstanceHolder0638 { internal static double Invoke(ref TimeSpan span) => span.TotalDays; }
        private static class SingletonHolder0817 { internal static DateTimeOffset Invoke(ref DateTimeOffset time, double days) => time.AddDays(days); }
        private static class InstanceHolder132 { internal static List<AccessLogEntryBase> Call(Task<List<AccessLogEntryBase>> task) => TaskExtensions2.GetResult(task); }
        private static class StateHolder061 { internal static DateTimeOffset Invoke(DateTime time) => new DateTimeOffset(time); }
        private static class InstanceHolder0032 { internal static DateTime Call(AccessLogEntryBase e) => e.Time; }
        private static class InstanceHolder1372 { internal static void Call(AccessLogEventArgs2 args, List<AccessLogEntryBase> entries) => args.LogMaterials = entries; }
    }
}
