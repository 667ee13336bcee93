// Stand-in for the Duo two-factor cloud client (namespace Duo). DuoApi reaches no cloud service here: every
// call fails with DuoException, which Security's callers turn into an error result. Web signs and checks
// request/response tokens with HMAC-SHA1, so a response signed with the same keys verifies.
// Only the members that Security calls.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Duo
{
    public interface SleepService
    {
        void Sleep(int ms);
    }

    public interface RandomService
    {
        int GetInt(int maxInt);
    }

    public class DuoException : Exception
    {
        public DuoException(string message) : base(message) { }
    }

    public class DuoApi
    {
        public DuoApi(string ikey, string skey, string host)
        {
            IntegrationKey = ikey;
            SecretKey = skey;
            Host = host;
        }

        public string IntegrationKey { get; }
        public string SecretKey { get; }
        public string Host { get; }

        public T JSONApiCall<T>(string method, string path, Dictionary<string, string> parameters)
        {
            throw new DuoException($"No Duo service is reachable in this build ({method} {Host}{path}).");
        }
    }

    /// <summary>Signed tokens of the form PREFIX|base64(ikey|username|expiry)|hex(hmac).</summary>
    public static class Web
    {
        private const int RequestExpirySeconds = 300;
        private const int AppExpirySeconds = 3600;

        public static string SignRequest(string ikey, string skey, string akey, string username, DateTime? current_time = null)
        {
            if (string.IsNullOrEmpty(username)) return "ERR|The username passed to sign_request() is blank.";
            if (username.Contains("|")) return "ERR|The username passed to sign_request() is invalid.";
            var now = current_time ?? DateTime.UtcNow;
            return Sign("TX", ikey, username, skey, now, RequestExpirySeconds) + ":" + Sign("APP", ikey, username, akey, now, AppExpirySeconds);
        }

        /// <summary>Returns the username when both parts carry valid, unexpired signatures for the same user; else null.</summary>
        public static string VerifyResponse(string ikey, string skey, string akey, string sig_response, DateTime? current_time = null)
        {
            var parts = (sig_response ?? string.Empty).Split(':');
            if (parts.Length != 2) return null;
            var now = current_time ?? DateTime.UtcNow;
            var authUser = Parse(parts[0], "AUTH", ikey, skey, now);
            var appUser = Parse(parts[1], "APP", ikey, akey, now);
            return authUser != null && authUser == appUser ? authUser : null;
        }

        private static string Sign(string prefix, string ikey, string username, string key, DateTime now, int expirySeconds)
        {
            long expiry = (long)(now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds + expirySeconds;
            string cookie = prefix + "|" + Convert.ToBase64String(Encoding.UTF8.GetBytes(username + "|" + ikey + "|" + expiry));
            return cookie + "|" + Hmac(key, cookie);
        }

        private static string Parse(string value, string prefix, string ikey, string key, DateTime now)
        {
            var parts = value.Split('|');
            if (parts.Length != 3 || parts[0] != prefix) return null;
            if (!FixedTimeEquals(Hmac(key, parts[0] + "|" + parts[1]), parts[2])) return null;
            string[] fields;
            try { fields = Encoding.UTF8.GetString(Convert.FromBase64String(parts[1])).Split('|'); }
            catch (FormatException) { return null; }
            if (fields.Length != 3 || fields[1] != ikey || !long.TryParse(fields[2], out var expiry)) return null;
            long nowSeconds = (long)(now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            return nowSeconds < expiry ? fields[0] : null;
        }

        private static string Hmac(string key, string data)
        {
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(key ?? string.Empty)))
                return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(data))).Replace("-", "").ToLowerInvariant();
        }

        private static bool FixedTimeEquals(string a, string b)
        {
            if (a.Length != b.Length) return false;
            int diff = 0;
            for (int i = 0; i < a.Length; i++) diff |= a[i] ^ b[i];
            return diff == 0;
        }
    }
}
