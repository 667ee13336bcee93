using System;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The rules the client's login rests on: the server's verdict on an operator, which 011's
    /// AutoUpdateClient turns into a refused login unless it is Success, and the password check.
    /// </summary>
    public class LoginRulesTests
    {
        [Fact]
        public void DisabledOrLockedOutOperatorIsRefused()
        {
            var disabled = new Operator { Disabled = true };
            var lockedOut = new Operator { LockedOutUntil = DateTimeOffset.Now.AddMinutes(5) };
            var lockExpired = new Operator { LockedOutUntil = DateTimeOffset.Now.AddMinutes(-5) };

            Assert.Equal(LoginResult.AuthenticationResult.OperatorDisabled, new LoginResult(disabled).Result);
            Assert.Equal(LoginResult.AuthenticationResult.OperatorLockedOut, new LoginResult(lockedOut).Result);
            Assert.Equal(LoginResult.AuthenticationResult.Success, new LoginResult(lockExpired).Result);
        }

        [Fact]
        public void WrongPasswordOrOtherSaltDoesNotMatchTheStoredHash()
        {
            byte[] salt = Encoding.ASCII.GetBytes("operator-salt");
            byte[] stored = LoginParameters.ComputePasswordHash(salt, "Corr3ct horse");

            Assert.True(LoginParameters.IsHashMatch(stored, LoginParameters.ComputePasswordHash(salt, "Corr3ct horse")));
            Assert.False(LoginParameters.IsHashMatch(stored, LoginParameters.ComputePasswordHash(salt, "corr3ct horse")));
            Assert.False(LoginParameters.IsHashMatch(stored, LoginParameters.ComputePasswordHash(Encoding.ASCII.GetBytes("other-salt"), "Corr3ct horse")));
        }
    }
}
