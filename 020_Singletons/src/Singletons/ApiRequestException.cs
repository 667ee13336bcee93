/*
 * Holds the details of a failed API request (status code, endpoint, method and response body) in
 * an exception that cannot change after construction. Its message is the response body.
 */
using System;
namespace Singletons
{
    public sealed class ApiRequestException : Exception
    {
        private readonly int _statusCode;
        private readonly string _endpoint;
        private readonly string _method;
        private readonly string _body;

        /// <summary>
        /// The body is passed to the base class as the message, so Message and Body return the same
        /// text. innerException may be null.
        /// </summary>
        public ApiRequestException(int statusCode, string endpoint, string method, string body, Exception innerException)
            : base(body, innerException)
        {
            _statusCode = statusCode;
            _endpoint = endpoint;
            _method = method;
            _body = body;
        }
        public int StatusCode { get { return _statusCode; } }
        public string Endpoint { get { return _endpoint; } }
        public string Method { get { return _method; } }
        public string Body { get { return _body; } }
    }
}
