/*
 * Draws a string into a layout rectangle and can resize the font so the text fits. The constructor
 * measures the string once at the given font on the supplied Graphics. Draw measures it again and
 * scales the font, either to fill LayoutRectangle (BestFit) or back to that first measured size.
 * An optional Transform is combined with the graphics transform just for the DrawString call, and
 * the previous transform is put back afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.Utilities;

namespace DesignTools
{
    public class FittedStringRenderer
    {
        private string _string;
        private Font _font;
        private Brush _brush;
        private RectangleF _layoutRectangle;
        private StringFormat _format;
        private TextSizing _sizingStyle;
        private Matrix _transform;
        /// <summary>
        /// Size of the string at construction time, used as the scaling target when SizingStyle is
        /// not BestFit; later changes to String or Font do not update it.
        /// </summary>
        private SizeF _unitSize;
        private bool _isScalingText;

        public FittedStringRenderer(string theString, Font font, Brush brush, RectangleF layoutRectangle,
            StringFormat format, TextSizing sizingStyle, Graphics graphics, bool isScalingText)
        {
            String = theString;
            Font = font;
            Brush = brush;
            LayoutRectangle = layoutRectangle;
            Format = format;
            SizingStyle = sizingStyle;
            _isScalingText = isScalingText;
            // Measured from an origin point rather than a rectangle, so no width limit wraps the
            // text.
            _unitSize = graphics.MeasureString(String, font, new PointF(),format);
        }

        public string String
        {
            get { return _string; }
            set
            {
                _string = value;
            }
        }

        public Font Font
        {
            get { return _font; }
            set
            {
                _font = value;
            }
        }

        public Brush Brush
        {
            get { return _brush; }
            set
            {
                _brush = value;
            }
        }

        public RectangleF LayoutRectangle
        {
            get { return _layoutRectangle; }
            set
            {
                _layoutRectangle = value;
            }
        }

        public StringFormat Format
        {
            get { return _format; }
            set
            {
                _format = value;
            }
        }

        public TextSizing SizingStyle
        {
            get { return _sizingStyle; }
            set
            {
                _sizingStyle = value;
            }
        }

        public Matrix Transform
        {
            get { return _transform; }
            set
            {
                _transform = value;
            }
        }

        /// <summary>
        /// The smoothing, compositing and pixel-offset settings stay on the passed Graphics after
        /// Draw returns.
        /// </summary>
        public void Draw(Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.CompositingMode = CompositingMode.SourceOver;
            graphics.PixelOffsetMode = PixelOffsetMode.Half;

            var font = Font;
 
            if (_isScalingText)
            {
                // Measured without Format, unlike _unitSize.
                var stringSize = graphics.MeasureString(String, font);
                // Taking the smaller ratio keeps both dimensions inside the target; e.g. rectangle
                // 200x40, text 100x10 gives ratios 2 and 4, so a 12pt font becomes 24pt.
                var diffScale = Math.Min(SizingStyle == TextSizing.BestFit
                    ? LayoutRectangle.Width / stringSize.Width
                    : _unitSize.Width / stringSize.Width,
                    SizingStyle == TextSizing.BestFit
                        ? LayoutRectangle.Height / stringSize.Height
                        : _unitSize.Height / stringSize.Height);
                // A zero ratio would ask for a zero-point font, which Font rejects, so the
                // original font is kept.
                if (diffScale != 0)
                {
                    font = new Font(font.FontFamily, font.SizeInPoints * diffScale, font.Style, GraphicsUnit.Point,
                        font.GdiCharSet, font.GdiVerticalFont);
                }
                
            }

            if (Transform != null)
            {
                using (var temp = graphics.Transform)
                {
                    // The clone is modified so the original matrix stays untouched for restoring;
                    // Multiply's default prepend order applies Transform before the existing
                    // transform.
                    using (var transform = temp.Clone())
                    {
                        transform.Multiply(Transform);
                        graphics.Transform = transform;
                        graphics.DrawString(String, font, Brush, LayoutRectangle, Format);
                        graphics.Transform = temp;
                    }
                }
            }
            else
            {
                graphics.DrawString(String, font, Brush, LayoutRectangle, Format);
            }
        }

    }
}
