using System;
using System.ComponentModel;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraReports.Design;
using DevExpress.XtraPrinting.BarCode.Native;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID
{
    /// <summary>
    /// Declares the Micro QR bar code generator settings.
    /// </summary>
    public class IRMicroQRCodeGenerator : BarCode2DGenerator
    {
        // Fields
        MicroQRCodePatternProcessor patternProcessor;
        /// <summary>
        /// Defaults to AlphaNumeric to match the DefaultValue attribute on CompactionMode, so
        /// serialization omits the property when it is unchanged.
        /// </summary>
        MicroQRCodeCompactionMode mode = MicroQRCodeCompactionMode.AlphaNumeric;

        // Methods
        /// <summary>
        /// Initializes a new instance of the MicroQRCodeGenerator class.
        /// </summary>
        public IRMicroQRCodeGenerator()
        {
        }
        /// <summary>
        /// Initializes a new instance of the MicroQRCodeGenerator class.
        /// </summary>
        /// <param name="source">The BarCode2DGenerator object that specifies the object whose data is copied.</param>
        public IRMicroQRCodeGenerator(IRMicroQRCodeGenerator source) : base(source)
        {
            // The base constructor copies the shared 2D settings; Init then copies the Micro QR
            // specific state, which the base type cannot see.
            Init(source);
        }
        // help methods
        internal static bool IsCompatibleSettings(MicroQRCodeVersion version, MicroQRCodeErrorCorrectionLevel errorCorrectionLevel)
        {
            // Micro QR restricts the error correction levels by symbol size. A value cast to -1
            // counts as compatible with every version, and M4 or AutoVersion accept any level.
            switch (version)
            {
                case MicroQRCodeVersion.M1:
                    // M1 has no correction and allows only error detection.
                    return (((int)errorCorrectionLevel == -1) || (errorCorrectionLevel == MicroQRCodeErrorCorrectionLevel.ErrorDetection));
                case MicroQRCodeVersion.M2:
                case MicroQRCodeVersion.M3:
                    // M2 and M3 allow only levels L and M.
                    return (((int)errorCorrectionLevel == -1) || (errorCorrectionLevel == MicroQRCodeErrorCorrectionLevel.L) || (errorCorrectionLevel == MicroQRCodeErrorCorrectionLevel.M));
            }
            // Versions not listed here, such as M4 and AutoVersion, impose no restriction.
            return true;
        }
        internal static bool IsCompatibleSettings(MicroQRCodeVersion version, MicroQRCodeCompactionMode compactionMode)
        {
            // Smaller Micro QR versions support fewer compaction modes. M1 is numeric only, M2
            // adds alphanumeric, and larger versions accept every mode.
            switch (version)
            {
                case MicroQRCodeVersion.M1:
                    return (compactionMode == MicroQRCodeCompactionMode.Numeric);
                case MicroQRCodeVersion.M2:
                    return ((compactionMode == MicroQRCodeCompactionMode.Numeric) || (compactionMode == MicroQRCodeCompactionMode.AlphaNumeric));
            }
            // M3, M4 and AutoVersion accept any compaction mode.
            return true;
        }

        /// <summary>
        /// The cast holds because PatternProcessor only ever creates or stores a
        /// MicroQRCodePatternProcessor.
        /// </summary>
        MicroQRCodePatternProcessor MicroQRCodePatternProcessor { get { return (MicroQRCodePatternProcessor)PatternProcessor; } }


        /// <summary>
        /// Gets or sets a value that specifies the compaction mode of the generator.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.MicroQRCodeCompactionMode object that is one of the MicroQRCodeCompactionMode enumeration members that determines the compaction mode of the generator. The default value is DevExpress.XtraPrinting.BarCode.MicroQRCodeCompactionMode.AlphaNumeric.</value>
        [DefaultValue(MicroQRCodeCompactionMode.AlphaNumeric)]
        [XtraSerializableProperty]
        [TypeConverter(typeof(MicroQRCodeCompactionModeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [NotifyParentProperty(true)]
        [DXDisplayName(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator.CompactionMode")]
        [DXLocalizedDescription(typeof(DevExpress.Utils.ResFinder), "DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator.CompactionMode")]
        public virtual MicroQRCodeCompactionMode CompactionMode
        {
            get { return mode; }
            set
            {
                // Returning early keeps the current processor and its settings when the mode is
                // unchanged.
                if (value == mode)
                    return;
                mode = value;
                // Each compaction mode needs its own processor type, so a new one is built. Assign
                // carries over version, error correction and quiet zone from the old processor so
                // that they are not reset.
                MicroQRCodePatternProcessor invokePProc = MicroQRCodePatternProcessor.CreateInstance(CompactionMode);
                // Before the first access no processor exists yet, so there is nothing to copy.
                if (patternProcessor != null)
                    invokePProc.Assign(patternProcessor);
                patternProcessor = invokePProc;
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies the error correction level of the generated code.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.MicroQRCodeErrorCorrectionLevel enumeration object that is one of the MicroQRCodeErrorCorrectionLevel enumeration members that determines the error correction level of the generated code.</value>
        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        [System.ComponentModel.NotifyParentProperty(true)]
        [XtraSerializableProperty]
        [TypeConverter(typeof(MicroQRCodeErrorCorrectionLevelConverter))]
        [DefaultValue(MicroQRCodeErrorCorrectionLevel.Default)]
        [DXDisplayName(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator.ErrorCorrectionLevel")]
        [DXLocalizedDescription(typeof(DevExpress.Utils.ResFinder), "DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator.ErrorCorrectionLevel")]
        public virtual MicroQRCodeErrorCorrectionLevel ErrorCorrectionLevel
        {
            // This value is kept on the processor instead of a field, so it survives a mode change
            // only because the CompactionMode setter copies it over through Assign.
            get { return MicroQRCodePatternProcessor.ErrorCorrectionLevel; }
            set { MicroQRCodePatternProcessor.ErrorCorrectionLevel = value; }
        }
        /// <summary>
        /// Gets or sets a value that specifies whether the quiet zone is included in the printed area of the barcode. 
        /// </summary>
        /// <value><b>true</b> to include the quiet zone; otherwise, <b>false</b>.</value>
        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        [System.ComponentModel.TypeConverter(typeof(DevExpress.Utils.Design.BooleanTypeConverter))]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        [DXLocalizedDescription(typeof(DevExpress.Utils.ResFinder), "DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator.IncludeQuietZone")]
        [DXDisplayName(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator.IncludeQuietZone")]
        public bool IncludeQuietZone
        {
            get { return MicroQRCodePatternProcessor.IncludeQuietZone; }
            set { MicroQRCodePatternProcessor.IncludeQuietZone = value; }
        }
        /// <summary>
        /// Gets or sets a value that specifies the bar code symbol size.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.MicroQRCodeVersion object that is one of the MicroQRCodeVersion enumeration members that determines the resulting version of the generated barcode.</value>
        [DefaultValue(MicroQRCodeVersion.AutoVersion)]
        [XtraSerializableProperty]
        [TypeConverter(typeof(MicroQRCodeVersionConverter))]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DXDisplayName(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator.Version")]
        [DXLocalizedDescription(typeof(DevExpress.Utils.ResFinder), "DevExpress.XtraPrinting.BarCode.MicroQRCodeGenerator.Version")]
        public MicroQRCodeVersion Version
        {
            get { return MicroQRCodePatternProcessor.Version; }
            set { MicroQRCodePatternProcessor.Version = value; }
        }

        protected override IPatternProcessor PatternProcessor
        {
            get
            {
                // The processor is created lazily for the current mode, so setting properties
                // before any mode change still has a processor to write into.
                if (patternProcessor == null)
                    patternProcessor = MicroQRCodePatternProcessor.CreateInstance(CompactionMode);
                return patternProcessor;
            }
        }

        protected override bool IsSquareBarcode
        {
            get { return true; }
        }

        // Methods
        void Init(IRMicroQRCodeGenerator source)
        {
            // Order matters: the mode is set first so the matching processor exists, and only then
            // are the source settings copied into it. Copying first would leave them on a
            // processor that a later mode change replaces.
            CompactionMode = source.CompactionMode;
            PatternProcessor.Assign(source.PatternProcessor);
            this.Text = source.Text;
            this.BinaryData = source.BinaryData;
        }

        protected override bool IsCorrectSettings(out string errorInfo)
        {
            // This is checked before generation so that an incompatible version, mode and level
            // combination reports a localized message instead of failing while encoding.
            if (!IsCompatibleSettings(this.Version, this.CompactionMode) || !IsCompatibleSettings(this.Version, this.ErrorCorrectionLevel))
            {
                errorInfo = PreviewLocalizer.GetString(PreviewStringId.Msg_IncompatibleMicroQRCodeSettings);
                return false;
            }
            errorInfo = null;
            return true;
        }
        protected override bool BinaryCompactionMode()
        {
            return CompactionMode == MicroQRCodeCompactionMode.Byte;
        }
        protected override BarCodeGeneratorBase CloneGenerator()
        {
            return new IRMicroQRCodeGenerator(this);
        }

        protected override string GetValidCharSet()
        {
            return MicroQRCodePatternProcessor.GetValidCharset();
        }

        protected override bool IsValidText(string text, out string errorText)
        {
            errorText = string.Empty;
            // In Byte mode every character is encodable, so the character set check is skipped.
            if (BinaryCompactionMode())
                return true;
            // Both checks must pass. The base check also sets errorText, and it runs only when the
            // processor check succeeds.
            return MicroQRCodePatternProcessor.IsValidData(text, ref errorText) && base.IsValidText(text, out errorText);
        }

        protected override bool IsValidPattern(IBarCodePattern pattern)
        {
            // An empty pattern means nothing could be encoded, so it is rejected.
            return pattern.Count > 0;
        }

        /// <summary>
        /// Gets the code of this symbology.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.Native.BarCodeSymbology object that is the code of the Micro QR symbology.</value>
        [Browsable(false)]
        [DXHelpExclude(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.MicroQRCode; } }
    }

}
