/*
 * Declares the WCF contract for sending data strings to a camera; because it inherits IVersion, a
 * client proxy for it also exposes GetVersion.
 */
using System;
using System.ServiceModel;
using Ixdalin.Vms.SDK.WcfServicesAccess.SharedItems;

namespace Ixdalin.Vms.SDK.WcfServicesAccess.DeviceControlService
{
    [ServiceContract(Name = "IDeviceControlService",
                            Namespace = "http://www.boschsecurity.com/Vms/DeviceControl/2013/11")]
    interface IDeviceControlService : IVersion
    {
        #region Service operations

        #region Serve-data
        /// <summary>
        /// The listed fault contracts are the typed faults a client can catch from this call; it is
        /// not marked one-way, so the caller waits for the reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(InvalidArgumentFault))]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(DeviceControlFault))]
        void SendCameraData(Guid cameraEntityId,
                            string applicationId,
                            DateTime dateTimeUtc,
                            String[] dataStrings,
                            AuthorizationContext authContext);
        #endregion
        #endregion
    }
}
