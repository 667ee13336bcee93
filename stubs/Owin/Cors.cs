// Stand-in for ASP.NET Web API CORS (Microsoft.AspNet.WebApi.Cors, System.Web.Cors), which no registry serves:
// a message handler that asks the policy provider and answers preflight requests and adds the allow headers.
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Cors;
using System.Web.Http.Cors;

namespace System.Web.Cors
{
    public class CorsPolicy
    {
        public bool AllowAnyHeader { get; set; }
        public bool AllowAnyMethod { get; set; }
        public bool AllowAnyOrigin { get; set; }
    }
}

namespace System.Web.Http.Cors
{
    public interface ICorsPolicyProvider
    {
        Task<CorsPolicy> GetCorsPolicyAsync(HttpRequestMessage request, CancellationToken cancellationToken);
    }

    class CorsMessageHandler : DelegatingHandler
    {
        readonly ICorsPolicyProvider _provider;

        public CorsMessageHandler(ICorsPolicyProvider provider)
        {
            _provider = provider;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!request.Headers.TryGetValues("Origin", out var origins))
                return await base.SendAsync(request, cancellationToken);

            var policy = await _provider.GetCorsPolicyAsync(request, cancellationToken) ?? new CorsPolicy();
            bool preflight = request.Method == HttpMethod.Options && request.Headers.Contains("Access-Control-Request-Method");
            if (preflight)
            {
                if (!policy.AllowAnyOrigin || !policy.AllowAnyMethod)
                    return request.CreateResponse(HttpStatusCode.BadRequest);
                var answer = request.CreateResponse(HttpStatusCode.OK);
                answer.Headers.Add("Access-Control-Allow-Origin", "*");
                answer.Headers.Add("Access-Control-Allow-Methods", request.Headers.GetValues("Access-Control-Request-Method"));
                if (policy.AllowAnyHeader && request.Headers.TryGetValues("Access-Control-Request-Headers", out var headers))
                    answer.Headers.Add("Access-Control-Allow-Headers", headers);
                return answer;
            }

            var response = await base.SendAsync(request, cancellationToken);
            if (policy.AllowAnyOrigin)
                response.Headers.Add("Access-Control-Allow-Origin", "*");
            return response;
        }
    }
}

namespace System.Web.Http
{
    public static class CorsHttpConfigurationExtensions
    {
        public static void EnableCors(this HttpConfiguration httpConfiguration, ICorsPolicyProvider policyProvider)
        {
            httpConfiguration.MessageHandlers.Add(new CorsMessageHandler(policyProvider));
        }
    }
}
