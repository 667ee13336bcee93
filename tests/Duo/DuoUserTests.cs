using Duo2FA;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests
{
    public class DuoUserTests
    {
        [Fact]
        public void UserStatusReadsAndWritesItsWireName()
        {
            var user = JsonConvert.DeserializeObject<DuoUser>("{\"user_id\":\"U1\",\"status\":\"locked-out\"}");

            Assert.Equal(UserStatus.LockedOut, user.Status);
            Assert.Contains("\"status\":\"locked-out\"", JsonConvert.SerializeObject(user));
            Assert.ThrowsAny<System.Exception>(() => JsonConvert.DeserializeObject<DuoUser>("{\"status\":\"Active\"}"));
        }

        [Fact]
        public void UserWithoutStatusRoundTrips()
        {
            var user = JsonConvert.DeserializeObject<DuoUser>(JsonConvert.SerializeObject(new DuoUser { UserName = "ada" }));

            Assert.Equal("ada", user.UserName);
            Assert.Null(user.Status);
        }
    }
}
