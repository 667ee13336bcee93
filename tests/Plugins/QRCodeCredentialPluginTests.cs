using System;
using System.Drawing;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using QRCodeCredentialPlugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The QR code credential plug-in (080), as the host joins it: its IPluginHost, its description,
    /// then IExternalCredentialGenerator.GenerateCredential; the image is read back with ZXing.
    /// </summary>
    public class QRCodeCredentialPluginTests
    {
        private static IExternalCredentialGenerator Generator()
        {
            return (IExternalCredentialGenerator)new QRCodeCredentialPluginHost().GetPluginDescriptors().Single();
        }

        private static DeviceInfo Device(DataInQRCodeType data)
        {
            var config = new QRCodeGeneratorConfiguration { DataInQRCode = data };
            return new DeviceInfo { ID = Guid.NewGuid(), Name = "QR", DeviceType = DeviceType.ExternalCredentialReaderQRCode, Attributes = IntegrationSerializeHelper.SerializeItem(config) };
        }

        private static string Decode(byte[] png)
        {
            using (var bitmap = new Bitmap(new MemoryStream(png)))
                return new ZXing.BarcodeReader().Decode(bitmap)?.Text;
        }

        [Fact]
        public void GeneratesTheCardNumberAsAQRCodeImage()
        {
            var result = Generator().GenerateCredential(Device(DataInQRCodeType.CardNumber),
                new GenerateImageCredentialParams { CardNumber = "123456" }, null, null);

            var credential = Assert.IsType<ImageCredentialCardData>(result.GeneratedCredential);
            Assert.Equal("123456", credential.ExternalCardNumber);
            Assert.Equal("123456", Decode(credential.CredentialData));
        }

        [Fact]
        public void DeviceWithoutSavedSettingsGeneratesWithTheDefaultSettings()
        {
            var device = new DeviceInfo { ID = Guid.NewGuid(), Name = "QR", DeviceType = DeviceType.ExternalCredentialReaderQRCode };
            var result = Generator().GenerateCredential(device, new GenerateImageCredentialParams { CardNumber = "42" }, null, null);

            Assert.Equal("42", Decode(result.GeneratedCredential.CredentialData));
        }

        [Fact]
        public void SiteCodeStyleScalesTheSiteCodeByTheCardNumberBitsAndRefusesMoreThan64Bits()
        {
            var device = Device(DataInQRCodeType.CardNumberAndSiteCode);
            var result = Generator().GenerateCredential(device,
                new GenerateImageCredentialParams { SiteCode = "5", CardNumber = "7", SiteCodeLength = 8, CardNumberLength = 16 }, null, null);

            Assert.Equal("7", result.GeneratedCredential.ExternalCardNumber);
            Assert.Equal((5 * 65536 + 7).ToString(), Decode(result.GeneratedCredential.CredentialData));
            Assert.Throws<Exception>(() => Generator().GenerateCredential(device,
                new GenerateImageCredentialParams { SiteCode = "5", CardNumber = "7", SiteCodeLength = 32, CardNumberLength = 33 }, null, null));
        }
    }
}
