using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

namespace Singletons
{
    /// <summary>
    /// The client's side of the server's licensing services.
    /// </summary>
    public partial class IContactReader
    {
        private readonly ILicensingServices licensingServices;

        public IContactReader(ILicensingServices licensingServices)
        {
            this.licensingServices = licensingServices;
        }

        // The server throws when the installation is not activated.
        public void Validate()
        {
            licensingServices.EnsureActivated();
        }
    }
}
