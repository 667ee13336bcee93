using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;

namespace Singletons
{
    public partial class AclFilterBuilder
    {
        /// <summary>Failed sign-ins per operator id since its last success or lockout.</summary>
        private static readonly ConcurrentDictionary<long, int> failedLogins = new ConcurrentDictionary<long, int>();

        /// <summary>Failed sign-ins across the server since the last server lockout.</summary>
        private static int serverFailedLogins;

        /// <summary>An operator stays locked out until its LockedOutUntil time has passed.</summary>
        internal static bool IsLockedOut(Operator op) => op != null && op.LockedOutUntil > DateTimeOffset.Now;

        /// <summary>
        /// Decrypts the password the client sent (keyed by the client id, as LoginParameters encrypts it)
        /// and compares its salted hash with the operator's stored hash.
        /// </summary>
        internal static bool VerifyCredentials(ISession session, Operator op, LoginParameters parameters, Guid clientId)
        {
            string password;
            try
            {
                password = new EasyCrypto(clientId).Decrypt(parameters.EncryptedPassword, "<password-encryption-key>", null);
            }
            catch (Exception)
            {
                return false;
            }
            return password != null && op.PasswordHash != null
                && LoginParameters.IsHashMatch(op.PasswordHash, LoginParameters.ComputePasswordHash(op.PasswordSalt, password));
        }

        /// <summary>Operators matched by user name for domain and external sign-in.</summary>
        internal static Operator FindOperator(ISession session, string userName) =>
            session.CreateQuery<Operator>().Where(Filter.EqualIgnoreCase(nameof(Operator.UserName), userName)).FirstResult();

        internal static void RecordSuccessfulLogin(DatabaseManager databaseManager, Operator op)
        {
            if (op == null)
            {
                return;
            }
            failedLogins.TryRemove(op.ID, out _);
            using (ISession session = databaseManager.GetSession())
            {
                Operator stored = session.GetObject<Operator>(op.ID);
                stored.LoginCount++;
                stored.LastSuccessfulLoginDate = DateTime.Now;
                session.Save(stored);
            }
        }

        /// <summary>
        /// Counts the failure for the operator (locking it out for PerOperatorLockoutDurationMins after
        /// PerOperatorFailuresBeforeLockout failures) and for the server (locking all sign-ins out for
        /// OperatorLockoutTimeMins after NumLoginAttempts failures). A setting of 0 turns either off.
        /// </summary>
        internal static void RecordFailedLogin(ISession session, SystemSettings settings, DatabaseManager databaseManager, Operator op)
        {
            if (settings == null)
            {
                return;
            }
            if (settings.NumLoginAttempts > 0 && System.Threading.Interlocked.Increment(ref serverFailedLogins) >= settings.NumLoginAttempts)
            {
                serverFailedLogins = 0;
                lastRefreshed = DateTimeOffset.Now;
            }
            if (op == null || settings.PerOperatorFailuresBeforeLockout <= 0)
            {
                return;
            }
            if (failedLogins.AddOrUpdate(op.ID, 1, (id, count) => count + 1) >= settings.PerOperatorFailuresBeforeLockout)
            {
                failedLogins.TryRemove(op.ID, out _);
                using (ISession dbSession = databaseManager.GetSession())
                {
                    Operator stored = dbSession.GetObject<Operator>(op.ID);
                    stored.LockedOutUntil = DateTimeOffset.Now.AddMinutes(settings.PerOperatorLockoutDurationMins);
                    dbSession.Save(stored);
                }
            }
        }

        // Call proxies of the sign-in (AclFilterBuilder.Login), each one call written from its callers.
        private static class StateHolder017 { internal static SystemSettings Invoke(IQuery<SystemSettings> query) => query.FirstResult(); }
        private static class SingletonHolder0452 { internal static LoginResult.AuthenticationResult Invoke(LoginResult result) => result.Result; }
        private static class InstanceHolder10812 { internal static Operator Invoke(LoginResult result) => result.MatchingOperator; }
        private static class InstanceHolder0929 { internal static string Invoke(LoginParameters parameters) => parameters.UserName; }
        private static class SingletonHolder652 { internal static Guid Invoke(LoginParameters parameters) => parameters.OAuthProviderId; }
        private static class InstanceHolder1299 { internal static bool Invoke(LoginParameters parameters) => parameters.UseCurrentWindowsUser; }
        private static class Sentinel080 { internal static bool Execute(Guid a, Guid b) => a.Equals(b); }
        private static class InstanceHolder0104 { internal static bool Execute(Guid a, Guid b) => a != b; }
        private static class SelfHolder031 { internal static LoginResult Execute(LoginResult.AuthenticationResult result, Operator op) => new LoginResult(result, op); }
        private static class SingletonHolder0314 { internal static LoginResult Execute(Operator op) => new LoginResult(op); }
        private static class OffsetComparerEnd { internal static bool Execute(DateTimeOffset a, DateTimeOffset b) => a > b; }
        private static class SelfInstanceHolder053 { internal static DateTimeOffset Execute(ref DateTimeOffset start, int minutes) => start.AddMinutes(minutes); }
        private static class RateLimitIntervalHolder { internal static int Invoke(SystemSettings settings) => settings.OperatorLockoutTimeMins; }
        private static class InstanceHolder7 { internal static DateTimeOffset Current2() => DateTimeOffset.Now; }
        private static class StateHolder057 { internal static Operator Invoke(IQuery<Operator> query) => query.FirstResult(); }
        private static class ComponentSlot100 { internal static IQuery<Operator> Invoke(IQuery<Operator> query, FilterExpression filter) => query.Where(filter); }
        private static class FilterHolder { internal static PropertyExpression Execute(string propertyName, object value) => Filter.EqualIgnoreCase(propertyName, value); }
        private static class SelfInstanceHolder033 { internal static TwoFactorAuthData Invoke(Operator op) => op.TwoFactorAuthData; }
        private static class SentinelHolder029 { internal static TwoFactorAuthMode Invoke(TwoFactorAuthData data) => data.Mode; }
        private static class SingletonHolder1075 { internal static bool Execute(TwoFactorAuthMode a, TwoFactorAuthMode b) => a == b; }
        private static class InstanceHolder0463 { internal static bool Invoke(TypeRight right) => right.Allowed; }
        private static class InstanceHolder0682 { internal static bool Invoke(TypeRight right) => right.AllowsAccess; }
        // The same call as the review driver's BoolParser (Proxies.ReviewDriver.cs).
        private static class BoolParser { internal static bool Invoke(string a, string b) => string.Equals(a, b); }
        private static class StaticHolder088
        {
            internal static AuthenticationMode Invoke(Operator op) => op.AuthenticationMode;
            internal static AuthenticationMode Execute(Operator op) => op.AuthenticationMode;
        }
        private static class SharedHolder143 { internal static bool Invoke(ServerInformation info) => info.AllowBuiltInAuthentication; }
        private static class DefaultHolder012 { internal static bool Invoke(ServerInformation info) => info.Enable2FALogin; }
        private static class SingletonHolder11615 { internal static TwoFactorAuthMode Invoke(ServerInformation info) => info.TwoFactorAuthMode; }
        private static class SingletonHolder02910 { internal static bool Invoke(ServerInformation info) => info.SSOEnabled; }
        private static class InstanceHolder05610 { internal static bool Invoke(ServerInformation info) => info.AllowCurrentWindowsUserAuthentication; }
        private static class SentinelHolder021 { internal static bool Invoke(ServerInformation info) => info.AllowOAuthAuthentication; }
        private static class Sentinel014 { internal static bool Invoke(ServerInformation info) => info.AllowADAuthentication; }

        // Call proxies of HandleEntityChange (AclFilterBuilder.Login) over the ORM change token.
        private static class SingletonHolder1072 { internal static string Invoke(EntityChange change) => change.EntityTypeName; }
        private static class SessionDoorAccessProvider { internal static Type Invoke(ISession session, string entityName) => session.GetEntityType(entityName); }
        private static class Singleton039 { internal static object Invoke(EntityChangeBase change) => change.Identity; }
        private static class SharedHolder095 { internal static IList<PropertyValue> Invoke(EntityChange change) => change.Changes; }
        private static class StaticHolder129 { internal static object Invoke(PropertyValue property) => property.Value; }
        private static class SingletonHolder185 { internal static bool Invoke(EntityChange change) => change.Create; }
        private static class DefaultHolder032 { internal static string Invoke(PropertyValue property) => property.PropertyName; }
    }
}
