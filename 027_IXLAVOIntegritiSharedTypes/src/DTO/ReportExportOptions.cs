namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>Export settings of a report run by the web interface or a scheduled report task.</summary>
    public class ReportExportOptions
    {
        /// <summary>The file format a report is exported to.</summary>
        public enum ReportExportTypes
        {
            Pdf,
            Csv,
            CsvEncrypt,
            Html,
            Image,
            Mht,
            Rtf,
            Text,
            Xls,
            Xlsx
        }
    }
}
