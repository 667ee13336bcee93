/*
 * Pairs a ScannerSystem with a document type; the constructor stores both without checks.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;


namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class ScanIdRequestParams
    {
        public ScanIdRequestParams(ScannerSystem parent, object documentType)
        {
            Parent = parent;
            DocumentType = documentType;
        }

        public ScannerSystem Parent { get; set; }

        /// <summary>
        /// Typed as object, like IdDocumentType in ScannerDeviceCapabilities, so that tuple value
        /// fits here unchanged.
        /// </summary>
        public object DocumentType { get; set; }

    }
}
