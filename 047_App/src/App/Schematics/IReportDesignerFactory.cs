/*
 * Creates report designers, each of which can open a report definition and be shown over an owner
 * window.
 */
namespace App.Schematics
{
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.Reports;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraRichEdit;

    public interface IReportDesignerFactory
    {
        IReportDesigner CreateReportDesigner();
    }
}
