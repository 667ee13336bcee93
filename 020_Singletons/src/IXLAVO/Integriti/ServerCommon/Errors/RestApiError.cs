using System;
using System.Net;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Errors
{
    /// <summary>
    /// Errors the REST API answers a request with (ActionCommands.ParseActionPredicate): each formats its message and
    /// becomes the HttpStatusException that the API's exception handling turns into its status code.
    /// </summary>
    public sealed class RestApiError
    {
        public static readonly RestApiError InvalidParameters = new RestApiError(HttpStatusCode.BadRequest);

        private readonly HttpStatusCode statusCode;

        private RestApiError(HttpStatusCode statusCode)
        {
            this.statusCode = statusCode;
        }

        public string Format(string format, object[] args) => string.Format(format, args);

        public Exception ToException(string message) => new HttpStatusException(message, statusCode);
    }
}
