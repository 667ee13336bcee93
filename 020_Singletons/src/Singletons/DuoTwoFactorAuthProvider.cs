/*
 * Checks an operator's second factor through the Duo Auth API, either by a typed passcode or by a
 * push request. Both paths first resolve the operator's Duo user ID, then build an API client from
 * the stored system settings. VerifyCode posts one synchronous passcode check. IsPushApproved
 * sends an asynchronous request and then polls its status once with the returned transaction ID.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Singletons
{
   public partial class DuoTwoFactorAuthProvider : IOperatorAccessGate
    {
        public bool VerifyCode(Operator o, string TwoFAResponse, ISession session)
        {
            // a passcode from the Duo app or a hardware token; only "allow" passes
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", DuoUserId(o));
            parameters.Add("factor", "passcode");
            parameters.Add("passcode", TwoFAResponse);
            // The reply's "result" field must equal "allow" exactly. A non-string value becomes
            // null through the cast and gives false.
            Dictionary<string, object> result = CreateApi(session).JSONApiCall<Dictionary<string, object>>("POST", "/auth/v2/auth", parameters);
            return "allow".Equals(result["result"] as string);
        }

        public bool IsPushApproved(Operator o, string TwoFAResponse, ISession session)
        {
            Duo.DuoApi duo = CreateApi(session);
            // The push is sent and then polled with the same client, and the status is read only
            // once.
            return DuoPollTxStatus(SendDuoNotification(duo, DuoUserId(o), TwoFAResponse), duo);
        }

        private static string DuoUserId(Operator o)
        {
            // This throws when the operator holds no Duo data or an empty user ID, so no request
            // is sent for such operators.
            if (!(o.TwoFactorAuthData is DuoTwoFactorAuthData data) || string.IsNullOrEmpty(data.UserId))
                throw new Exception("Duo could not be authorised");
            return data.UserId;
        }

        private static Duo.DuoApi CreateApi(ISession session)
        {
            // The keys and host come from the first SystemSettings row and are read again on every
            // call.
            SystemSettings settings = session.CreateQuery<SystemSettings>().FirstResult();
            return new Duo.DuoApi(settings.TwoFactorDuoAuthIKey, settings.TwoFactorDuoAuthSKey, settings.TwoFactorDuoHost);
        }

        // Duo specific functions for push notifications, returns a txId, that needs checked to know when it is finished
        private static string SendDuoNotification(Duo.DuoApi duo, string username, string txt)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("username", username);
            parameters.Add("type", "info");
            parameters.Add("info", txt);
            // With async set to "1", Duo returns a txid at once instead of waiting for the user to
            // answer.
            parameters.Add("async", "1");
            Dictionary<string, object> results = duo.JSONApiCall<Dictionary<string, object>>("POST", "/auth/v2/auth",parameters);
            return (string)results["txid"];
        }

        // Duo specific functions for push notifications, uses a txId and returns whether the request was allowed
        private static bool DuoPollTxStatus(string txtId, Duo.DuoApi duo)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("txid", txtId);
            Dictionary<string, object> result = duo.JSONApiCall<Dictionary<string, object>>("GET", "/auth/v2/auth_status", parameters);
            string resultText = (string)result["result"];
            var resultCode = Duo2FA.Duo2faApi.DuoPushAuthenResult.TimedOut;
            string errorMessage = ((string)result["status_msg"]).CamelCaseAddSpaces();
            // Any other result, such as "deny" or "waiting", throws with status_msg spaced out by
            // CamelCaseAddSpaces, so a normal return is always true.
            if (resultText.Equals("allow"))
            {
                resultCode = Duo2FA.Duo2faApi.DuoPushAuthenResult.UserApproved;
            }
            else
            {
                throw new Exception(errorMessage);
            }

            return resultCode == Duo2FA.Duo2faApi.DuoPushAuthenResult.UserApproved;
        }
    }
}
