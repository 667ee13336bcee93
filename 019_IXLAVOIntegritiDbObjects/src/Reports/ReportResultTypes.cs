namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// Result row type named by advanced custom reports, whose rows come from their own code.
    /// </summary>
    public class DummyReportResultObject
    {
    }

    /// <summary>
    /// Result row type of the permissions report.
    /// </summary>
    public class PermissionsReportResult
    {
    }

    /// <summary>
    /// Result row type of the time on site report.
    /// </summary>
    public class TimeOnSiteReportResult
    {
    }

    /// <summary>
    /// Result row type of the time on site report when it summarises by day.
    /// </summary>
    public class TimeOnSiteSummaryResult
    {
    }
}
