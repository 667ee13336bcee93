using System;
using System.Linq;
using System.Security.Cryptography;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using IXLAVO.MobileAccessEncryptionUtil;
using Xunit;

namespace Security.Tests
{
    public class MobileAccessTests
    {
        [Fact]
        public void CardCredentialDecryptsToSiteCodeAndCardNumber()
        {
            byte[] phoneIdHash = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            byte[] key = Enumerable.Range(100, 32).Select(i => (byte)i).ToArray();

            DtoCredentialData cred = CredentialHelper.GenerateEncryptedCardData(phoneIdHash, key, 0x123456, 0xCAFEBABE);

            Assert.Equal(new byte[] { 1, 16 }, cred.Data.Take(2).ToArray());
            Assert.Equal(32, cred.BleKey.Length);
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = new byte[16];
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.None;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(cred.Data, 2, cred.Data.Length - 2);
                Assert.Equal(new byte[] { 0x38, 0xBE, 0xBA, 0xFE, 0xCA, 0x56, 0x34, 0x12 }, plain.Take(8).ToArray());
            }
            Assert.Equal(MobileAccessAndAcsSharedHasher.HashCredentialData(cred),
                MobileAccessAndAcsSharedHasher.HashCredentialData(CredentialHelper.GenerateEncryptedCardData(phoneIdHash, key, 0x123456, 0xCAFEBABE)));
        }

        [Fact]
        public void CredentialHelperRejectsBadKeyLengthAndSiteKeyNumber()
        {
            Assert.Throws<ArgumentException>(() => CredentialHelper.GenerateEncryptedCardData(new byte[32], new byte[16], 1, 1));
            Assert.Throws<ArgumentException>(() => CredentialHelper.GenerateEncryptedInitialConfigData(new byte[32], new byte[32], 0x1000000));
        }

        [Fact]
        public void AcsLoginHeaderParsesBack()
        {
            var acsId = Guid.NewGuid();
            string header = SecurityUtilities.ProduceRequestHeadersAuthorizationParameter(acsId + "|gate1", "secret");

            SecurityUtilities.ParseAcsLoginRequestHeadersAuthorizationParameter(header, out Guid parsedId, out string secondary, out string apiKey);

            Assert.Equal(acsId, parsedId);
            Assert.Equal("gate1", secondary);
            Assert.Equal("secret", apiKey);
        }

        [Fact]
        public void ErrorReplyCarriesTheInteractionErrorAndSeverity()
        {
            var reply = new DtoMessage(new InteractionBetweenSystemsException(InteractionBetweenSystemsErrorType.AcsOffline, "offline", EventSeverity.Warning));

            Assert.Equal(InteractionBetweenSystemsErrorType.AcsOffline, reply.ErrorType);
            Assert.Equal(EventSeverity.Warning, reply.EventSeverity);
            Assert.Equal("offline", reply.ErrorMessage);
        }
    }
}
