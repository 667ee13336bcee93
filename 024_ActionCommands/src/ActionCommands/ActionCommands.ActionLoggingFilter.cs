/*
 * Web API action filter that writes a trace entry with the action name and its arguments, then
 * runs the action and awaits it. If the action's task faults, it writes an error entry with the
 * exception, the action name and the arguments before rethrowing.
 */
using IXLAVO.Logging;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace ActionCommands
{
    public class ActionLoggingFilter : Attribute, IActionFilter
    {
        public async Task<HttpResponseMessage> ExecuteActionFilterAsync(HttpActionContext actionContext, CancellationToken cancellationToken, Func<Task<HttpResponseMessage>> continuation)
        {
            Task<HttpResponseMessage> result;

            // Each action argument is formatted as a key/value pair and appended, so with no
            // arguments the logged text is empty.
            var arguments = "";
            foreach (var item in actionContext.ActionArguments)
                arguments += string.Format(EmbeddedStrings.ReadInternedString(3337), item.Key, item.Value);
            IXLAVO.Logging.Log.WriteNamed(LogLevel.Trace, WebHelpers.DefaultCookieName, EmbeddedStrings.ReadInternedString(3360), actionContext.ActionDescriptor.ActionName, arguments);

            result = continuation();
            try
            {
                // Awaits the action so its failure can be logged here; the faulted
                // task is still awaited on return, so the caller still sees the error.
                await result;
            }
            catch (Exception ex)
            {
                // The argument text is rebuilt here with a different format string, separate from
                // the trace entry's text.
                var failedArguments = "";
                foreach (var item in actionContext.ActionArguments)
                    failedArguments += string.Format(EmbeddedStrings.ReadInternedString(3427), item.Key, item.Value);

                IXLAVO.Logging.Log.WriteExceptionNamed(LogLevel.Error, WebHelpers.DefaultCookieName, ex, EmbeddedStrings.ReadInternedString(3450), actionContext.ActionDescriptor.ActionName, failedArguments);
            }

            return await result;
        }

        /// <summary>
        /// Returning true lets this filter be declared more than once on the same element.
        /// </summary>
        public bool AllowMultiple
        {
            get { return true; }
        }
    }
}
