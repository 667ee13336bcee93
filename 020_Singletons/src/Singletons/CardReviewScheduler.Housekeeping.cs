/*
 * Housekeeping for the scheduler, in two parts: cleanup of stored data and health warnings.
 * Cleanup runs dialect-specific SQL and purges expired evidence rows together with their files.
 * The health checks look at server instances, fixed drives and database size. Each entry method
 * opens its own session with CreateSession and disposes it when done. Warnings go to the shared
 * WarningCache.Instance, where UpdateHealthWarning raises or refreshes a warning and
 * ClearHealthWarning removes it. A check that finds no problem therefore clears the warning an
 * earlier run raised.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.LinqProvider;
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        #region Client and Clear Data Maintenance
        
        
        /// <summary>
        /// Runs the two dialect statements in a fixed order, both in one session, and the second
        /// starts only after the first returns.
        /// </summary>
        private void ExecuteDatabaseStatements()
        {
            using (var session = CreateSession())
            {
                var clientClearSql = ProviderExtensions.ToDialect(session).ClearClientDataSql();
                session.ExecuteNonQuery(clientClearSql);
                
                var oldClientClearSql = ProviderExtensions.ToDialect(session).ClearOldClientDataSql();
                session.ExecuteNonQuery(oldClientClearSql);
            }
        }
        
               
        private void RunDatabaseCheck()
        {
            using (var session = CreateSession())
            {
                var clearSkycommandData = ProviderExtensions.ToDialect(session).ClearSkycommandData();
                session.ExecuteNonQuery(clearSkycommandData);
            }
        }
        
        
        private void PurgeExpiredEvidence()
        {
            using (var session = CreateSession())
            {
                // Items whose PreserveUntil is on or before 1 January 2000 are never selected, so
                // this purge skips them however old they are.
                var date = new DateTime(2000, 1, 1);
                var items = session.CreateLinqQuery<EvidenceItem>()
                    .Where(x => x.Protected == false && x.PreserveUntil < DateTime.UtcNow && x.PreserveUntil > date).ToList();

                // The group key is also the folder path, so owner "A" with sub-item "3" maps to
                // folder "A/3" and each item's file to "A/3/<Id>".
                var groupedItems=items.GroupBy(x => $"{x.Owner}/{x.OwnerSubItem}");

                foreach (var group in groupedItems)
                {
                    // When the folder is missing, the rows are still deleted but no file is
                    // touched, and the count is logged as an error.
                    if (!Directory.Exists(group.Key))
                    {
                        Log(LogLevel.Error, ServerCommonStrings.ClearEvidenceImagesInfoSimplified, group.Count(), group.Key);
                        foreach (var item in group)
                            session.Delete(item);

                        continue;
                    }

                    foreach (var item in group)
                    {
                        string imageFilePath = $"{item.Owner}/{item.OwnerSubItem}/{item.Id}";
                                                
                        // The row is deleted whether or not its file exists, so a missing file
                        // does not stop the purge.
                        if (File.Exists(imageFilePath))
                        {
                            File.Delete(imageFilePath);
                        }
                        
                        session.Delete(item);
                    }

                    Log(LogLevel.Warning, ServerCommonStrings.ClearEvidenceImagesInfo, group.Count(), @group.Key, group.Key);
                }
            }
        }
        
                
                
        #endregion

        #region System Health

        private void CheckServerHealth()
        {
            using (var session = CreateSession())
            {
                ReportServerHealth(session);
            }
        }

        private void CheckDriveSpace()
        {
            using (var session = CreateSession())
            {
                ReportDriveSpace(session);
            }
        }
                
        private void ReportServerHealth(ISession session)
        {
            try
            {
                foreach (var instance in session.CreateLinqQuery<ServerInstance>().ToList()) //ensure enumeration doesn't occur inside a foreach query
                {
                    // Every instance gets a high-priority Config warning. It is updated when the
                    // instance is not running and cleared otherwise, so a module that restarts
                    // loses its warning on the next check.
                    var health = instance.MakeHealthWarning(WarningType.Config);
                    health.SetPriorityNotification(WarningPriority.High);
                    var warning = health;
                    if (instance.IsNotRunning())
                    {
                        warning.SetDescription(string.Concat(Converter.Convert(instance.ServerType), " - ", instance.Location));
                        warning.SetDetail(string.Format(ServerCommonStrings.InternalServerModuleNotRunning, Converter.Convert(instance.ServerType), instance.Location, instance.Name));
                        WarningCache.Instance.UpdateHealthWarning(warning);
                        continue;
                    }

                    WarningCache.Instance.ClearHealthWarning(warning);
                }
            }
            catch(Exception ex)
            {
                Log(LogLevel.Error, ex, ServerCommonStrings.ErrorCreatingInstanceSystemWarning);
            }
        }
        
        private void ReportDriveSpace(ISession session)
        {
            try
            {
                // Only fixed drives are checked, and each one's warning is tied to this machine's
                // ServerInstance.
                var drives = DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.Fixed);
                foreach (var drive in drives)
                {
                    var detail = string.Format(ServerCommonStrings.DriveSpace, drive.RootDirectory, drive.DriveFormat);
                    RaiseUsageWarning(session, detail, drive.TotalSize, drive.AvailableFreeSpace, ServerInstance.ForMachine(MachineSettings.MachineId));                    
                }
            }
            catch (Exception ex)
            {
                Log(LogLevel.Error, ex, ServerCommonStrings.ErrorCreatingFileSystemWarning);
            }

            // This has its own try block so the database-size check still runs when drive
            // enumeration throws.
            try
            {
                CheckDatabaseSize(session);
            }
            catch(Exception ex)
            {
                Log(LogLevel.Error, ex, ServerCommonStrings.ErrorCreatingDatabaseSystemWarning);
            }
        }
        
        private void CheckDatabaseSize(ISession session)
        {
            // Returns early for PostgreSQL and for server versions below 11.0. If the version
            // string cannot be parsed, Version.Parse throws and the caller's catch logs it.
            if (context.DriverConfiguration.Provider == DriverConfiguration.ProvideType.PostgreSQL)
                return;

            if (Version.Parse(context.DriverConfiguration.Connection.Server.Version) < new Version(11, 0))
                return;

            // Reads the size through a separate session from the context, while warnings are still
            // raised through the caller's session.
            using (var dbSession = context.GetSession())
            {
                using (IDataReader reader = ProviderExtensions.ToDialect(dbSession).GetDatabaseSize(dbSession))
                {
                    while (reader.Read())
                    {
                            // Column 0 is the label (null becomes empty), column 1 the total size
                            // and column 2 the free space, in the order RaiseUsageWarning expects.
                            string detail=string.Format(ServerCommonStrings.DatabaseSpace, reader.IsDBNull(0) ? "" : reader.GetString(0));
                            RaiseUsageWarning(session, detail, reader.GetInt64(1), reader.GetInt64(2), null);
                    }
                }
            }
        }
        private void RaiseUsageWarning(ISession session, string description, long totalSpace, long freeSpace, ServerInstance confInstance)
        {
            // The percentage sets the priority. For example, 20 free of 1000 gives 2%, which is
            // High. 40 of 1000 gives 4%, which is Medium. 70 of 1000 gives 7%, which is Low. At
            // 10% or more the warning is cleared.
            double freePercent = ((double)freeSpace /(double)totalSpace) * 100;
            var health = confInstance.MakeHealthWarning(WarningType.Memory);
            // The description doubles as the identifier, so each drive or database keeps its own
            // warning in the cache.
            health.SetIdentifier(description);
            var warning = health;
            if (freePercent < 10)
            {
                if (freePercent < 2.50)
                    warning.SetPriorityNotification(WarningPriority.High);
                else if (freePercent < 5)
                    warning.SetPriorityNotification(WarningPriority.Medium);
                else
                    warning.SetPriorityNotification(WarningPriority.Low);

                warning.SetDescription(description);
                // Sizes are cast to ulong only for formatting the detail text.
                warning.SetDetail(string.Format(ServerCommonStrings.TheFollowingHasLessThan10FreeSpace, description, freePercent, (ulong)freeSpace, (ulong)totalSpace));
                WarningCache.Instance.UpdateHealthWarning(warning);
                return;
            }
            else if(warning != null)
                WarningCache.Instance.ClearHealthWarning(warning);
        }
        #endregion
    }
}
