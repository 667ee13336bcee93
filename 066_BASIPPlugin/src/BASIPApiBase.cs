/*
 * Wraps an intercom's HTTP JSON API. Each public method sends one request through a shared
 * HttpRequestManager and maps the reply onto one of the small classes below. The manager
 * authenticates with a bearer token that it obtains through a delegate bound to
 * GetAuthorizationKey. AuthenticateUser is separate: it performs a login that sends a hashed
 * credential header. Command methods wrap their request in a lambda and run it through
 * CatchCommandErrors, which turns a 404 into a firmware hint. Dispose releases the manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Forms;
using IXLAVO.Integration.RTSP;
using IXLAVO.Integration.Util;
using Newtonsoft.Json;

namespace BASIPPlugin
{
    #region Classes

    #region API Base Class

    public partial class BASIPApiBase : IDisposable
    {
        /// <summary>
        /// Single HTTP client shared by every call on this instance; it is created in the
        /// constructor and released only by Dispose.
        /// </summary>
        private readonly HttpRequestManager _httpService;

        public BASIPApiBase(IntercomConnectionDetails connectionDetails, LoggingOracle loggingOracle)
        {
            _httpService = new HttpRequestManager(loggingOracle, connectionDetails, HttpRequestManager.DataFormat.JSON,
                                                  HttpRequestManager.AuthenticationType.BearerToken);
            _httpService.ContentMediaType = HttpRequestManager.MediaType.Application;

            // The manager invokes this delegate whenever it needs a bearer token; the delegate
            // ignores its options argument and captures this instance and the constructor's
            // connection details.
            _httpService.GetAuthenticationToken = options => GetAuthorizationKey(this, connectionDetails);
        }

        public string AuthenticateUser(IntercomConnectionDetails connectionDetail)
        {
            // Login is a GET whose project and hashed credentials travel in the collection built
            // by LoginProperties; only account_type is returned from the reply.
            var result = _httpService.SendHttpGetRequest<BASIPAuthenticationResult>("/api/auth/login", LoginProperties(connectionDetail));

            return result.account_type;
        }

        private NameValueCollection LoginProperties(IntercomConnectionDetails connectionDetail)
        {
            var responseProperties = new NameValueCollection();
            var basicAuthenticationKey = string.Empty;

            // Hashes the Credentials string as UTF-8 with MD5 and Base64-encodes the 16-byte
            // digest, so the Authorization value is always 24 characters ending in "==".
            using (var md5 = MD5.Create())
            {
                basicAuthenticationKey =
                        Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(Credentials(connectionDetail))));
            }

            // Add(NameValueCollection) copies each entry across, so the result holds a project key
            // followed by an Authorization key.
            responseProperties.Add(new NameValueCollection {{"project", connectionDetail.ProjectNumber}});
            responseProperties.Add(new NameValueCollection {{"Authorization", basicAuthenticationKey}});

            return responseProperties;
        }

        public void CallIntercom(string number, string commandDescription)
        {
            // The request runs inside a lambda so CatchCommandErrors can translate its HTTP
            // failures using commandDescription.
            Action makeCall = () =>
                              {
                                  var newNumber = new BASIPNumber();
                                  // The number travels in the POST body as a BASIPNumber, with an
                                  // empty parameter collection.
                                  newNumber.number = number;

                                  var response = _httpService.SendHttpPostRequest<BASIPErrorMessage>("/api/intercom/call",
                                                                                                     new NameValueCollection(),
                                                                                                     newNumber);
                              };

            CatchCommandErrors(makeCall, commandDescription);
        }

        public void EndIntercomCall(string commandDescription)
        {
            Action endCall = () =>
                             {
                                 // Ending a call needs no data, so an empty object is sent as the
                                 // POST body.
                                 var response = _httpService.SendHttpPostRequest<BASIPErrorMessage>("/api/intercom/end", 
                                                                                                    new NameValueCollection(), new object());
                             };

            CatchCommandErrors(endCall, commandDescription);
        }

        public void OpenLock(int lockNumber, string commandDescription)
        {
            Action openLock = () =>
                              {
                                  // The lock is chosen in the path, e.g. lockNumber 2 requests
                                  // /api/intercom/locks/2/open; lockNumber is not range-checked
                                  // here.
                                  var response = _httpService.SendHttpGetRequest<BASIPErrorMessage>($"/api/intercom/locks/{lockNumber}/open",
                                                                                                    new NameValueCollection());
                              };
            CatchCommandErrors(openLock, commandDescription);
        }

        public void SetSpeakerVolume(int volume, string commandDescription)
        {
            Action setVolume = () =>
                               {
                                   var newVolume = new BASIPVolume();
                                   // The volume is passed through unchecked inside a BASIPVolume
                                   // body.
                                   newVolume.volume_level = volume;

                                   var response = _httpService.SendHttpPostRequest<BASIPErrorMessage>("/api/intercom/volume",
                                                                                                      new NameValueCollection(),
                                                                                                      newVolume);
                               };

            CatchCommandErrors(setVolume, commandDescription);
        }

        //commandDescription tells the exception whats going wrong.
        private void CatchCommandErrors(Action command, string commandDescription)
        {
            // Only a 404 is rewritten, treating the endpoint as absent from the panel; the new
            // exception carries the description and a firmware hint but not the original
            // exception. Other HTTP codes are rethrown with throw; so the stack trace is kept, and
            // exceptions other than HttpException are not caught here.
            try
            {
                command();
            }
            catch(HttpException e)
            {
                if (e.GetHttpCode() == (int) HttpStatusCode.NotFound)
                {
                    throw new Exception("InTouch Plugin Error: " + commandDescription + ".  Ensure intercom has an up to date firmware.");
                }
                throw;
            }
        }

        public string GetDoorStatus()
        {
            var response = _httpService.SendHttpGetRequest<BASIPDoorStatus>("/api/inner_gates/status",
                                                                            new NameValueCollection());

            // A null response yields null here, whereas GetCallStatus yields an empty string, so
            // callers handle the two differently.
            if (response == null)
            {
                return null;
            }

            return response.status;
        }

        public string GetCallStatus()
        {
            var response = _httpService.SendHttpGetRequest<BASIPCallStatus>("/api/intercom/call/status",
                                                                            new NameValueCollection());

            // Returns an empty string when the response is null, info is null or info is empty;
            // otherwise only the first entry, e.g. info ["a","b"] gives "a".
            if (response == null || !(response.info?.Any() == true))
            {
                return string.Empty;
            }

            return response.info[0];
        }

        public void Dispose()
        {
            // Releases the shared manager, so no request method should be called on this instance
            // afterwards.
            _httpService.Dispose();
        }

        public void RebootPanel(string commandDescription)
        {
            // Reboot is triggered by a GET and goes through CatchCommandErrors like the other
            // commands.
            Action reboot = () => { var response = _httpService.SendHttpGetRequest<BASIPErrorMessage>("/api/intercom/reboot", new NameValueCollection()); };

            CatchCommandErrors(reboot, commandDescription);
        }
    }
    #endregion

    //Class to handle error responses with empty data.
    public class BASIPErrorMessage
    {
        public string error { get; set; }

        public string message { get; set; }
    }

    //Class to return a successful user login response.
    public class BASIPAuthenticationResult
    {
        public string account_type { get; set; }

        public string token { get; set; }
    }

    //Class to hold a phone number.
    public class BASIPNumber
    {
        public string number { get; set; }
    }

    public class BASIPVolume
    {
        public int volume_level { get; set; }
    }

    //Class to serialize data we post from our app.
    public class BASIPLoginData
    {
        public string login { get; set; }
        public string password { get; set; }
    }

    public class BASIPBearerRefreshRequestData
    {
        public string token { get; set; }
    }

    //Class to serialize data we receive from the intercom as our auth token.
    public class BASIPPluginAuthenticationResponse
    {
        public int user { get; set; }

        /// <summary>
        /// Defaults to the literal text "null" rather than a null reference, and keeps that value
        /// when the reply omits project.
        /// </summary>
        public string project { get; set; } = "null";

        public string token { get; set; }

        public string refresh { get; set; }
    }

    //All the Events/Logs received from the intercom in response to a poll.
    public class BASIPEvents
    {
        /// <summary>
        /// Keeps the events together with the address of the intercom that produced them, so a
        /// consumer can tell sources apart.
        /// </summary>
        public List<BASIPLogEntry> events { get; set; }

        public string SourceIPAddress { get; set; }
    }

    //The custom error message we sent to the databus if an exception is thrown.
    public class BASIPErrorEventArgs
    {
        public string message { get; set; }

        public string SourceIPAddress { get; set; }
    }

    //Class representing a single event received from the intercom.
    public class BASIPLogEntry
    {
        public long created_at { get; set; }

        public string category { get; set; }

        public string priority { get; set; }

        public string code { get; set; }

        public BASIPEventInfo info { get; set; }
    }

    /// <summary>
    /// Has no members, so an info object in an event deserializes to an empty instance and its
    /// fields are dropped.
    /// </summary>
    public class BASIPEventInfo
    {
    }
    #endregion

    public class BASIPDoorStatus
    {
        public string status { get; set; }
    }

    public class BASIPCallStatus
    {
        /// <summary>
        /// GetCallStatus reads only info[0].
        /// </summary>
        public string[] info { get; set; }
    }
}
