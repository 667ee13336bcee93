using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// An interface to allow a plugin to communicate license plate recognition events.
    /// </summary>
    public interface ILicencePlateRecognitionProvider
    {
        /// <summary>
        /// Initialises the LPR infrastructure provided by the plugin host.
        /// </summary>
        /// <param name="lprInterface">The LPR interface.</param>
        void InitialiseLPR(ILicencePlateRecognitionInterface lprInterface);
    }
}
