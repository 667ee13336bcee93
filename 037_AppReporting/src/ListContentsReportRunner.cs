using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Util;

namespace App.Reporting
{
    /// <summary>
    /// List contents report: one row per entry of each list (of the report's list type) matching the list filter.
    /// </summary>
    internal sealed class ListContentsReportRunner : ReportRunnerBase
    {
        private readonly ListContentsReport _report;

        public ListContentsReportRunner(ListContentsReport report)
        {
            _report = report;
        }

        protected override ReportTypes ReportType => ReportTypes.ListContentsReport;

        internal override void ExecuteReport()
        {
            using (var session = CreateOperatorSession())
            {
                using (BeginReportTransaction(session, _report.DatabaseTransactionLevel))
                {
                    ReportProgressStep(1, 2, TS.Translate("Loading Lists"));
                    var lists = session.CreateQuery(_report.ListType).Where(_report.ListFilter).List();

                    ReportProgressStep(2, 2, TS.Translate("Reading List Contents"));
                    var results = new List<ListContentsReportResult>();
                    foreach (GlobalEntity list in lists)
                    {
                        foreach (var entry in ((IListEntity)list).Items)
                        {
                            if (_report.MaxResultRows > 0 && results.Count >= _report.MaxResultRows)
                                break;
                            results.Add(new ListContentsReportResult { List = list, Entity = entry as ControllerEntity });
                        }
                    }

                    ProcessResultsInBatches(results, ClampBatchSize(_report.ResultBatchSize, results.Count));
                }
            }
        }
    }
}
