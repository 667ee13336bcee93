/*
 * Runs a scheduled report task. The save-directory template is resolved against the task context,
 * the report is produced through the scheduler environment singleton, and the output file can be
 * attached to the context for email. The password is serialized only in encrypted form as
 * EncryptedPassword, and Password and UIPassword are excluded from XML and route through it.
 * TaskExecutionTimeout wraps the serialized millisecond field and clamps it when read.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util;
using Scheduling;
using static IXLAVO.Integriti.Scheduler.Actions.StringEncryption;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    public class ExecuteReportTaskAction : TaskAction
    {
        /// <summary>
        /// Serialized raw value, defaulting to 300000 ms (five minutes). Read it through
        /// TaskExecutionTimeout, which applies the fallback and the lower bound.
        /// </summary>
        public int TaskExecutionTimeoutMS { get; set; } = 5 * 60 * 1000;

        public ExecuteReportTaskAction()
        {
        }

        [IRDescription("Report To Execute")]
        public Guid ReportToRunId { get; set; }

        public string XmlExportOptions { get; set; }

        [XmlIgnore]
        public string Password
        {
            // Decrypts with the static key, and if decryption fails the stored text is returned as
            // it stands.
            get => EncryptedPassword.DecryptString(StaticStringKey, out var p) ? p : EncryptedPassword;
            set => EncryptedPassword = value.EncryptString(StaticStringKey);
        }

        [XmlIgnore]
        public string UIPassword
        {
            get => !string.IsNullOrEmpty(EncryptedPassword) ? "(Not Set)" : "";
            set => Password = value;
        }

        public string EncryptedPassword { get; set; }

        public bool ExportToEncryptedZip { get; set; }

        public string PrinterName { get; set; }

        public ReportExportOptions.ReportExportTypes ExportFormat { get; set; }

        public string SaveDirectory { get; set; }

        public bool SaveToDisk { get; set; }

        public bool SendAsEmail { get; set; }

        public bool Print { get; set; }

        public bool SkipIfReportEmpty { get; set; }

        [XmlIgnore]
        public TimeSpan TaskExecutionTimeout
        {
            get
            {
                // Zero or negative falls back to five minutes, and anything under 30 seconds is
                // raised to 30 s. For example, 10000 ms gives 00:00:30, 0 gives 00:05:00, and
                // 120000 ms stays 00:02:00.
                var timeout = TaskExecutionTimeoutMS <= 0
                    ? 5 * 60 * 1000
                    : TaskExecutionTimeoutMS;
                return TimeSpan.FromMilliseconds(Math.Max(30 * 1000, timeout));
            }
            // Stores whole milliseconds. The clamp is applied only on read, so the raw field can
            // hold values below 30 s.
            set => TaskExecutionTimeoutMS = (int)value.TotalMilliseconds;
        }

        public override TaskActionType ActionType => TaskActionType.ExecuteReport;

        public override bool Execute(ContextBase context)
        {
            // SaveDirectory is replaced by its formatted value before scheduling, so
            // ScheduleReportTask sees the resolved path rather than the placeholders.
            var formatString = new FormatStringConverter(context, SaveDirectory);
            SaveDirectory = formatString.GetValue();

            var report = SchedulerService.Instance.SchedulerEnvironment.ScheduleReportTask(this);
            if (SendAsEmail)
            {
                if (!string.IsNullOrEmpty(report.Path))
                {
                    if (File.Exists(report.Path))
                    {
                        // An empty report (NumLines 0) is attached only when SkipIfReportEmpty is
                        // false, and the file must also exist on disk.
                        if (report.NumLines > 0 || !SkipIfReportEmpty)
                        {
                            context.Attachments.Add(new EmailAttachment(report.Path, File.ReadAllBytes(report.Path)));
                        }
                    }
                }
            }

            // Success depends only on a path being produced, so skipping the attachment for an
            // empty report still counts as success.
            return report.Path != null;
        }

        /// <summary>
        /// True when the path holds format tokens ({...}) that the context fills in.
        /// </summary>
        private static bool ReportExportContainsFormatting(string path)
        {
            return path.Contains("{") && path.Contains("}");
        }

        public override string ActionTypeName()
        {
            return "Execute Report".Translate();
        }

        public override string ToString()
        {
            var sb = new StringBuilder(255);
            // This branch also covers Print when saving or emailing, while the else branch handles
            // a print-only task.
            if (SaveToDisk || SendAsEmail)
            {
                sb.Append("> {0} ".Translate(ReportToRunId));
                if (ExportToEncryptedZip)
                {
                    if (Password != "")
                    {
                        sb.Append("encrypted ".Translate());
                    }
                }

                if (SaveToDisk)
                {
                    var path = SaveDirectory;
                    if (!string.IsNullOrEmpty(SaveDirectory))
                    {
                        if (ReportExportContainsFormatting(SaveDirectory))
                        {
                            // Formats with no context, so the summary shows the directory as the
                            // converter resolves it without task data.
                            path = (new FormatStringConverter(null, SaveDirectory).GetValue());
                        }
                    }

                    sb.Append("exported to '{0}' ".Translate(path));
                }

                if (SendAsEmail)
                {
                    sb.Append("emailed to {0} ".Translate());
                }

                if (Print)
                {
                    sb.Append("printed ".Translate(PrinterName));
                }
            }
            else if (Print)
            {
                sb.Append("> {0} printed ".Translate(PrinterName));
            }

            return sb.ToString();
        }
    }
}
