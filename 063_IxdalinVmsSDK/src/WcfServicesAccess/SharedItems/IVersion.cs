/*
 * Declares a WCF contract with one operation returning a System.Version, inherited by
 * IDeviceControlService.
 */
using System;
using System.ServiceModel;


namespace Ixdalin.Vms.SDK.WcfServicesAccess.SharedItems
{
    [ServiceContract(Name = "IVersion", Namespace = "http://www.boschsecurity.com/Vms/Shared/2013/11")]
    interface IVersion
    {
        #region Service operations 

        [OperationContract]
        Version GetVersion();
        
        #endregion
    }
}
