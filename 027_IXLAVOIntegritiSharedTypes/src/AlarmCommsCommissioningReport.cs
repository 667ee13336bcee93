using IXLAVO.ORM.Criteria;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// Options of the alarm communications commissioning report
    /// (IReportingServices.CreateAlarmTransmissionReport): the dialler format to decode and the
    /// areas to include.
    /// </summary>
    public class AlarmCommsCommissioningReport : ReportConfiguration
    {
        public override ReportTypes Type => ReportTypes.AlarmReporting;

        public override System.Type ReportResultDataType => typeof(CIDCommissioningReportResult);

        public CommsTask.DiallerFormat Format { get; set; }

        public FilterExpression AreaFilter { get; set; }
    }

    /// <summary>
    /// One row of the commissioning report: an input of an area with the alarm code it reports.
    /// </summary>
    public class CIDCommissioningReportResult
    {
        public Area Area { get; set; }
        public string ClientCode { get; set; }
        public string Code { get; set; }
        public string Group { get; set; }
        public string Point { get; set; }
        public ProcessGroup ProcessGroup { get; set; }
        public Input Input { get; set; }
    }
}
