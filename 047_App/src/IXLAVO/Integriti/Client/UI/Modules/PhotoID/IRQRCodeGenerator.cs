using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.BarCode.Native;
using BarCodeSymbology = DevExpress.XtraPrinting.BarCode.Native.BarCodeSymbology;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID
{
    /// <summary>
    /// Declares the QR code bar code generator settings.
    /// </summary>
    public class IRQRCodeGenerator : BarCode2DGenerator
    {
        // Fields
        QRCodePatternProcessor patternProcessor;
        /// <summary>
        /// Defaults to AlphaNumeric to match the DefaultValue attribute on CompactionMode.
        /// </summary>
        QRCodeCompactionMode mode = QRCodeCompactionMode.AlphaNumeric;
        /// <summary>
        /// The initial value must equal DefaultValue(1.0f), otherwise the designer treats it as
        /// changed and serializes it.
        /// </summary>
        float scaleFactor = 1.0f;

        // Methods
        /// <summary>
        /// Initializes a new instance of the QRCodeGenerator class.
        /// </summary>
        public IRQRCodeGenerator()
            : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the QRCodeGenerator class.
        /// </summary>
        /// <param name="source">The BarCode2DGenerator object that specifies the object whose data is copied.</param>
        public IRQRCodeGenerator(IRQRCodeGenerator source)
        {
            // The base default constructor runs here, so shared 2D settings are not copied from
            // the source; only what Init copies carries over.
            this.Init(source);
        }

        /// <summary>
        /// The cast holds because PatternProcessor only ever creates or stores a
        /// QRCodePatternProcessor.
        /// </summary>
        QRCodePatternProcessor QRCodePatternProcessor { get { return (QRCodePatternProcessor)PatternProcessor; } }

        /// <summary>
        /// Gets or sets the conversion mode that is applied to data comprising a barcode.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode object that is one of the QRCodeCompactionMode enumeration members that determines the compaction mode of the generator. The default value is DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.AlphaNumeric.</value>
        [DefaultValue(QRCodeCompactionMode.AlphaNumeric)]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XtraSerializableProperty]
        [DXDisplayName(typeof(ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.CompactionMode")]
        [DXLocalizedDescription(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.CompactionMode")]
        public virtual QRCodeCompactionMode CompactionMode
        {
            get { return mode; }
            set
            {
                // Returning early keeps the current processor and its settings when the mode is
                // unchanged.
                if (value == mode)
                    return;
                mode = value;
                // A processor is built per mode and GS1 flag. Assign keeps the version, level and
                // quiet zone set on the previous processor.
                QRCodePatternProcessor invokePProc = QRCodePatternProcessor.CreateInstance(mode, GS1Support);
                if (patternProcessor != null)
                    invokePProc.Assign(patternProcessor);
                patternProcessor = invokePProc;
            }
        }
        /// <summary>
        /// Gets or sets a value that specifies the error correction level of the generated code.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel enumeration object that is one of the QRCodeErrorCorrectionLevel enumeration members that determines the error correction level of the generated code.</value>
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XtraSerializableProperty]
        [DefaultValue(QRCodeErrorCorrectionLevel.M)]
        [DXDisplayName(typeof(ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.ErrorCorrectionLevel")]
        [DXLocalizedDescription(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.ErrorCorrectionLevel")]
        public virtual QRCodeErrorCorrectionLevel ErrorCorrectionLevel
        {
            // This value is kept on the processor, so it survives mode changes only through Assign
            // in the CompactionMode setter.
            get { return QRCodePatternProcessor.ErrorCorrectionLevel; }
            set { QRCodePatternProcessor.ErrorCorrectionLevel = value; }
        }
        /// <summary>
        /// Gets or sets a value that specifies whether the quiet zone is included in the printed area of the barcode. 
        /// </summary>
        /// <value><b>true</b> to include the quiet zone; otherwise, <b>false</b>.</value>
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XtraSerializableProperty]
        [DefaultValue(true)]
        [TypeConverter(typeof(DevExpress.Utils.Design.BooleanTypeConverter))]
        [DXDisplayName(typeof(ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.IncludeQuietZone")]
        [DXLocalizedDescription(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.IncludeQuietZone")]
        public bool IncludeQuietZone
        {
            get { return QRCodePatternProcessor.IncludeQuietZone; }
            set { QRCodePatternProcessor.IncludeQuietZone = value; }
        }
        /// <summary>
        /// Gets or sets a value that specifies the bar code symbol size.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.QRCodeVersion object that is one of the QRCodeVersion enumeration members that determines the size of the generated bar code. The default value is DevExpress.XtraPrinting.BarCode.QRCodeVersion.AutoVersion.</value>
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XtraSerializableProperty]
        [DefaultValue(QRCodeVersion.AutoVersion)]
        [DXDisplayName(typeof(ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.Version")]
        [DXLocalizedDescription(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.Version")]
        public QRCodeVersion Version
        {
            get { return QRCodePatternProcessor.Version; }
            set { QRCodePatternProcessor.Version = value; }
        }
        [DefaultValue(1.0f)]
        [XtraSerializableProperty]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DXHelpExclude(true)]
        [Browsable(false)]
        public float ScaleFactor
        {
            get { return scaleFactor; }
            set { scaleFactor = value; }
        }
        /// <summary>
        /// Gets or sets frame options to be assigned to the current QR code.
        /// </summary>
        /// <value>
        /// A <b>QRFrameOptions</b> object containing the frame options.
        /// </value>
        [TypeConverter(typeof(LocalizableExpandableObjectTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        [Editor("DevExpress.XtraPrinting.BarCode.Design.QRFrameUIEditor, DevExpress.XtraEditors.v24.2, Version=24.2.6.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(null)]
        [DXDisplayName(typeof(ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.FrameOptions")]
        [DXLocalizedDescription(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGenerator.FrameOptions")]
        public virtual QRFrameOptions FrameOptions { get; set; }

        bool HasLogo { get { return false; } }
        /// <summary>
        /// True only when data exists and a module size was set explicitly instead of computed
        /// automatically.
        /// </summary>
        internal bool HasModuleValue { get { return BarCodeData != null && !BarCodeData.AutoModule; } }

        protected override void RefreshPatternProcessor()
        {
            base.RefreshPatternProcessor();
        }

        protected override IPatternProcessor PatternProcessor
        {
            get
            {
                // Created lazily, using GS1Support so that the GS1 subclass gets a GS1 capable
                // processor.
                if (patternProcessor == null)
                    patternProcessor = QRCodePatternProcessor.CreateInstance(mode, GS1Support);
                return patternProcessor;
            }
        }
        /// <summary>
        /// Subclasses return true to have their processors built with GS1 handling.
        /// </summary>
        protected virtual bool GS1Support { get { return false; } }

        protected override bool IsSquareBarcode
        {
            get { return true; }
        }
        
        // Methods
        void Init(IRQRCodeGenerator source)
        {
            // The mode is set first so the processor type matches before the source settings are
            // copied into it. FrameOptions is copied by reference, so the clone and the source
            // share one object.
            CompactionMode = source.CompactionMode;
            PatternProcessor.Assign(source.PatternProcessor);
            this.Text = source.Text;
            this.BinaryData = source.BinaryData;
            FrameOptions = source.FrameOptions;
        }
        
        protected override bool IsCorrectSettings(out string errorInfo)
        {
            errorInfo = null;
            return true;
        }
        protected override bool BinaryCompactionMode()
        {
            return CompactionMode == QRCodeCompactionMode.Byte;
        }
        protected override BarCodeGeneratorBase CloneGenerator()
        {
            return new IRQRCodeGenerator(this);
        }
        
        protected override string GetValidCharSet()
        {
            return QRCodePatternProcessor.GetValidCharset();
        }

        protected override bool IsValidText(string text, out string errorText)
        {
            errorText = string.Empty;
            // In Byte mode every character is encodable, so the character set check is skipped.
            if (BinaryCompactionMode())
                return true;
            return QRCodePatternProcessor.IsValidData(text, ref errorText) && base.IsValidText(text, out errorText);
        }

        protected override bool IsValidPattern(IBarCodePattern pattern)
        {
            // An empty pattern means nothing could be encoded, so it is rejected.
            return pattern.Count > 0;
        }

        /// <summary>
        /// Gets the code of this symbology.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.Native.BarCodeSymbology object that is the code of the QR symbology.</value>
        [DXHelpExclude(true)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.QRCode; } }
        protected override void DrawBarCode(IGraphicsBase gr, RectangleF barBounds, RectangleF textBounds, IBarCodeData data, float xModule, float yModule)
        {
            base.DrawBarCode(gr, barBounds, textBounds, data, xModule, yModule);
        }
        protected override bool ShouldShowText(IBarCodeData data)
        {
            // When a frame is set, the human readable text is always hidden; otherwise the base
            // rule decides.
            return FrameOptions == null ? base.ShouldShowText(data) : false;
        }
    }

}
