/*
 * Draws its text rotated so it reads from bottom to top, centred along the control's height, and
 * repaints whenever the text or the size changes.
 */
namespace App.Schematics
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class VerticalLabel : Control
    {
        private string text = "";

        public VerticalLabel()
        {
        }

        public override string Text
        {
            get => this.text;

            set
            {
                this.text = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            float h = this.Size.Height;

            // Moving the origin to the bottom edge and then rotating by 270 degrees makes the x
            // axis run up the control.
            pe.Graphics.TranslateTransform(0.0f, h);
            pe.Graphics.RotateTransform(270);

            using (Brush drawBrush = new SolidBrush(this.ForeColor))
            {
                var textSize = pe.Graphics.MeasureString(this.text, this.Font);
                // Centres the text along the height; a height of 100 and text 40 wide start it at
                // 30, and text longer than the height starts at 0.
                var xPos = Math.Max(0, h / 2 - textSize.Width / 2);
                pe.Graphics.DrawString(this.text, this.Font, drawBrush, xPos, 0);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            this.Invalidate();
            base.OnResize(e);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
