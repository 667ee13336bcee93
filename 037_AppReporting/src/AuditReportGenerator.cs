/*
 * Runs an audit report inside an operator session and a report transaction. It first queries only
 * the ids of audit records that match the configured filter and caps them at MaxResultRows if
 * needed. It then loads the full records batch by batch and passes each batch to progress
 * reporting as AuditReportResult objects. The start and end dates found in the filter are added as
 * global report parameters before any batch is sent, and ReportCompletion is signalled after the
 * last batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Reporting
{
    internal sealed class AuditReportGenerator : ReportRunnerBase
    {
        private readonly AuditReport m_ReportConfiguration;

        public AuditReportGenerator(AuditReport reportConfiguration)
        {
            m_ReportConfiguration = reportConfiguration;
        }

        protected override ReportTypes ReportType => ReportTypes.AuditReport;

        internal override void ExecuteReport()
        {
            using (ISession session = CreateOperatorSession())
            {
                using (BeginReportTransaction(session, m_ReportConfiguration.DatabaseTransactionLevel))
                {
                    ReportProgressStep(0, 1, "Building Query");

                    // Projecting only the Id column means counting and capping work on ids alone;
                    // the full records are loaded per batch further down.
                    var auditResults = session.CreateQuery<AuditRecord>()
                        .Where(m_ReportConfiguration.AuditFilter)
                        .Project(new[] { "Id" })
                        .Cast<long>();

                    // Limit the result rows
                    if (m_ReportConfiguration.MaxResultRows > 0)
                        if (auditResults.Count() > m_ReportConfiguration.MaxResultRows)
                        {
                            Log.Write(LogLevel.Warning, "The amount of records for the audit report {0} exceeded the max allowed result rows. Only the first {1} will be included.", m_ReportConfiguration, m_ReportConfiguration.MaxResultRows);
                            // Example: with MaxResultRows 2000 and 5000 matching ids, only the
                            // first 2000 ids are kept. A value of 0 or less skips the cap
                            // entirely.
                            auditResults = auditResults.Take(m_ReportConfiguration.MaxResultRows);
                        }

                    // This runs before any batch is reported, so the date parameters are already
                    // added when the first data step is sent.
                    ExtractDatePeriodAndApplyToReportParameters(m_ReportConfiguration.AuditFilter);

                    int totalCount = auditResults.Count();
                    int i = 0;

                    ReportProgressStep(0, totalCount, "Retrieving and evaluating audits");
                    // SplitEnumerable is called with 1000, and each batch it yields is loaded with
                    // one AnyOf query on Id.
                    foreach (var newArr in Misc.SplitEnumerable(auditResults, 1000))
                    {
                        // Retrive our audit
                        var allAudits = session.CreateQuery<AuditRecord>().Where(Filter.AnyOf("Id", newArr)).List();
                        // i grows by each batch's id count, so the last progress step reports
                        // totalCount out of totalCount.
                        i += newArr.Count();

                        // Create results from our audits
                        var reportResults = new List<AuditReportResult>();
                        foreach (var auditRecord in allAudits)
                        {
                            reportResults.Add(new AuditReportResult { AuditRecord = auditRecord });
                        }
                        // Send our report results to the event. The report results will be converted to rows inside for the consumers
                        ReportProgressStepWithData(i, totalCount, TS.TranslateFS("Retrieved and processed {0}/{1} records", i, totalCount), reportResults);
                    }

                    ReportCompletion();
                }
            }
        }

        private void ExtractDatePeriodAndApplyToReportParameters(FilterExpression filter)
        {
            // The visitor searches the filter for the two named date fields. Its StartTime and
            // EndTime are offsets, and only their DateTime part is passed on.
            var visitor = new Singletons.DateRangeExtractor(new[] { "DATE_FIELD_START", "DATE_FIELD_END" });
            filter.Accept(visitor);
            AddGlobalParameter(ReportDefinition.rp_StartDate, visitor.StartTime.DateTime);
            AddGlobalParameter(ReportDefinition.rp_EndDate, visitor.EndTime.DateTime);
        }
    }
}
