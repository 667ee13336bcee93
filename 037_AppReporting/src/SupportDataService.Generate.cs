using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using IXLAVO.Integriti.SharedTypes.SupportData;
using IXLAVO.Logging;

namespace App.Reporting
{
    public sealed partial class SupportDataService
    {
        /// <summary>
        /// The server's part of the support data: the summary the client completes, and the
        /// server's log files written from a day before to a day after the issue, zipped.
        /// </summary>
        public GetSupportDataSummaryResult GenerateSupportData(DateTimeOffset issueTime)
        {
            var filter = new DateRangeFilter { Service = this, StartTime = issueTime.AddDays(-1), EndTime = issueTime.AddDays(1) };
            filter.Matcher = filter.IsInDateRange;

            using (var buffer = new MemoryStream())
            {
                using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
                {
                    foreach (var logPath in Log.LogDirectories.Where(Directory.Exists))
                    {
                        foreach (var logFile in Directory.GetFiles(logPath).Where(filter.Matcher))
                        {
                            try
                            {
                                using (var source = new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                                using (var target = zip.CreateEntry(Path.GetFileName(logFile)).Open())
                                {
                                    source.CopyTo(target);
                                }
                            }
                            catch (IOException ex)
                            {
                                Log.WriteException(LogLevel.WARN, ex, "GenerateSupportData: could not read log file {0}", logFile);
                            }
                        }
                    }
                }

                return new GetSupportDataSummaryResult
                {
                    SupportDataSummary = new SupportDataSummary(),
                    ServerLogs = buffer.ToArray(),
                };
            }
        }
    }
}
