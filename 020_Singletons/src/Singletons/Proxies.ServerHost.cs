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

namespace Singletons
{
    /// <summary>Call proxy: the name the service context reports, read from the driver configuration (its database).
    /// The callers do not pin down which part of the configuration; the database (initial catalog) is taken.</summary>
    internal static class ValueHolder70 { internal static string Invoke(IXLAVO.ORM.Driver.DriverConfiguration configuration) => configuration.GetInitialCatalog(); }

    /// <summary>Call proxy: IServiceContext.ConfigureDriver takes the arguments of the driver helper's BackupDatabase
    /// (file, initialise, differential, media name, media description, set description), which the backup task calls.</summary>
    internal static class EmberHandle
    {
        internal static void Invoke(IXLAVO.ORM.Driver.DriverConfiguration configuration, string fileLocation, bool initialiseFile, bool differentialBackup, string mediaName, string mediaDesc, string setDesc)
            => configuration.Helper.BackupDatabase(fileLocation, initialiseFile, differentialBackup, mediaName, mediaDesc, setDesc);
    }
}
