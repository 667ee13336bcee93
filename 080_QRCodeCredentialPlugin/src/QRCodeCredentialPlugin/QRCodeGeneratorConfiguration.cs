using A;
using DevExpress.XtraPrinting.BarCode;
using IXLAVO.Integration.Util;
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util.Translation;
namespace QRCodeCredentialPlugin {
    /// <summary>
    /// Plugin settings shown in the settings editor. Each property carries both SettingCategory and
    /// Display(GroupName) with matching text so it lands in the same group either way.
    /// </summary>
    public class QRCodeGeneratorConfiguration {
        [IRCategory("QR Code Settings")]
        [Display(GroupName = "QR Code Settings")]
        [IRDisplayName("Compaction Mode")]
        [IRDescription("Specify whether numeric, alphanumeric or byte mode should be used to encode the barcode’s data.")]
        public QRCodeCompactionMode CompactionMode { get; set; } = QRCodeCompactionMode.Byte;

        /// <summary>
        /// Gets or sets whether to include quiet zone or not.
        /// </summary>
        /// <value>Whether to include quiet zone or not.</value>
        [IRDescription("")]
        [IRDisplayName("Include Quiet Zone")]
        [IRCategory("QR Code Settings")]
        [Display(GroupName = "QR Code Settings")]
        public bool IncludeQuietZone { get; set; } = true;
        [IRDescription("Specify the amount of redundancy built into the bar code’s coding, to compensate for calculation errors.")]
        [IRCategory("QR Code Settings")]
        [Display(GroupName = "QR Code Settings")]
        [IRDisplayName("Error Correction Level")]
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; } = QRCodeErrorCorrectionLevel.M;
        public QRCodeGeneratorConfiguration() {
            // Runs after the property initializers above, so whatever
            // ConfigurationHelper.Initialize assigns overrides those defaults; the Warning passed
            // here is the LogVerbosity a new configuration starts with.
            ConfigurationHelper.Initialize(this, LogVerbosity.Warning);
        }
        /// <summary>
        /// Gets or sets a barcode version indicating its total dimensions.
        /// </summary>
        /// <value>The QR Code version.</value>
        [IRDescription("Specify the resulting bar code’s size.")]
        [IRDisplayName("QR Code Version")]
        [Display(GroupName = "QR Code Settings")]
        [IRCategory("QR Code Settings")]
        public QRCodeVersion QRCodeVersion { get; set; }
        [IRCategory("QR Code Settings")]
        [IRDescription("Indicates the data that will be encoded into the QR Code.")]
        [IRDisplayName("Data Included In QR Code")]
        [Display(GroupName = "QR Code Settings")]
        public DataInQRCodeType DataInQRCode { get; set; }
        /// <summary>
        /// The logging group name ends with "/", unlike "QR Code Settings"; keep it as it is so it
        /// still matches existing groupings.
        /// </summary>
        [IRDisplayName("Log Verbosity")]
        [IRCategory("Logging")]
        [Display(GroupName = "Logging/")]
        [IRDescription("Only logs of the specified level or higher will be logged.\r\nIf Warning is selected, only Warning, Error and Fatal logs will be written to the log.")]
        public LogVerbosity LogVerbosity { get; set; }
        /// <summary>
        /// Returns an empty string, so anything showing this object as text shows nothing.
        /// </summary>
        public override string ToString() => "";
    }
}
