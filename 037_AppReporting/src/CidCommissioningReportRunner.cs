using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using Singletons;

namespace App.Reporting
{
    /// <summary>
    /// Alarm communications commissioning report: one row per input of each area matching the area
    /// filter, with the Contact ID code, group and point the IP alarm transmission reports it with
    /// (InputAddressMapper, as ReviewMonitor uses it; the point by the Integriti OEM map).
    /// </summary>
    internal sealed class CidCommissioningReportRunner : ReportRunnerBase
    {
        private readonly AlarmCommsCommissioningReport _report;

        public CidCommissioningReportRunner(AlarmCommsCommissioningReport report)
        {
            _report = report;
        }

        protected override ReportTypes ReportType => ReportTypes.AlarmReporting;

        internal override void ExecuteReport()
        {
            using (var session = CreateOperatorSession())
            {
                using (BeginReportTransaction(session, _report.DatabaseTransactionLevel))
                {
                    ReportProgressStep(1, 2, TS.Translate("Loading Areas"));
                    var areas = session.CreateQuery<Area>().Where(_report.AreaFilter).List();

                    ReportProgressStep(2, 2, TS.Translate("Loading Area Inputs"));
                    var assignments = session.CreateQuery<RefInputArea>()
                        .Where(Filter.AnyOf("Area.ID", areas.Select(a => a.ID).ToList())).List();

                    var results = new List<CIDCommissioningReportResult>();
                    foreach (var assignment in assignments)
                    {
                        if (assignment.Input == null || assignment.Area == null)
                            continue;
                        results.Add(new CIDCommissioningReportResult
                        {
                            Area = assignment.Area,
                            Input = assignment.Input,
                            ProcessGroup = assignment.ProcessGroup,
                            ClientCode = assignment.Area.Client_Code,
                            Code = InputAddressMapper.GetAddress(assignment.Input, assignment.ProcessGroup).ToString("000"),
                            Group = InputAddressMapper.GetCidCode(CommsTask.CIDMapType.Standard, assignment.Area, assignment.Input).ToString("00"),
                            Point = InputAddressMapper.ResolveCidAddress(CommsTask.CIDMapType.CIDMapIntegritiOEM, assignment.Input).ToString("000")
                        });
                    }

                    ProcessResultsInBatches(results, ClampBatchSize(_report.ResultBatchSize, results.Count));
                }
            }
        }
    }
}
