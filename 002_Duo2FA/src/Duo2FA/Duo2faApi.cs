using Duo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Duo2FA
{
    /// <summary>
    /// Contains the C# methods which allow access to data in the Duo API
    /// </summary>
    public static class Duo2faApi
    {
        private static string _DuoHost;
        /// <summary>
        /// Duo host
        /// </summary>
        public static string DuoHost 
        {
            get { return _DuoHost; }
            private set 
            {
                _DuoHost = value;
            }
        }
        private static string _AdminIntegrationKey;
        private static string _AdminSecretKey;
        private static string _AuthKeySecret;
        private static string _DuoApplicationSecretKey;
        private static string _AdminIKey;
        private static string _AdminSKey;

        /// <summary>
        /// The static constructor runs once, before first use. A failed check here makes every
        /// later access to this class throw TypeInitializationException until the process restarts.
        /// </summary>
        static Duo2faApi()
        {
            // Only a missing key is rejected. An empty value passes this check.
            DuoHost = ConfigurationManager.AppSettings["DuoHost"];
            if (DuoHost == null)
                throw new Exception("CRITICAL ERROR: Could not find DuoHost in config file");

            _AdminIntegrationKey = ConfigurationManager.AppSettings["AdminIntegrationKey"];
            _AdminSecretKey = ConfigurationManager.AppSettings["AdminSecretKey"];
            _AuthKeySecret = ConfigurationManager.AppSettings["AuthKeySecret"];
            if(_AdminIntegrationKey == null)
                throw new Exception("CRITICAL ERROR: Could not find AdminIntegrationKey in config file");
            if(_AdminSecretKey == null)
                throw new Exception("CRITICAL ERROR: Could not find AdminSecretKey in config file");
            if (_AuthKeySecret == null)
                throw new Exception("CRITICAL ERROR: Could not find AuthKeySecret in config file");

            _DuoApplicationSecretKey = ConfigurationManager.AppSettings["DuoApplicationSecretKey"];
            _AdminIKey = ConfigurationManager.AppSettings["AdminIKey"];
            _AdminSKey = ConfigurationManager.AppSettings["AdminSKey"];
            if (_DuoApplicationSecretKey == null)
                throw new Exception("CRITICAL ERROR: Could not find DuoApplicationSecretKey in config file");
            if (_AdminIKey == null)
                throw new Exception("CRITICAL ERROR: Could not find AdminIKey in config file");
        }
        
        /// <summary>
        /// Sign an authentication request using the provided ikey, skey, and akey
        /// </summary>
        public static string SignRequest(string username, DateTime? current_time = null) 
        {
            // current_time is passed through unchanged. A null value is handled by
            // Web.SignRequest.
            return Web.SignRequest(_AdminIntegrationKey, _AdminSecretKey, _AuthKeySecret, username, current_time);
        }

        /// <summary>
        /// Verify a signed response using the provided ikey, skey, and akey
        /// </summary>
        public static string VerifyResponse(string sig_response, DateTime? current_time = null) 
        {
            return Web.VerifyResponse(_AdminIntegrationKey, _AdminSecretKey, _AuthKeySecret, sig_response, current_time);
        }

        /// <summary>
        /// Creates a DuoApi object for making requests to proactively authenticate or manage users
        /// </summary>
        /// <returns></returns>
        private static DuoApi getDuoApiForUserRequests()
        {
            // The user and admin calls use the AdminIKey and AdminSKey pair, while
            // authentication calls below use a different key pair. Swapping the helpers sends
            // requests with the wrong credentials.
            return new DuoApi(_AdminIKey, _AdminSKey, DuoHost);
        }

        /// <summary>
        /// This gets the overal access statistics of the integration
        /// </summary>
        /// <returns></returns>
        public static LoginAttemptsStatistics GetLoginAttemptsStatistics()
        {
            DuoApi duo = getDuoApiForUserRequests();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            LoginAttemptsStatisticsWrapper Wrapper = duo.JSONApiCall<LoginAttemptsStatisticsWrapper>("GET", "/admin/v1/logs/authentication", parameters);
            // A null wrapper yields null rather than an exception, so callers must handle a null
            // statistics object.
            if (Wrapper == null) return null;
            return Wrapper.LoginAttemptsStatistics;
        }

        /// <summary>
        /// Gets a list of all users
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, DuoUser> GetUsers()
        {
            DuoApi duo = getDuoApiForUserRequests();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            var users = duo.JSONApiCall<List<DuoUser>>("GET", "/admin/v1/users", parameters) ;
            var r = new Dictionary<string, DuoUser>();
            // Dictionary.Add throws on a repeated key, so two users with the same UserName make
            // this method throw instead of returning a partial map.
            foreach (var user in users)
                r.Add(user.UserName, user);
            return r;
        }

        /// <summary>
        /// Gets the information about a specified user account
        /// </summary>
        /// <param name="strDuoUserId"></param>
        /// <returns></returns>
        public static DuoUser GetUser(string strDuoUserId)
        {
            DuoApi duo = getDuoApiForUserRequests();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The id is appended to the path as given, so it must already be a valid path segment.
            return duo.JSONApiCall<DuoUser>("GET", "/admin/v1/users/" + strDuoUserId, parameters);
        }

        /// <summary>
        /// Creates a new user and returns the created object
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static DuoUser CreateNewUser(DuoUser user)
        {
            DuoApi duo = getDuoApiForUserRequests();
            Dictionary<string, string> parameters = user.GetApiCallParameters(null);
            return duo.JSONApiCall<DuoUser>("POST", "/admin/v1/users", parameters);
        }

        /// <summary>
        /// Deletes a user
        /// </summary>
        /// <param name="strDuoUserId"></param>
        public static void DeleteUser(string strDuoUserId)
        {
            DuoApi duo = getDuoApiForUserRequests();
            // The response body is discarded. Failures surface only as exceptions from
            // JSONApiCall.
            var result = duo.JSONApiCall<object>("DELETE", "/admin/v1/users/" + strDuoUserId, new Dictionary<string, string>());
        }

        /// <summary>
        /// Gets the information about the phone to which authentication requests will be pushed
        /// </summary>
        /// <param name="strDuoUserId"></param>
        /// <returns></returns>
        public static DuoAuthenDevice GetPhoneOfUser(string strDuoUserId)
        {
            DuoApi duo = getDuoApiForUserRequests();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            List<DuoAuthenDevice> devices = duo.JSONApiCall<List<DuoAuthenDevice>>("GET", "/admin/v1/users/" + strDuoUserId + "/phones", parameters);
            // An empty list yields null, which getAuthenticationParameters turns into an
            // exception.
            if (devices.Count <= 0)
                return null;
            // Only the first phone the API returns is used. Any other phones the user has are
            // never pushed to.
            return devices[0];
        }

        /// <summary>
        /// Creates a DuoApi object for making the two factor authentication requests
        /// </summary>
        /// <returns></returns>
        private static DuoApi getDuoApiForAuthenticationRequests()
        {
            // Signing web requests and the auth endpoints share the AdminIntegrationKey and
            // AdminSecretKey pair.
            return new DuoApi(_AdminIntegrationKey, _AdminSecretKey, DuoHost);
        }

        /// <summary>
        /// This function verifies that we are communicating with the Duo API
        /// </summary>
        public static void CheckCredentials()
        {
            DuoApi duo = getDuoApiForAuthenticationRequests();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // Success is shown only by the absence of an exception. The returned body is not
            // inspected.
            var result = duo.JSONApiCall<object>("GET", "/auth/v2/check", parameters);
        }

        /// <summary>
        /// Gets the parameters that are required when making Duo authentication calls
        /// </summary>
        /// <param name="strDuoUserId"></param>
        /// <param name="blnIsAsynchronous"></param>
        /// <returns></returns>
        private static Dictionary<string, string> getAuthenticationParameters(string strDuoUserId, bool blnIsAsynchronous, string strDisplayedTitle = null, string strDisplayedUser = null, Dictionary<string, string> dictInfos = null)
        {
            //The the user must have an associated phone with the Duo Mobile app running on their phone
            //so that they may receive push notifications for authentication requests
            //You push proactively to that phone and wait for the user to authenticate
            DuoAuthenDevice device = GetPhoneOfUser(strDuoUserId);
            // A null Activated counts as not activated, so only a phone explicitly marked as
            // activated is used for pushes.
            if (device == null || !device.Activated.HasValue || !device.Activated.Value)
                throw new Exception("This user ID does not have a device to which I can push authentication notifications which the user has not activated. See: https://www.duosecurity.com/docs/duoweb#first-steps");

            //These are the parameters for a Duo push notification
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("username", strDuoUserId);
            parameters.Add("factor", "push");
            parameters.Add("device", device.DuoPhoneId);
            // Optional fields are added only when given, so a null leaves the API default in place
            // rather than sending an empty value.
            if(strDisplayedTitle != null)
                parameters.Add("type", strDisplayedTitle);
            if (strDisplayedUser != null)
                parameters.Add("display_username", strDisplayedUser);
            // Only the asynchronous call asks for getautopush, so the synchronous push does not
            // send that parameter.
            if (blnIsAsynchronous)
                parameters.Add("getautopush", "1");
            if(dictInfos != null)
            {
                // An empty dictionary adds no pushinfo parameter at all, the same as passing null.
                if (dictInfos.Count > 0)
                {
                    // Pairs are joined as URL-encoded key=value items separated by "&". For
                    // example, {"a b":"1", "c":"x&y"} becomes "a+b=1&c=x%26y". The encoding keeps
                    // an "&" or "=" inside a value from splitting the list.
                    string strOtherInfos = "";
                    foreach (KeyValuePair<string, string> pair in dictInfos)
                    {
                        if (strOtherInfos != "")
                            strOtherInfos += "&";
                        strOtherInfos += System.Web.HttpUtility.UrlEncode(pair.Key) + "=" + System.Web.HttpUtility.UrlEncode(pair.Value);
                    }
                    parameters.Add("pushinfo", strOtherInfos);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Sends an authentication request to a user's phone and waits for an approval or a denial
        /// </summary>
        /// <param name="strDuoUserId"></param>
        /// <returns></returns>
        public static bool AuthenticateUser_SynchronousPush(string strDuoUserId, string strDisplayedTitle = null, string strDisplayedUser = null, Dictionary<string, string> dictInfos = null)
        {
            DuoApi duo = getDuoApiForAuthenticationRequests();
            Dictionary<string, string> parameters = getAuthenticationParameters(strDuoUserId, false, strDisplayedTitle, strDisplayedUser, dictInfos);
            var r = duo.JSONApiCall<AuthResult>("POST", "/auth/v2/auth", parameters);
            // Any result other than exactly "allow" counts as not approved, including a missing
            // result.
            return r.Result == "allow";
        }

        public class AuthResult
        {
            [JsonProperty("result")]
            public string Result { get; set; }
            [JsonProperty("txid")]
            public string Txid { get; set; }
        }

        public class AuthStatusResult
        {
            [JsonProperty("status")]
            public string Status { get; set; }
            [JsonProperty("result")]
            public string Result { get; set; }
        }

        /// <summary>
        /// Sends an authentication request to a user's phone. Returns the transaction id which can be used to collect the result later.
        /// </summary>
        /// <param name="strDuoUserId"></param>
        /// <returns></returns>
        public static string AuthenticateUser_AsynchronousPush(string strDuoUserId, string strDisplayedTitle = null, string strDisplayedUser = null, Dictionary<string, string> dictInfos = null)
        {
            DuoApi duo = getDuoApiForAuthenticationRequests();
            Dictionary<string, string> parameters = getAuthenticationParameters(strDuoUserId, true, strDisplayedTitle, strDisplayedUser, dictInfos);
            // Only the transaction id is returned. The caller passes it to
            // GetPushAuthenResult_Asynchronous or GetPushAuthenResult_Synchronous to learn the
            // outcome.
            return duo.JSONApiCall<AuthResult>("POST", "/auth/v2/auth", parameters).Txid;
        }

        /// <summary>
        /// This function, once called, will block for the specified nr of secs and will look for the result of a pending authentication request
        /// </summary>
        /// <param name="strTransactionId"></param>
        /// <returns></returns>
        public static async Task<DuoPushAuthenResult> GetPushAuthenResult_Synchronous(string strTransactionId, int iTimeoutSecs = 15)
        {
            //the nr of seconds elapsed
            DateTime StartTime = DateTime.Now;

            //any error or long query result is cathed inside this try - catch mechanism
            try
            {
                //this function, once called, will look for the result of the requested login verification
                Func<DuoPushAuthenResult> GetResult = () =>
                {
                    // The query is wrapped in a delegate so that each loop pass can start it as a
                    // fresh task.
                    return GetPushAuthenResult_Asynchronous(strTransactionId);
                };

                //the algorithm is: keep checking for a result for at maximum "iTimeoutSecs".
                while (true)
                {
                    //how many seconds elapsed since we started
                    double ElapsedSecs = (DateTime.Now - StartTime).TotalSeconds;

                    //how many seconds left until we are out of time
                    double RemainingSecs = iTimeoutSecs - ElapsedSecs;

                    //we run out of time
                    if (RemainingSecs <= 0)
                        return DuoPushAuthenResult.TimedOut;

                    //this generates a task that expires after the remaining number of seconds
                    Task TimeoutTask = Task.Delay(TimeSpan.FromSeconds(RemainingSecs));

                    //this generates a task which executesthe query
                    Task<DuoPushAuthenResult> GetResultTask = Task.Run(GetResult);

                    //this will wait until either the penting query either to return a result, or until
                    //the time out task expires
                    Task FinishedTask = await Task.WhenAny(new Task[] { GetResultTask, TimeoutTask });

                    //if we've received a task
                    DuoPushAuthenResult AuthenResult;
                    // Task.Delay returns a plain Task while the query task is a
                    // Task<DuoPushAuthenResult>, so this type test tells which of the two finished
                    // first without keeping a reference comparison.
                    if (FinishedTask is Task<DuoPushAuthenResult>)
                    {
                        //get the result
                        AuthenResult = ((Task<DuoPushAuthenResult>)FinishedTask).Result;

                        //if the task has timed out, we return with timed out
                        if (AuthenResult == DuoPushAuthenResult.TimedOut)
                            return DuoPushAuthenResult.TimedOut;

                        //if still we're waiting for a response, then we sleep 0.5 seconds and check the stuff again
                        else if (AuthenResult == DuoPushAuthenResult.WaitingForUserResponse)
                        {
                            //see remaining time
                            ElapsedSecs = (DateTime.Now - StartTime).TotalSeconds;
                            // Elapsed time is measured again after the query because the query
                            // itself may have taken most of the remaining budget. With a 15 second
                            // limit and a query that returned at 14.8 seconds, one more 0.5 second
                            // sleep is still allowed before the next pass returns TimedOut.
                            if (ElapsedSecs < iTimeoutSecs)
                            {
                                //sleep 0.5 seconds
                                Thread.Sleep(500);
                                continue;
                            }
                            else
                                return DuoPushAuthenResult.TimedOut;
                        }

                        //if we've received User Approved or User Denied, it means we've received a meaningful response, and we return with it
                        else if (AuthenResult == DuoPushAuthenResult.UserApproved || AuthenResult == DuoPushAuthenResult.UserDenied)
                            return AuthenResult;

                        //for any other cases, raise an exception
                        else
                            throw new Exception("CRITICAL ERROR: Unrecognized DuoAuthenResult " + Enum.GetName(typeof(DuoPushAuthenResult), AuthenResult) + ". You cannot see this error!");
                    }

                    //if we've received something unexpected (such as a time-out task)
                    else
                    {
                        //return with TimedOut
                        return DuoPushAuthenResult.TimedOut;
                    }
                }//while(true)
            }
            catch
            {
                // Any exception raised while waiting, including the one for an unmapped result and
                // a failed query task surfacing through Result, ends the call with UnexpectedError
                // instead of propagating.
                return DuoPushAuthenResult.UnexpectedError;
            }
        }
                
        /// <summary>
        /// You call this function to see if the last push authentication request was accepted or denied
        /// </summary>
        /// <param name="strTransactionId"></param>
        /// <returns></returns>
        public static DuoPushAuthenResult GetPushAuthenResult_Asynchronous(string strTransactionId)
        {
            try
            {
                DuoApi duo = getDuoApiForAuthenticationRequests();
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("txid", strTransactionId);

                //make 'long-polling' call to Duo API
                AuthStatusResult Status = duo.JSONApiCall<AuthStatusResult>("GET", "/auth/v2/auth_status", parameters);

                //time-out request
                switch (Status.Status)
                {
                    // Both of these status values end the wait at once as TimedOut, before the
                    // result field is read, so the result switch below is only reached for other
                    // status values.
                    case "waiting":
                    case "timed out":
                        return DuoPushAuthenResult.TimedOut;
                }

                //otherwise, parse result:
                switch (Status.Result)
                {
                    case "allow":
                        return DuoPushAuthenResult.UserApproved;
                    case "deny":
                        return DuoPushAuthenResult.UserDenied;
                    // This maps to WaitingForUserResponse, which the synchronous loop treats as a
                    // reason to sleep and ask again rather than finish.
                    case "waiting":
                        return DuoPushAuthenResult.WaitingForUserResponse;
                    default:
                        // Thrown only to reach the catch below, which turns any unmapped result
                        // into UnexpectedError.
                        throw new Exception("CRITICAL ERROR: DuoAuthenResult " + Status.Result + " could not be mapped. You should not see this error!");
                }
            }
            catch
            {
                // Configuration, network and parsing failures all end here as UnexpectedError, so
                // a caller cannot tell them apart from the returned value alone.
                return DuoPushAuthenResult.UnexpectedError;
            }
        }//GetPushAuthenResult_Asynchronous

        /// <summary>
        /// GetPushAuthenResult_Synchronous treats only UserApproved and UserDenied as final
        /// answers. The loop goes on polling for WaitingForUserResponse, ends at once for TimedOut,
        /// and throws for anything else.
        /// </summary>
        public enum DuoPushAuthenResult { UserApproved, UserDenied, WaitingForUserResponse, TimedOut, UnexpectedError, Push_Authentication_Passed = UserApproved }
    }//Duo2faApi
}
