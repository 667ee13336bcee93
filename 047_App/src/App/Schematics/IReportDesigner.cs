namespace App.Schematics
{ 
    using System.Windows.Forms; 
    using IXLAVO.Integriti; 
    using IXLAVO.Integriti.DbObjects.Reports;

    /// <summary>
    /// Common interface for a report viewer form
    /// </summary>
    public interface IReportDesigner
    {
        void OpenReport(ReportDefinition reportDefinition);  

        void Show(IWin32Window owner);
    }
}
