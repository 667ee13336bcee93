using System;
using IXLAVO.Integriti.DbObjects.Reports;

namespace App.Reporting
{
    public sealed partial class ReportFactory
    {
        /// <summary>
        /// Builds (does not run) the runner for a stored report from the type of its configuration.
        /// Report types with no runner on this server are refused.
        /// </summary>
        public static ReportRunnerBase CreateReportRunner(ReportDefinition definition)
        {
            switch (definition.Configuration)
            {
                case FilteredDataReport filteredData:
                    return new FilteredDataReportRunner(filteredData);
                case MusterReportConfiguration muster:
                    return new MusterReport(muster);
                case AuditReport audit:
                    return new AuditReportGenerator(audit);
                case CardHistoryReport cardHistory:
                    return new CardHistoryReportGenerator(cardHistory);
                case ContactTraceReport contactTrace:
                    return new ContactTraceReportGenerator(contactTrace);
                case AdvancedCustomReport advancedCustom:
                    return new AdvancedCustomReportType(advancedCustom);
                case ListContentsReport listContents:
                    return new ListContentsReportRunner(listContents);
                case AlarmCommsCommissioningReport alarmComms:
                    return new CidCommissioningReportRunner(alarmComms);
                default:
                    throw new NotSupportedException(string.Format("Report type {0} is not supported", definition.ReportType));
            }
        }
    }
}
