// Stand-in for the DevExpress library (XtraEditors.BarCodeControl): shows its text as the bar code its
// Symbology generator draws (QR codes come from the QRCoder package).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraEditors
{
    /// <summary>Paints <see cref="Control.Text"/> as a bar code image inside its padding.</summary>
    public class BarCodeControl : BaseControl
    {
        BarCodeGeneratorBase symbology = new QRCodeGenerator();
        bool showText = true;

        public BarCodeControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true); }

        public BarCodeGeneratorBase Symbology { get => symbology; set { symbology = value ?? new QRCodeGenerator(); Invalidate(); } }
        public bool ShowText { get => showText; set { showText = value; Invalidate(); } }
        /// <summary>Modules are sized to fill the control (the only sizing this stand-in draws).</summary>
        public bool AutoModule { get; set; } = true;

        /// <summary>The bar code as drawn at the control's size.</summary>
        public Image ExportToImage() => symbology.DrawImage(Text ?? "", new Size(Math.Max(1, Width), Math.Max(1, Height)), ShowText);

        protected override void OnTextChanged(System.EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var area = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
            if (area.Width <= 0 || area.Height <= 0 || string.IsNullOrEmpty(Text)) return;
            using (var image = symbology.DrawImage(Text, area.Size, ShowText))
                e.Graphics.DrawImage(image, area.Location);
        }
    }
}
