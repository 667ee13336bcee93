using IXLAVO.ORM.Criteria;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// Options of the alarm communications commissioning report
    /// (IReportingServices.CreateAlarmTransmissionReport): the dialler format to decode and the
    /// areas to include.
    /// </summary>
    public class AlarmCommsCommissioningReport
    {
        public CommsTask.DiallerFormat Format { get; set; }

        public FilterExpression AreaFilter { get; set; }
    }
}
