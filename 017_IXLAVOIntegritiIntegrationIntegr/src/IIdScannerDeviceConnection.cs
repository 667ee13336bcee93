using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.Linq;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// A device connection that can also read ID documents. Callers can check the scanner
    /// capabilities before requesting a scan.
    /// </summary>
    public interface IIdScannerDeviceConnection : IDeviceConnection
    {
        /// <summary>
        /// Get the capabilities of the scanner hardware
        /// </summary>
        /// <returns></returns>
        ScannerDeviceCapabilities GetScannerCapabilities();
        /// <summary>
        /// Request an id scan from a device and return the <see cref="ScanIdRequestResult"/> information
        /// </summary>
        /// <param name="requestParams"></param>
        /// <returns></returns>
        ScanIdRequestResult GetDataFromIdScanner(ScanIdRequestParams requestParams);
    }
}
