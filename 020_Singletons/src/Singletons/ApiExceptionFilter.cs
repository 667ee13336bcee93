using IXLAVO.Logging;
using System;
using System.Net.Http;
using System.Web.Http.Filters;

namespace Singletons
{
    /// <summary>
    /// Maps HttpStatusException and its subclasses to an error response with their status code and
    /// message; any other exception is only logged and left for the pipeline to handle.
    /// </summary>
    public class ApiExceptionFilter : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext context)
        {
            //Get the exception type
            if (context.Exception is HttpStatusException apiException)
            {
                //Return the HttpResponseMessage, which will be sent to the client as an error
                context.Response = context.Request.CreateErrorResponse(apiException.StatusCode, apiException.Message);
            }
            else
            {
                //We were not prepared to catch it, so we dont know the StatusCode, we can only log it and let it through
                Log.WriteException(LogLevel.ERROR, context.Exception, StringHelper.FormatInvariant(Strings.ApiError_2, context.Request.Method, context.Request?.RequestUri?.AbsolutePath));
                // No response is set here, so the unhandled exception keeps propagating.
                base.OnException(context);
            }
        }
    }
}
