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
    }
}
