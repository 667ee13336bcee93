/*
 * Callback, passed to plugins via InitialiseLPR, for reporting plate text read at a camera.
 */
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    public interface ILicencePlateRecognitionInterface
    {
        bool LicencePlateRecognised(DeviceInfo camera, string plate);
    }
}
