/*
 * Holds the logging category used by the DTO conversion code and an HTTP exception whose response
 * body is an ExceptionResponse serialized as JSON with the shared default settings.
 */
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using IXLAVO.Logging;
using System.Web.Http;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils
{
    public static class Misc
    {
        public static readonly string LoggingCategory = "IXLAVO.Skycommand.WebApi.Server";
    }

    public class SkycommandshipResponseException : HttpResponseException
    {
        /// <summary>
        /// Wraps a plain message in an ExceptionResponse so both constructors produce the same JSON
        /// body shape.
        /// </summary>
        public SkycommandshipResponseException(HttpStatusCode statusCode, string message)
            : this(statusCode, new ExceptionResponse { Message = message })
        { }

        public SkycommandshipResponseException(HttpStatusCode code, ExceptionResponse response)
            : base(new HttpResponseMessage(code)
            {
                Content = new StringContent(JsonConvert.SerializeObject(response, Defaults.DefaultJsonSerializerSettings)),
            })
        {

        }
    }
}
