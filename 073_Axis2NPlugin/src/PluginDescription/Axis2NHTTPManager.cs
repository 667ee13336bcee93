/*
 * Wraps one HttpRequestManager to send commands and queries to an intercom's HTTP API. Each method
 * issues a GET whose command name comes from a member of axis2n_http_api and whose query
 * parameters come from its arguments. The constructor picks the login details, falling back to the
 * Intercom System's address and credentials, and builds the manager that every later call shares.
 * Replies come back as a type chosen per command, such as call session, status, capability or
 * event replies. The snapshot method only builds a URI and does not send it. Dispose releases the
 * shared manager, so no call should follow it.
 */
using System.Collections.Specialized;
using IXLAVO.Integration.Util;
using System;

namespace Axis2NPlugin.PluginDescription
{
    public class Axis2NHTTPManager : IDisposable
    {
        /// <summary>
        /// Created once in the constructor and shared by every request and URI build; nothing else
        /// in this class assigns it.
        /// </summary>
        private HttpRequestManager httpRequestManager;

        /// <summary>
        /// An intercom with no address of its own is reached at the Intercom System's address, with
        /// its login name and password; otherwise the request manager is built from the intercom's
        /// own details.
        /// </summary>
        public Axis2NHTTPManager(LoggingOracle loggingOracle, Axis2NIntercomDetails loginDetails, IntercomConnectionDetails intercomDetails)
        {
            // this block perform a validation check of the details
            if (!loginDetails.IsValid())
            {
                loginDetails.Address = intercomDetails.Address;
                loginDetails.Name = intercomDetails.Name;
                loginDetails.Password = intercomDetails.Password;
            }

            // Replies are parsed as JSON, with the authentication type the intercom's HTTP API is
            // set to.
            httpRequestManager = new HttpRequestManager(loggingOracle, loginDetails, HttpRequestManager.DataFormat.JSON, loginDetails.RequestAuthenticationType);
        }

        /// <summary>
        /// Sends the number as the "number" query parameter. The reply is read as
        /// Axis2NCallSessionId rather than the plain Axis2NHTTPReply that the other call commands
        /// use.
        /// </summary>
        public Axis2NCallSessionId SendCallDialCommand(string number)
        {
            Axis2NCallSessionId retVal = httpRequestManager.SendHttpGetRequest
                <Axis2NCallSessionId>(nameof(axis2n_http_api.call_dial),
                new NameValueCollection { { "number", number } });

            return retVal;
        }

        public Axis2NHTTPReply SendCallAnswerCommand(string session)
        {
            // nameof yields only the bare name, so the command is "call_answer" and the query key
            // is "session". Renaming either the axis2n_http_api member or this parameter changes
            // what is sent to the device.
            return httpRequestManager.SendHttpGetRequest
                <Axis2NHTTPReply>(nameof(axis2n_http_api.call_answer),
                new NameValueCollection { { nameof(session), session } });
        }

        public Axis2NHTTPReply SendCallHangupCommand(string session)
        {
            var retVal = httpRequestManager.SendHttpGetRequest
                <Axis2NHTTPReply>(nameof(axis2n_http_api.call_hangup),
                new NameValueCollection { { nameof(session), session } });
            return retVal;
        }

        /// <summary>
        /// Port and action are passed as given, as the "port" and "action" query values.
        /// </summary>
        public Axis2NHTTPReply SendChangeOutputControlCommand(string port, string action)
        {
            var retVal = httpRequestManager.SendHttpGetRequest
                <Axis2NHTTPReply>(nameof(axis2n_http_api.output_control),
                new NameValueCollection { { "port", port }, { "action", action } });
            return retVal;
        }

        /// <summary>
        /// The query key "switch_id" is written as a literal because it differs from the parameter
        /// name switchId.
        /// </summary>
        public Axis2NHTTPReply SendSwitchControlCommand(string switchId, string action)
        {
            var retVal = httpRequestManager.SendHttpGetRequest
                <Axis2NHTTPReply>(nameof(axis2n_http_api.switch_control),
                new NameValueCollection { { "switch_id", switchId }, { "action", action } });
            return retVal;
        }

        /// <summary>
        /// Commands without arguments pass an empty collection, not null.
        /// </summary>
        public Axis2NHTTPReply SendRestartSystemCommand()
        {
            return httpRequestManager
                .SendHttpGetRequest<Axis2NHTTPReply>(nameof(axis2n_http_api.restart),
                new NameValueCollection());
        }

        public Axis2NHTTPReply SendAudioTestCommand()
        {
            return httpRequestManager
                .SendHttpGetRequest<Axis2NHTTPReply>(nameof(axis2n_http_api.audio_test),
                new NameValueCollection());
        }

        public Axis2NHTTPReply SendUnsubscribeCommand(string id)
        {
            var retVal = httpRequestManager
                .SendHttpGetRequest<Axis2NHTTPReply>(nameof(axis2n_http_api.event_unsubscribe),
                new NameValueCollection { { nameof(id), id } });
            return retVal;
        }

        public Uri GenerateSnapshotRequestUri(string width, string height, string fps, Axis2NIntercomDetails loginDetails)
        {
            // The snapshot is not fetched here; the caller receives only the URI.
            Uri reqUri = httpRequestManager
                .BuildUri(nameof(axis2n_http_api.image_snapshot),
                new NameValueCollection { { "width", width }, { "height", height }, { "fps", fps } });

            // UriBuilder places Name and Password into the URI's user-info part, so the returned
            // URI carries the credentials itself. These come from the loginDetails argument, not
            // from the details the manager was built with.
            Uri retVal = new
                UriBuilder(reqUri.ToString())
            {
                UserName = loginDetails.Name,
                Password = loginDetails.Password
            }.Uri;
            return retVal;
        }

        public Axis2NSystemCaps SendSystemCapsRequest()
        {
            return httpRequestManager.SendHttpGetRequest
                <Axis2NSystemCaps>(nameof(axis2n_http_api.system_caps),
                new NameValueCollection());
        }

        public Axis2NCameraCaps SendCameraCapsRequest()
        {
            return httpRequestManager.SendHttpGetRequest
                <Axis2NCameraCaps>(nameof(axis2n_http_api.camera_caps),
                new NameValueCollection());
        }

        public Axis2NCallStatus SendCallStatusRequest()
        {
            return httpRequestManager.SendHttpGetRequest
                <Axis2NCallStatus>(nameof(axis2n_http_api.call_status),
                new NameValueCollection());
        }

        /// <summary>
        /// Same command as the overload above, plus a "session" query parameter.
        /// </summary>
        public Axis2NCallStatus SendCallStatusRequest(string session)
        {
            var retVal = httpRequestManager.SendHttpGetRequest
                <Axis2NCallStatus>(nameof(axis2n_http_api.call_status),
                new NameValueCollection { { nameof(session), session } });
            return retVal;
        }

        public Axis2NSystemInfo SendSystemInfoRequest()
        {
            return
                httpRequestManager.SendHttpGetRequest
                <Axis2NSystemInfo>(nameof(axis2n_http_api.system_info),
                new NameValueCollection());
        }

        public Axis2NSystemStatus SendSystemStatusRequest()
        {
            return httpRequestManager.SendHttpGetRequest
                <Axis2NSystemStatus>(nameof(axis2n_http_api.system_status),
                new NameValueCollection());
        }

        public Axis2NSubscriptionReply SendSystemSubscribeRequest()
        {
            return httpRequestManager.SendHttpGetRequest<Axis2NSubscriptionReply>(nameof(axis2n_http_api.event_subscribe), new NameValueCollection());
        }

        /// <summary>
        /// The timeout is sent as decimal text, so the default 0 goes out as "0" and 30 as "30".
        /// The id is sent under the key "id".
        /// </summary>
        public Axis2NPulledEvents SendSystemLogPullRequest(string id, uint timeout = 0)
        {
            var retVal = httpRequestManager.SendHttpGetRequest<Axis2NPulledEvents>(nameof(axis2n_http_api.event_pull),
                new NameValueCollection { { nameof(id), id }, { nameof(timeout), timeout.ToString() } });
            return retVal;
        }

        public Axis2NPhoneStatus SendSystemPhoneStatusRequest()
        {
            return httpRequestManager.SendHttpGetRequest<Axis2NPhoneStatus>(nameof(axis2n_http_api.phone_status), new NameValueCollection());
        }

        public Axis2NEventCapabilities SendEventLoggingCapabilityRequest()
        {
            return httpRequestManager.SendHttpGetRequest
                <Axis2NEventCapabilities>(nameof(axis2n_http_api.event_caps),
                new NameValueCollection());
        }

        public void Dispose()
        {
            // A null manager is skipped, so Dispose does not reach a null reference here.
            var temp = httpRequestManager;

            if (temp == null)
                return;

            temp.Dispose();
        }
    }
}
