using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Allows a plugin that is performing licence plate recognition to notify the 
    /// plugin host (IntegriTI) with a snapshot of the licence plate recognition
    /// event happening at the given camera.
    /// </summary>
    public interface ILicencePlateRecognitionWithSnapshotInterface : ILicencePlateRecognitionInterface
    {
        /// <summary>
        /// Licences the plate recognised.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="plate">The LPR.</param>
        /// <param name="snapshot">bmp snapshot of plate taken from LPR camera.</param>
        /// <returns>True if the plugin host supports snapshot notification</returns>
        bool LicencePlateRecognised(DeviceInfo camera, string plate, EventSnapshot snapshot);
    }
}
