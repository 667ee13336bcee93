// Stand-in for the DevExpress library (XtraEditors bar code control): a control that draws its
// Text with its symbology's generator and exports that drawing as an image.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraEditors
{
    public class BarCodeControl : Control
    {
        public BarCodeGeneratorBase Symbology { get; set; }
        public bool AutoModule { get; set; }
        public bool ShowText { get; set; } = true;

        /// <summary>The code of Text at the control's size (a blank image without a symbology).</summary>
        public Image ExportToImage() => Symbology?.DrawImage(Text, Size, ShowText) ?? new Bitmap(System.Math.Max(1, Width), System.Math.Max(1, Height));

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var image = ExportToImage()) e.Graphics.DrawImage(image, Point.Empty);
        }
    }
}
