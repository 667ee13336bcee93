using System;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace Singletons
{
    /// <summary>
    /// This is the only exception type we should be expecting in the API
    /// Throw it with a message and the http status code you would like to return when it is caught,
    /// and the program will do the rest
    /// </summary>
    public class HttpStatusException : Exception
    {
        /// <summary>
        /// BadRequest is the default for every constructor that takes no status code, including the
        /// inner-exception and serialization ones.
        /// </summary>
        private HttpStatusCode statusCode = HttpStatusCode.BadRequest;

        public HttpStatusException()
        {
        }

        /// <param name="message">The message that will be sent back to the client</param>
        /// <param name="statusCode">The HttpResponseCode that will be sent back to the client along with the message</param>
        public HttpStatusException(string message, HttpStatusCode statusCode = HttpStatusCode.BadRequest) : base(message)
        {
            this.StatusCode = statusCode;
        }

        /// <summary>
        /// Use this constructor when passing an inner exception,
        /// the StatusCode stays BadRequest
        /// </summary>
        /// <param name="message">The message that will be sent back to the client</param>
        public HttpStatusException(string message, Exception exception) : base(message, exception)
        {
        }

        /// <summary>
        /// The status code is not read from serializationInfo, so a deserialized instance always
        /// reports BadRequest.
        /// </summary>
        public HttpStatusException(SerializationInfo serializationInfo, StreamingContext context) : base(serializationInfo, context)
        {
        }

        /// <summary>
        /// The value that will be sent back to the client if this exception is thrown
        /// This will sometimes be caught and sent back by ApiExceptionFilter
        /// But may also be consumed somewhere else to better server the response. If so, that developer will be responsible for managing it
        /// </summary>
        public HttpStatusCode StatusCode
        {
            get
            {
                return this.statusCode;
            }
            // Can be changed after construction, so a catcher may adjust the code before the
            // filter builds the response.
            set
            {
                this.statusCode = value;
            }
        }
    }

    /// <summary>
    /// Exception that will result in a <see cref="HttpStatusCode.BadRequest"/> being sent back to the client when thrown
    /// </summary>
    public class BadRequestException : HttpStatusException
    {
        /// <summary>
        /// Every constructor leaves StatusCode as BadRequest, since the base default already is
        /// BadRequest.
        /// </summary>
        public BadRequestException()
        {
        }

        public BadRequestException(string message) : base(message, HttpStatusCode.BadRequest)
        {
        }

        public BadRequestException(string message, Exception exception) : base(message, exception)
        {
        }

        public BadRequestException(SerializationInfo serializationInfo, StreamingContext context) : base(serializationInfo, context)
        {
        }
    }
}
