using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// Implemented by integration controls as an alternative to IIntegrationControl
    /// that allows the integriti API to be passed to the control
    /// </summary>
    public interface IIntegritiIntegrationControl
    {
        /// <summary>
        /// Passes the Integriti API to the control. This is the alternative to IIntegrationControl
        /// for controls that need the API.
        /// </summary>
        void AssignIntegritiAPI(IApi integritiAPI);
    }
}
