using System;
using System.ComponentModel;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.BarCode.Native;
using DevExpress.XtraReports.Design;
using DevExpress.XtraPrinting.Localization;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID
{
    /// <summary>
    /// A QR generator for GS1 data, where a substitute string in the text stands in for FNC1
    /// separators.
    /// </summary>
    public class IRQRCodeGS1Generator : IRQRCodeGenerator
    {
        // Fields
        
        const char GS1Char = (char)0x1D;
        /// <summary>
        /// This constant and the initial field value must stay equal, or the DefaultValue attribute
        /// will misreport when the property is unchanged.
        /// </summary>
        const string defaultFNC1Subst = "#";
        string fnc1Subst = "#";


        // Methods
        /// <summary>
        /// Initializes a new instance of the QRCodeGS1Generator class.
        /// </summary>
        public IRQRCodeGS1Generator()
            : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the QRCodeGS1Generator class.
        /// </summary>
        /// <param name="source">The QRCodeGS1Generator object that specifies the object whose data is copied.</param>
        public IRQRCodeGS1Generator(IRQRCodeGS1Generator source) : base(source)
        {
            this.FNC1Substitute = source.FNC1Substitute;
        }

        /// <summary>
        /// Gets or sets a character that is used as a substitute for the FNC1 symbol.
        /// </summary>
        /// <value>A string value that specifies a character that is used as a substitute for the FNC1 symbol.</value>
        [DefaultValue(defaultFNC1Subst)]
        [XtraSerializableProperty]
        [NotifyParentProperty(true)]
        [DXDisplayName(typeof(DevExpress.XtraPrinting.ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGS1Generator.FNC1Substitute")]
        [DXLocalizedDescription(typeof(DevExpress.Utils.ResFinder), "DevExpress.XtraPrinting.BarCode.QRCodeGS1Generator.FNC1Substitute")]
        public string FNC1Substitute
        {
            get { return fnc1Subst; }
            set { fnc1Subst = value; }
        }

        /// <summary>
        /// Gets the code of this symbology.
        /// </summary>
        /// <value>A DevExpress.XtraPrinting.BarCode.Native.BarCodeSymbology object that is the code of the GS1 QR symbology.</value>
        [Browsable(false)]
        [DXHelpExclude(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.QRGS1; } }

        protected override string MakeDisplayText(string text)
        {
            return base.MakeDisplayText(text);
        }
        protected override string ProcessText(string text)
        {
            // Any literal '%' is doubled first, so that a '%' that stands for FNC1 after
            // substitution can be told apart from real percent signs in the data.
            text = text.Replace("%", "%%");
            text = ReplaceFNC1Symbols(text, '%');
            return base.ProcessText(text);
        }
        protected override string ProcessDataText(string text)
        {
            // In the encoded data each FNC1 substitute becomes the GS character (0x1D).
            text = ReplaceFNC1Symbols(text, GS1Char);
            return base.FormatText(text);
        }
        string ReplaceFNC1Symbols(string text, char c)
        {
            string subst = new string(c, 1);
            // A null or empty substitute disables replacement. This check also keeps Replace from
            // throwing on an empty search string.
            if (!String.IsNullOrEmpty(fnc1Subst))
                text = text.Replace(fnc1Subst, subst);
            return text;
        }
        protected override BarCodeGeneratorBase CloneGenerator()
        {
            return new IRQRCodeGS1Generator(this);
        }
        protected override bool IsValidText(string text, out string errorText)
        {
            // Numeric mode cannot hold a separator, so text that contains the substitute is
            // rejected with a localized message.
            if (CompactionMode == QRCodeCompactionMode.Numeric && text.Contains(fnc1Subst))
            {
                errorText = PreviewLocalizer.GetString(PreviewStringId.Msg_InvalidFNC1Substitute);
                return false;
            }
            // The substitutes become '%' before the base check so that they are tested as
            // encodable characters and not as the raw substitute text.
            text = ReplaceFNC1Symbols(text, '%');
            return base.IsValidText(text, out errorText);
        }
        protected override bool GS1Support { get { return true; } }
    }
}
