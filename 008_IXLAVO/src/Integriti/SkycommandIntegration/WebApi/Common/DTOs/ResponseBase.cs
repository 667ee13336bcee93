/*
 * Declares an empty abstract base class whose only member is a protected, parameterless
 * constructor, so it can only be used by deriving from it.
 */
namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    public abstract class ResponseBase
    {
        protected ResponseBase() { }
    }
}
