/*
 * Acts as an OWIN gate in front of the rest of the pipeline. Each request goes to the next
 * component only if it passes two checks: the remote-address check and the header-key check.
 * Otherwise the middleware sets status 403 and completes without calling onward. All settings are
 * fixed at construction.
 */
using Microsoft.Owin;
using Owin;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Middlewares
{
    public class IncomingClientAgentLock : OwinMiddleware
    {
        public IncomingClientAgentLock(OwinMiddleware next, bool allowNonLoopbackRequests, bool bEnableClientAgentKey, string presetClientAgentKey) : base(next)
        {
            this.pAllowNonLoopbackRequests= allowNonLoopbackRequests;
            this.pbEnableClientAgentKey = bEnableClientAgentKey;
            this.pPresetClientAgentKey = presetClientAgentKey;
        }

        bool pAllowNonLoopbackRequests;
        bool pbEnableClientAgentKey;
        string pPresetClientAgentKey;

        public override Task Invoke(IOwinContext context)
        {
            if (CheckAuthorizationHeader(context.Request))
            {
                return Next.Invoke(context);
            }

            context.Response.StatusCode = 403;

            // The request ends here with the 403 already set, since the next component is never
            // invoked.
            return Task.FromResult(false);
        }

        private bool CheckAuthorizationHeader(IOwinRequest request)
        {
            if (pAllowNonLoopbackRequests == false)
            {
                // IPAddress.Parse throws when RemoteIpAddress is null or unparseable, so such a
                // request surfaces an exception rather than a 403.
                IPAddress requestIp = IPAddress.Parse(request.RemoteIpAddress);

                bool isLoopback = IPAddress.IsLoopback(requestIp);

                if (isLoopback == false)
                    return false;
            }

            if (pbEnableClientAgentKey)
            {
                string authDataKey = request.Headers["ClientAgentLock"];

                // String != is ordinal and case-sensitive. A request without the header yields
                // null, which matches only a null preset key.
                if (authDataKey != pPresetClientAgentKey)
                    return false;
            }

            return true;
        }
    }
}
