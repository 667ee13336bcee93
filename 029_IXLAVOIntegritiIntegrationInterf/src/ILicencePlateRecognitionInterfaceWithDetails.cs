/*
 * Adds a plate-recognition overload taking a single details object, beyond the snapshot callback.
 */
namespace IXLAVO.Integriti.Integration.Interface
{
    public interface ILicencePlateRecognitionInterfaceWithDetails : ILicencePlateRecognitionWithSnapshotInterface
    {
        bool LicencePlateRecognised(LicensePlateDetectedDetails details);
    }
}
