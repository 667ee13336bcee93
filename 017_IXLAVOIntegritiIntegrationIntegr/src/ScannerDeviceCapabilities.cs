/*
 * Lists a scanner's document types as named tuples pairing a string with an untyped value.
 */
using IXLAVO.Integriti.DbObjects;

using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class ScannerDeviceCapabilities
    {
        public List<(string TypeName, object IdDocumentType)> DocumentTypes { get; set; }
    }
}
