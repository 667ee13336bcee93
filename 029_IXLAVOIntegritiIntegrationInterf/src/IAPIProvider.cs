using System;
using System.Windows.Forms;
using System.Net.Sockets;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// A reference to an object that provides custom functionality for the desired IntegrationType
    /// </summary>
    public interface IAPIProvider
    {
        /// <summary>
        /// Returns an API object
        /// </summary>
        /// <param name="deviceId">The guid of the device we want the API for</param>
        /// <returns>Returns an object, whose type depends upon the requested deviceId argument</returns>
        object GetAPI(Guid deviceId);
    }
}
