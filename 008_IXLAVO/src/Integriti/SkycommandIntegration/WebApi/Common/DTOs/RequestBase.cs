/*
 * Every request derives from this and names its ResponseBase reply type as T.
 */
namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    public abstract class RequestBase<T> where T : ResponseBase
    {
        protected RequestBase() { }
    }
}
