using System;
using System.Security;
using System.Windows.Forms;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class IntegrationUtilTests
    {
        [Fact]
        public void IntegrationPasswordIsStoredEncryptedAndReadBack()
        {
            var stored = Encryption.EncryptIntegrationPassword("Door-Panel-42");

            Assert.NotEqual("Door-Panel-42", stored);
            Assert.Equal("Door-Panel-42", Encryption.DecryptIntegrationPassword(stored));
        }

        [Fact]
        public void PasswordSavedBeforeEncryptionIsReadAsItIs()
        {
            Assert.Equal("plain-old-password", Encryption.DecryptIntegrationPassword("plain-old-password"));
            Assert.Equal("", Encryption.DecryptIntegrationPassword(""));
        }

        [Fact]
        public void StringEncryptedForOneSecretDoesNotOpenWithAnother()
        {
            var secret = Guid.NewGuid();
            var encrypted = Encryption.EncryptString("site settings", secret);

            Assert.Equal("site settings", Encryption.DecryptString(encrypted, secret));
            Assert.Throws<SecurityException>(() => Encryption.DecryptString(encrypted, Guid.NewGuid()));
        }

        [Fact]
        public void DigitalPtzTakesPanTiltZoomAndHomeOnly()
        {
            using (var parent = new Panel())
            {
                var view = new Panel { Parent = parent };
                var ptz = new DigitalPtzController(view);

                Assert.True(ptz.IsSupportedCommand(PtzCommand.UpLeft));
                Assert.True(ptz.IsSupportedCommand(PtzCommand.ZoomOut));
                Assert.True(ptz.IsSupportedCommand(PtzCommand.Home));
                Assert.False(ptz.IsSupportedCommand(PtzCommand.Tour));
                Assert.False(ptz.IsSupportedCommand(PtzCommand.FocusNear));
            }
        }
    }
}
