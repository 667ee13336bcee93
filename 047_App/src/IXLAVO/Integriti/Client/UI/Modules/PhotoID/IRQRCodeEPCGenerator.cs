using System;
using System.ComponentModel;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.BarCode.Native;
using DevExpress.XtraReports.Design;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID
{
    /// <summary>
    /// Declares the QR code EPC generator settings.
    /// </summary>
    public class IRQRCodeEPCGenerator : IRQRCodeGenerator
    {
        // Methods
        /// <summary>
        /// Initializes a new instance of the QRCodeEPCGenerator class.
        /// </summary>
        public IRQRCodeEPCGenerator() : base()
        {
            // EPC payment codes are always encoded in Byte mode at level L. These properties are
            // hidden from the designer and from serialization, so the values set here are the only
            // ones used.
            CompactionMode = QRCodeCompactionMode.Byte;
            ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
        }
        /// <summary>
        /// Initializes a new instance of the QRCodeEPCGenerator class.
        /// </summary>
        /// <param name="generator">The QRCodeEPCGenerator object that specifies the object whose data is copied.</param>
        public IRQRCodeEPCGenerator(IRQRCodeEPCGenerator generator)
            : base(generator)
        {
            // The source's values are forced again after copying, so a clone always keeps Byte
            // mode and level L.
            CompactionMode = QRCodeCompactionMode.Byte;
            ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
        }

        
        
        /// <summary>
        /// Gets the code of this symbology.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.Native.BarCodeSymbology object that is the code of the QR EPC symbology.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DXHelpExclude(true)]
        public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.QREPC; } }
        /// <summary>
        /// Gets or sets the conversion mode that is applied to data comprising a barcode.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode object. </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DXHelpExclude(true)]
        public override QRCodeCompactionMode CompactionMode
        {
            get { return base.CompactionMode; }
            set { base.CompactionMode = value; }
        }
        /// <summary>
        /// Gets or sets a value that specifies the error correction level of the generated code.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel enumeration object that is one of the QRCodeErrorCorrectionLevel enumeration members that determines the error correction level of the generated code.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DXHelpExclude(true)]
        public override QRCodeErrorCorrectionLevel ErrorCorrectionLevel
        {
            get { return base.ErrorCorrectionLevel; }
            set { base.ErrorCorrectionLevel = value; }
        }

        protected override BarCodeGeneratorBase CloneGenerator()
        {
            return new IRQRCodeEPCGenerator(this);
        }
        protected override IBarCodePattern Pattern
        {
            get
            {
                // The pattern is cached, so later reads reuse it until barcodePattern is cleared.
                if (barcodePattern != null)
                    return barcodePattern;

                // BinaryData is assigned to itself to run the setter's side effects before the
                // processor refreshes, so the pattern is built from the current data.
                this.BinaryData = this.BinaryData;
                this.RefreshPatternProcessor();
                barcodePattern = PatternProcessor.Pattern;
                return barcodePattern;
            }
        }
        protected override bool IsValidBarcodeData(out string errorText)
        {
            errorText = null;
            // With neither text nor binary data there is nothing to check, so empty data counts as
            // valid.
            if (String.IsNullOrEmpty(this.BarCodeData.Text) && this.BarCodeData.BinaryData.Length == 0)
                return true;
            return base.IsValidBarcodeData(out errorText);
        }
        [DXHelpExclude(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Update(string text, byte[] binaryData)
        {
            // Only the text and binary data are stored here, without any of the work the base
            // Update might do.
            this.Text = text;
            this.BinaryData = binaryData;
        }
    }
}
