using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The server's operator sign-in checks (AclFilterBuilder): the stored salted password hash and the
    /// per-operator lockout after the configured number of failures.
    /// </summary>
    public class OperatorSignInTests
    {
        private class Answering<T> : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> answer;

            private Answering(Func<IMethodCallMessage, object> answer) : base(typeof(T)) { this.answer = answer; }

            public static T Create(Func<IMethodCallMessage, object> answer) => (T)new Answering<T>(answer).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>A database manager whose sessions hand back the one operator.</summary>
        private class OneOperatorDb : DatabaseManager
        {
            public OneOperatorDb() : base(null) { }

            public Operator Stored;

            public override ISession GetSession() => Answering<ISession>.Create(call => call.MethodName == "GetObject" ? Stored : null);
        }

        private static Operator OperatorWithPassword(long id, string password)
        {
            var op = new Operator { ID = id, UserName = "op" + id };
            op.PasswordSalt = LoginParameters.Make32ByteSalt();
            op.PasswordHash = LoginParameters.ComputePasswordHash(op.PasswordSalt, password);
            return op;
        }

        [Fact]
        public void RightPasswordIsAccepted_WrongOneRefused()
        {
            Operator op = OperatorWithPassword(9101, "Corr3ct horse");
            Guid client = Guid.NewGuid();

            Assert.True(AclFilterBuilder.VerifyCredentials(null, op, new LoginParameters(op.UserName, "Corr3ct horse", client), client));
            Assert.False(AclFilterBuilder.VerifyCredentials(null, op, new LoginParameters(op.UserName, "corr3ct horse", client), client));
        }

        [Fact]
        public void OperatorIsLockedOutAfterConfiguredFailures()
        {
            Operator op = OperatorWithPassword(9102, "Corr3ct horse");
            var db = (OneOperatorDb)FormatterServices.GetUninitializedObject(typeof(OneOperatorDb));
            db.Stored = op;
            var settings = new SystemSettings { PerOperatorFailuresBeforeLockout = 3, PerOperatorLockoutDurationMins = 10 };

            AclFilterBuilder.RecordFailedLogin(null, settings, db, op);
            AclFilterBuilder.RecordFailedLogin(null, settings, db, op);
            Assert.False(AclFilterBuilder.IsLockedOut(op));

            AclFilterBuilder.RecordFailedLogin(null, settings, db, op);
            Assert.True(AclFilterBuilder.IsLockedOut(op));
            // Even the right password no longer signs the operator in.
            Assert.Equal(LoginResult.AuthenticationResult.OperatorLockedOut, new LoginResult(op).Result);
        }
    }
}
