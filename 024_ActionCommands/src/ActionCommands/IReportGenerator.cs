/*
 * Report job that callers start or cancel; it delivers its generated report result through the
 * ReportGenerated event.
 */
using System;
using IXLAVO.Integriti.WebInterface.Controllers;

namespace ActionCommands
{
    public interface IReportGenerator
    {
        event EventHandler<WIReportController.GenerateReportResult> ReportGenerated;
        void Start();
        void Cancel();
    }
}
