/*
 * Gives each OWIN request a stable ID. The first call stores a new GUID string in the environment,
 * and later calls return that stored value.
 */
using System;
using Microsoft.Owin;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Middlewares
{
    public static class OwinExtensions
    {
        public static string GetRequestId(this IOwinContext context)
        {
            if (!context.Environment.TryGetValue(StringTable.GetString(913), out var reqId)) context.Environment[StringTable.GetString(913)] = reqId = Guid.NewGuid().ToString();

            return reqId as string;
        }
    }
}
