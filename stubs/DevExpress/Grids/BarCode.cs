// Stand-in for the DevExpress library (XtraPrinting bar codes): QR generators whose pattern comes from the
// QRCoder package; a generator draws its text as a QR code image.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting.BarCode.Native;

namespace DevExpress.XtraPrinting
{
    /// <summary>Drawing surface of bar code generators.</summary>
    public interface IGraphicsBase { Graphics Graphics { get; } void FillRectangle(Brush brush, RectangleF rect); }
    public class GdiGraphicsBase : IGraphicsBase
    {
        public GdiGraphicsBase(Graphics g) { Graphics = g; }
        public Graphics Graphics { get; }
        public void FillRectangle(Brush brush, RectangleF rect) => Graphics.FillRectangle(brush, rect);
    }
    public class ResFinder { }
}

namespace DevExpress.XtraPrinting.Localization
{
    public enum PreviewStringId { ExportOptionsCaption, Msg_InvalidFNC1Substitute, Msg_IncompatibleMicroQRCodeSettings, Msg_InvalidBarcodeText, Msg_InvalidBarcodeData }
    public static class PreviewLocalizer
    {
        public static string GetString(PreviewStringId id) => id == PreviewStringId.ExportOptionsCaption ? "Export Options" : id == PreviewStringId.Msg_IncompatibleMicroQRCodeSettings ? "The bar code settings are incompatible." : "The bar code text is not valid.";
    }
}

namespace DevExpress.XtraPrinting.BarCode.Native
{
    public enum BarCodeSymbology { QRCode, MicroQRCode, QREPC, QRGS1 }
    public interface IBarCodePattern { int Count { get; } bool this[int row, int col] { get; } }
    public interface IBarCodeData { string Text { get; } byte[] BinaryData { get; } bool AutoModule { get; } bool ShowText { get; } }
    public interface IPatternProcessor
    {
        IBarCodePattern Pattern { get; }
        void Assign(IPatternProcessor source);
        void RefreshPattern(object data, bool isBinary);
    }

    internal class ModulePattern : IBarCodePattern
    {
        readonly BitArray[] rows;
        internal ModulePattern(BitArray[] rows) { this.rows = rows; }
        public int Count => rows.Length;
        public bool this[int row, int col] => rows[row][col];
    }

    /// <summary>Turns the bar code text into QR modules through QRCoder.</summary>
    public class QRCodePatternProcessor : IPatternProcessor
    {
        protected QRCodePatternProcessor(QRCodeCompactionMode mode, bool gs1) { Mode = mode; GS1 = gs1; }
        public static QRCodePatternProcessor CreateInstance(QRCodeCompactionMode mode, bool gs1Support) => new QRCodePatternProcessor(mode, gs1Support);
        public QRCodeCompactionMode Mode { get; }
        public bool GS1 { get; }
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; } = QRCodeErrorCorrectionLevel.M;
        public bool IncludeQuietZone { get; set; } = true;
        public QRCodeVersion Version { get; set; }
        public IBarCodePattern Pattern { get; private set; } = new ModulePattern(new BitArray[0]);
        public void Assign(IPatternProcessor source)
        {
            if (source is QRCodePatternProcessor q) { ErrorCorrectionLevel = q.ErrorCorrectionLevel; IncludeQuietZone = q.IncludeQuietZone; Version = q.Version; }
        }
        public string GetValidCharset() => Mode == QRCodeCompactionMode.Numeric ? "0123456789" : Mode == QRCodeCompactionMode.AlphaNumeric ? "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ $%*+-./:" : "";
        public bool IsValidData(string text, ref string error)
        {
            var set = GetValidCharset();
            if (set.Length == 0 || (text ?? "").All(c => set.IndexOf(c) >= 0)) return true;
            error = DevExpress.XtraPrinting.Localization.PreviewLocalizer.GetString(DevExpress.XtraPrinting.Localization.PreviewStringId.Msg_InvalidBarcodeText);
            return false;
        }
        public void RefreshPattern(object data, bool isBinary)
        {
            var text = data is byte[] b ? System.Text.Encoding.UTF8.GetString(b) : Convert.ToString(data) ?? "";
            var level = (QRCoder.QRCodeGenerator.ECCLevel)(int)ErrorCorrectionLevel;
            using (var gen = new QRCoder.QRCodeGenerator())
            using (var code = gen.CreateQrCode(text, level, forceUtf8: false, utf8BOM: false, eciMode: QRCoder.QRCodeGenerator.EciMode.Default, requestedVersion: Version == QRCodeVersion.AutoVersion ? -1 : (int)Version))
            {
                var rows = code.ModuleMatrix.ToArray();
                if (!IncludeQuietZone && rows.Length > 8) rows = rows.Skip(4).Take(rows.Length - 8).Select(r => { var n = new BitArray(r.Length - 8); for (int i = 0; i < n.Length; i++) n[i] = r[i + 4]; return n; }).ToArray();
                Pattern = new ModulePattern(rows);
            }
        }
    }
    public class MicroQRCodePatternProcessor : IPatternProcessor
    {
        readonly QRCodePatternProcessor inner;
        protected MicroQRCodePatternProcessor(MicroQRCodeCompactionMode mode) { Mode = mode; inner = QRCodePatternProcessor.CreateInstance((QRCodeCompactionMode)(int)mode, false); }
        public static MicroQRCodePatternProcessor CreateInstance(MicroQRCodeCompactionMode mode) => new MicroQRCodePatternProcessor(mode);
        public MicroQRCodeCompactionMode Mode { get; }
        public MicroQRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; } = MicroQRCodeErrorCorrectionLevel.L;
        public bool IncludeQuietZone { get => inner.IncludeQuietZone; set => inner.IncludeQuietZone = value; }
        public MicroQRCodeVersion Version { get; set; }
        public IBarCodePattern Pattern => inner.Pattern;
        public void Assign(IPatternProcessor source)
        {
            if (source is MicroQRCodePatternProcessor m) { ErrorCorrectionLevel = m.ErrorCorrectionLevel; IncludeQuietZone = m.IncludeQuietZone; Version = m.Version; }
        }
        public string GetValidCharset() => inner.GetValidCharset();
        public bool IsValidData(string text, ref string error) => inner.IsValidData(text, ref error);
        /// <summary>Drawn as a plain QR code (QRCoder has no micro QR symbology).</summary>
        public void RefreshPattern(object data, bool isBinary)
        {
            inner.ErrorCorrectionLevel = ErrorCorrectionLevel == MicroQRCodeErrorCorrectionLevel.ErrorDetection ? QRCodeErrorCorrectionLevel.L : (QRCodeErrorCorrectionLevel)((int)ErrorCorrectionLevel - 1);
            inner.RefreshPattern(data, isBinary);
        }
    }
}

namespace DevExpress.XtraPrinting.BarCode
{
    public enum QRCodeCompactionMode { Numeric, AlphaNumeric, Byte }
    public enum QRCodeErrorCorrectionLevel { L, M, Q, H }
    public enum QRCodeVersion { AutoVersion, Version1, Version2, Version3, Version4, Version5, Version6, Version7, Version8, Version9, Version10, Version11, Version12, Version13, Version14, Version15, Version16, Version17, Version18, Version19, Version20, Version21, Version22, Version23, Version24, Version25, Version26, Version27, Version28, Version29, Version30, Version31, Version32, Version33, Version34, Version35, Version36, Version37, Version38, Version39, Version40 }
    public enum MicroQRCodeCompactionMode { Numeric, AlphaNumeric, Byte }
    public enum MicroQRCodeErrorCorrectionLevel { Default = -1, ErrorDetection, L, M, Q }
    public enum MicroQRCodeVersion { AutoVersion, M1, M2, M3, M4 }
    public class QRFrameOptions { }
    public class MicroQRCodeVersionConverter : EnumConverter { public MicroQRCodeVersionConverter() : base(typeof(MicroQRCodeVersion)) { } }
    public class MicroQRCodeErrorCorrectionLevelConverter : EnumConverter { public MicroQRCodeErrorCorrectionLevelConverter() : base(typeof(MicroQRCodeErrorCorrectionLevel)) { } }
    public class MicroQRCodeCompactionModeConverter : EnumConverter { public MicroQRCodeCompactionModeConverter() : base(typeof(MicroQRCodeCompactionMode)) { } }

    class BarCodeData : IBarCodeData
    {
        public string Text { get; set; }
        public byte[] BinaryData { get; set; } = new byte[0];
        public bool AutoModule { get; set; } = true;
        public bool ShowText { get; set; }
    }

    public abstract class BarCodeGeneratorBase
    {
        readonly BarCodeData data = new BarCodeData();
        /// <summary>The pattern last built; cleared whenever the text or data changes.</summary>
        protected IBarCodePattern barcodePattern;
        public string Text { get => data.Text; set { data.Text = value; barcodePattern = null; } }
        public byte[] BinaryData { get => data.BinaryData; set { data.BinaryData = value ?? new byte[0]; barcodePattern = null; } }
        protected IBarCodeData BarCodeData => data;
        [Browsable(false)] public abstract BarCodeSymbology SymbologyCode { get; }
        protected virtual BarCodeGeneratorBase CloneGenerator() => (BarCodeGeneratorBase)MemberwiseClone();
        public object Clone() => CloneGenerator();
        protected virtual bool IsValidText(string text, out string errorText) { errorText = string.Empty; return true; }
        protected virtual bool IsValidBarcodeData(out string errorText) => IsValidText(data.Text, out errorText);
        protected virtual string MakeDisplayText(string text) => text;
        protected virtual string ProcessText(string text) => text;
        protected virtual string ProcessDataText(string text) => text;
        protected string FormatText(string text) => text;
        protected virtual bool ShouldShowText(IBarCodeData d) => d.ShowText;
        public virtual void Update(string text, byte[] binaryData) { Text = text; BinaryData = binaryData; }
        protected abstract void DrawBarCode(IGraphicsBase gr, RectangleF barBounds, RectangleF textBounds, IBarCodeData d, float xModule, float yModule);

        /// <summary>Draws the code of the given text (and the text below it when showText) into an image.</summary>
        public Image DrawImage(string text, Size size, bool showText = false)
        {
            Text = text;
            data.ShowText = showText;
            var bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                var textH = ShouldShowText(data) ? 16f : 0f;
                var bar = new RectangleF(0, 0, size.Width, size.Height - textH);
                DrawBarCode(new GdiGraphicsBase(g), bar, new RectangleF(0, bar.Bottom, size.Width, textH), data, 0, 0);
                if (textH > 0) using (var f = new Font("Arial", 9f)) g.DrawString(MakeDisplayText(text), f, Brushes.Black, new RectangleF(0, bar.Bottom, size.Width, textH), new StringFormat { Alignment = StringAlignment.Center });
            }
            return bmp;
        }
    }

    public abstract class BarCode2DGenerator : BarCodeGeneratorBase
    {
        protected BarCode2DGenerator() { }
        protected BarCode2DGenerator(BarCode2DGenerator source) { Text = source.Text; BinaryData = source.BinaryData; }
        protected abstract IPatternProcessor PatternProcessor { get; }
        protected virtual bool IsSquareBarcode => false;
        protected virtual bool IsCorrectSettings(out string errorInfo) { errorInfo = null; return true; }
        protected virtual bool BinaryCompactionMode() => false;
        protected virtual string GetValidCharSet() => "";
        protected virtual bool IsValidPattern(IBarCodePattern pattern) => pattern.Count > 0;
        protected virtual void RefreshPatternProcessor() => PatternProcessor.RefreshPattern(BinaryData != null && BinaryData.Length > 0 && BinaryCompactionMode() ? (object)BinaryData : ProcessText(Text ?? ""), BinaryCompactionMode());
        protected virtual IBarCodePattern Pattern { get { RefreshPatternProcessor(); return PatternProcessor.Pattern; } }
        /// <summary>Fills one square per dark module, scaled to the bar bounds.</summary>
        protected override void DrawBarCode(IGraphicsBase gr, RectangleF barBounds, RectangleF textBounds, IBarCodeData d, float xModule, float yModule)
        {
            if (!IsCorrectSettings(out _) || !IsValidBarcodeData(out _)) return;
            var p = Pattern;
            int n = p.Count;
            if (!IsValidPattern(p) || n == 0) return;
            float size = Math.Min(barBounds.Width, barBounds.Height);
            float w = d.AutoModule || xModule <= 0 ? size / n : xModule, h = d.AutoModule || yModule <= 0 ? size / n : yModule;
            float x0 = barBounds.Left + (barBounds.Width - w * n) / 2, y0 = barBounds.Top + (barBounds.Height - h * n) / 2;
            for (int r = 0; r < n; r++)
                for (int c = 0; c < n; c++)
                    if (p[r, c]) gr.FillRectangle(Brushes.Black, new RectangleF(x0 + c * w, y0 + r * h, w, h));
        }
    }

    public class QRCodeGenerator : BarCode2DGenerator
    {
        QRCodePatternProcessor processor;
        QRCodeCompactionMode mode = QRCodeCompactionMode.AlphaNumeric;
        public QRCodeCompactionMode CompactionMode { get => mode; set { if (mode == value) return; mode = value; var p = QRCodePatternProcessor.CreateInstance(value, false); if (processor != null) p.Assign(processor); processor = p; } }
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get => Processor.ErrorCorrectionLevel; set => Processor.ErrorCorrectionLevel = value; }
        public bool IncludeQuietZone { get => Processor.IncludeQuietZone; set => Processor.IncludeQuietZone = value; }
        public QRCodeVersion Version { get => Processor.Version; set => Processor.Version = value; }
        public QRFrameOptions FrameOptions { get; set; }
        QRCodePatternProcessor Processor => processor ?? (processor = QRCodePatternProcessor.CreateInstance(mode, false));
        protected override IPatternProcessor PatternProcessor => Processor;
        protected override bool BinaryCompactionMode() => mode == QRCodeCompactionMode.Byte;
        protected override bool IsSquareBarcode => true;
        public override BarCodeSymbology SymbologyCode => BarCodeSymbology.QRCode;
    }
    public class QRCodeEPCGenerator : QRCodeGenerator { public override BarCodeSymbology SymbologyCode => BarCodeSymbology.QREPC; }
    public class QRCodeGS1Generator : QRCodeGenerator { public string FNC1Substitute { get; set; } public override BarCodeSymbology SymbologyCode => BarCodeSymbology.QRGS1; }
    public class MicroQRCodeGenerator : BarCode2DGenerator
    {
        MicroQRCodePatternProcessor processor;
        public MicroQRCodeCompactionMode CompactionMode { get; set; } = MicroQRCodeCompactionMode.AlphaNumeric;
        public MicroQRCodeErrorCorrectionLevel ErrorCorrectionLevel { get => Processor.ErrorCorrectionLevel; set => Processor.ErrorCorrectionLevel = value; }
        public bool IncludeQuietZone { get => Processor.IncludeQuietZone; set => Processor.IncludeQuietZone = value; }
        public MicroQRCodeVersion Version { get => Processor.Version; set => Processor.Version = value; }
        MicroQRCodePatternProcessor Processor => processor ?? (processor = MicroQRCodePatternProcessor.CreateInstance(CompactionMode));
        protected override IPatternProcessor PatternProcessor => Processor;
        protected override bool BinaryCompactionMode() => CompactionMode == MicroQRCodeCompactionMode.Byte;
        public override BarCodeSymbology SymbologyCode => BarCodeSymbology.MicroQRCode;
    }
}
