/*
 * Generic base that ties each request type to its expected response type.
 */
namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    public abstract class RequestBase<T> where T : ResponseBase
    {
        protected RequestBase()
        {

        }
    }
}
