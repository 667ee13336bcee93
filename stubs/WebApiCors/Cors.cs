// Stand-in for ASP.NET Web API CORS (System.Web.Cors, System.Web.Http.Cors): a policy provider set with
// EnableCors decides, per request, which cross-origin requests get the Access-Control-* answer headers;
// preflight OPTIONS requests are answered directly. Only the types and members that Security calls.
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

    public static class CorsHttpConfigurationExtensions
    {
        public static void EnableCors(this HttpConfiguration httpConfiguration, ICorsPolicyProvider defaultPolicyProvider)
        {
            if (httpConfiguration == null) throw new ArgumentNullException(nameof(httpConfiguration));
            httpConfiguration.MessageHandlers.Add(new CorsMessageHandler(defaultPolicyProvider ?? throw new ArgumentNullException(nameof(defaultPolicyProvider))));
        }
    }

    public class CorsMessageHandler : DelegatingHandler
    {
        private readonly ICorsPolicyProvider _provider;

        public CorsMessageHandler(ICorsPolicyProvider provider) { _provider = provider; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string origin = request.Headers.TryGetValues("Origin", out var origins) ? origins.FirstOrDefault() : null;
            if (origin == null) return await base.SendAsync(request, cancellationToken);

            var policy = await _provider.GetCorsPolicyAsync(request, cancellationToken) ?? new CorsPolicy();
            bool originAllowed = policy.AllowAnyOrigin;
            bool preflight = request.Method == HttpMethod.Options && request.Headers.Contains("Access-Control-Request-Method");

            if (preflight)
            {
                string method = request.Headers.GetValues("Access-Control-Request-Method").First();
                string requestedHeaders = request.Headers.TryGetValues("Access-Control-Request-Headers", out var h) ? string.Join(",", h) : null;
                if (!originAllowed || !policy.AllowAnyMethod || !(policy.AllowAnyHeader || requestedHeaders == null))
                    return request.CreateResponse(HttpStatusCode.BadRequest);
                var answer = request.CreateResponse(HttpStatusCode.OK);
                answer.Headers.Add("Access-Control-Allow-Origin", "*");
                answer.Headers.Add("Access-Control-Allow-Methods", method);
                if (requestedHeaders != null) answer.Headers.Add("Access-Control-Allow-Headers", requestedHeaders);
                return answer;
            }

            var response = await base.SendAsync(request, cancellationToken);
            if (originAllowed) response.Headers.Add("Access-Control-Allow-Origin", "*");
            return response;
        }
    }
}
