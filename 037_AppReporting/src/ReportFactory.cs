/*
 * Builds report objects for the reporting service: each public method wraps the settings or
 * definition it receives in a matching report type, and only definition-based reports are stamped
 * with the operator from the current operator context.
 */
using IXLAVO.Integriti.Reports;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.RPC;



namespace App.Reporting
{
    public sealed partial class ReportFactory : IReportingServices, IRPCInterface
    {
        public IReport CreateHumanReadablePanelExportReport( HumanReadableReportSettings settings )
        {
            return new EntityReport( settings );
        }

        public IReport CreateReport( IXLAVO.Integriti.DbObjects.Reports.ReportDefinition definition )
        {
            ReportRunnerBase report = CreateReportRunner( definition );
            // Records on the runner the operator who is current when it is created; none of the
            // other create methods set an operator.
            report.OperatorToRunAs = OperatorContext2.OperatorContext.CurrentOperator;
            return report;
        }

        public IReport CreateAlarmTransmissionReport( IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport settings )
        {
            return new CidCommissioningReportRunner( settings );
        }

        public IReport CreateListContentsReport( IXLAVO.Integriti.DbObjects.Reports.ListContentsReport settings )
        {
            return new ListContentsReportRunner( settings );
        }
    }
}
