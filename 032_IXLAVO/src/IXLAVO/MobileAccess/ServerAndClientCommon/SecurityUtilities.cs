/*
 * Builds and parses the Base64 "id:password" authorization value, where an ACS id has the form
 * "<guid>|<secondary id>".
 */
using System;
using System.Text;

namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public enum AuthenTokenInvalid
    {
        InvalidToken = 0,
        PasswordNotCheckedYet = 1,
        MfaNotCheckedYet = 2,
        SessionExpired = 3,
    }

    public static class SecurityUtilities
    {
        /// <summary>
        /// For example, "guid|S1" with "pw" becomes the Base64 of the UTF-8 text "guid|S1:pw". No
        /// escaping is done, so neither part may contain ':' if it is to parse back.
        /// </summary>
        public static string ProduceRequestHeadersAuthorizationParameter(string acsIdAndSecondaryId, string password)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(acsIdAndSecondaryId + ":" + password));
        }

        public static void ParseRequestHeadersAuthorizationParameter(string parameter, out string id, out string password)
        {
            // Invalid Base64 throws FormatException here rather than LoginException.
            var decodedParam = Encoding.UTF8.GetString(Convert.FromBase64String(parameter));
            string[] splitParam = decodedParam.Split(new char[] { ':' });
            // Exactly one ':' is allowed, so a password containing ':' splits into three parts and
            // is rejected.
            if (splitParam.Length != 2)
                throw new LoginException(AuthenticationStatus.IncorrectCredentials, "Authorize header needs to be <ACS ID>|<Secondary ACS ID>:<password> format.");
            id = splitParam[0];
            password = splitParam[1];
        }

        public static void ParseAcsLoginRequestHeadersAuthorizationParameter(string parameter, out Guid acsId, out string secondaryAcsId, out string apiKey)
        {
            ParseRequestHeadersAuthorizationParameter(parameter, out string acsIdAndSecondaryId, out apiKey);
            var splitAcsIdAndConnectionId = acsIdAndSecondaryId.Split(new char[] { '|' });
            if (splitAcsIdAndConnectionId.Length != 2)
                throw new LoginException(AuthenticationStatus.IncorrectCredentials, "Authorize header needs to be <ACS ID>|<Secondary ACS ID>:<password> format.");
            // Guid.Parse throws FormatException for a malformed ACS id; the secondary id is kept
            // as text and may be empty.
            acsId = Guid.Parse(splitAcsIdAndConnectionId[0]);
            secondaryAcsId = splitAcsIdAndConnectionId[1];
        }
    }
}
