/*
 * Builds an ActionInvocation from an InvokeActionRequest using a session the caller supplies;
 * Startup registers it as transient.
 */
using IXLAVO.ORM;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public interface IActionInvokingService
    {
        ActionInvocation BuildActionInvocationFromRequest(InvokeActionRequest webRequest, ISession session);
    }
}
