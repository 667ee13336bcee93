using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon;
using Scheduling;

namespace Singletons
{
    // Call proxies used by ServerHost; each makes the one call its callers show.
    internal static class SingletonHolder33 { internal static void Invoke(Api api, Operator op) => api.AssignOperator(op); }

    // The three result/response pairs below are taken in the order the response message's
    // constructor takes its values (lines, path, time); ServerHost's calls do not name them.
    internal static class InstanceHolder815 { internal static void Invoke(FileScanResult result, int value) => result.NumLines = value; }
    internal static class DefaultHolder034 { internal static int Invoke(SchedulerReportResponseMessage response) => response.NumLines; }
    internal static class SingletonHolder336 { internal static void Invoke(FileScanResult result, string value) => result.Path = value; }
    internal static class DefaultHolder138 { internal static string Invoke(SchedulerReportResponseMessage response) => response.Path; }
    internal static class SingletonHolder215 { internal static void Invoke(FileScanResult result, int value) => result.TimeTaken = value; }
    internal static class SingletonHolder0653 { internal static int Invoke(SchedulerReportResponseMessage response) => response.TimeTaken; }
}
