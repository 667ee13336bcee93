namespace IXLAVO.Quavotra.SkycommandIntegration.WebApi.Common.DTOs
{
    public abstract class ResponseBase
    {
        protected ResponseBase() { }
    }
}
