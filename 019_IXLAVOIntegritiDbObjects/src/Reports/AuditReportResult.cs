namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// Report row of the audit report: one audit record.
    /// </summary>
    public class AuditReportResult
    {
        public AuditRecord AuditRecord { get; set; }
    }
}
