/*
 * Writes each exception that escapes a Web API action to the log at error level, under the shared
 * logging category. It does this after the base filter runs and leaves the context's response
 * unchanged.
 */
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using IXLAVO.Logging;
using System;
using System.Web.Http.Filters;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Filters
{
    public class ExceptionLoggingFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            base.OnException(actionExecutedContext);
            var exception = actionExecutedContext.Exception;
            Log.WriteExceptionNamed(LogLevel.ERROR, Misc.LoggingCategory, exception, StringTable.GetString(942), Array.Empty<object>());
        }
    }
}
