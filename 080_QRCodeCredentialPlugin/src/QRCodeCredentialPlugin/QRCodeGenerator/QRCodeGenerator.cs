using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BarCodeQRCodeGenerator = DevExpress.XtraPrinting.BarCode.QRCodeGenerator;

namespace QRCodeCredentialPlugin.QRCodeGenerator
{
    /// <summary>
    /// Draws a credential's QR code with the bar code generator, in the compaction mode, error
    /// correction level, version and quiet zone the device is configured with.
    /// </summary>
    public static class QRCodeGenerator
    {
        private const int ImageSize = 256;

        /// <summary>The QR code of the text as a PNG image.</summary>
        public static byte[] GenerateQR(QRCodeGeneratorConfiguration config, string data)
        {
            var generator = new BarCodeQRCodeGenerator
            {
                CompactionMode = config.CompactionMode,
                ErrorCorrectionLevel = config.ErrorCorrectionLevel,
                Version = config.QRCodeVersion,
                IncludeQuietZone = config.IncludeQuietZone
            };
            using (var image = generator.DrawImage(data, new Size(ImageSize, ImageSize)))
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
