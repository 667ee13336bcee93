namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides footage exporting.
    /// </summary>
    public interface IExportCCTVFootage
    {
        /// <summary>
        /// Exports the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        ExportCCTVFootageResult Export(ExportCCTVFootageRequest request);
    }
}
