/*
 * A Web API server whose extra method pushes a request straight through the configured handler
 * pipeline, without a network listener.
 */
namespace Singletons
{
    using System;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    using IXLAVO.Integriti.Common.Communication;

    using Microsoft.Owin;

    public class ApiHttpServer : System.Web.Http.HttpServer
    {
        public ApiHttpServer(System.Web.Http.HttpConfiguration configuration)
            : base(configuration)
        {
        }

        public async System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> DispatchRequestAsync(System.Net.Http.HttpRequestMessage request)
        {
            // No cancellation token is passed, so the call cannot be cancelled once started.
            return await this.SendAsync(request, default(CancellationToken));
        }
    }

}
