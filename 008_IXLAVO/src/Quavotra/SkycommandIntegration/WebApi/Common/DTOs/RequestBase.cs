namespace IXLAVO.Quavotra.SkycommandIntegration.WebApi.Common.DTOs
{
    public abstract class RequestBase<T> where T : ResponseBase
    {
        protected RequestBase() { }
    }
}
