/*
 * Receives the status and text reported through SkycommandStatusController.
 */
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server
{
    public interface IServiceStatusReflector
    {
        void SetStatusText(EServiceStatus status, string statusText);
    }
}
