/*
 * A text label drawn inside a rectangular box. Property setters feed three update paths. A font
 * change recomputes the bounds from the measured text. A label change or a resize refits the font
 * to the box. A colour or opacity change rebuilds the brush. In BestFit mode the bounds and the
 * font drive each other, and m_updatingFontSize stops that from looping. The brush is swapped
 * under a write lock and read under a read lock while rendering. Rendering either draws straight
 * to the surface or queues a cloned brush for direct printing. OnBeginEdit takes a snapshot that
 * OnCancelEdit restores.
 */
using DesignTools;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using HorizontalAlignment = IXLAVO.Integriti.Design.Utilities.HorizontalAlignment;

namespace IXLAVO.Integriti.Design.Elements
{
    public class LabelElement : BoundedElement
    {
        /// <summary>
        /// Built from TextColor with Opacity as its alpha. UpdateBrushColor replaces it under the
        /// write lock of m_brushLock, so a RenderImpl that holds the read lock never sees it
        /// disposed in mid-draw.
        /// </summary>
        private Brush m_textBrush;
        private ReaderWriterLockSlim m_brushLock = new ReaderWriterLockSlim();

        private Font m_textFont;

        private Color m_textColor = Color.Black;
        private string m_label = "";
        /// <summary>
        /// Set while UpdateFontSize assigns TextFont. TextFontUpdated then skips UpdateBounds, so
        /// the bounds are not shrunk back to the measured text, which would undo the resize that
        /// caused the refit.
        /// </summary>
        private bool m_updatingFontSize;

        #region Design-time properties

        [IRCategory("Default Display Settings")]
        [IRDisplayName("Text Sizing")]
        public TextSizing TextSizingStyle { get; set; } = TextSizing.BestFit;

        [IRDisplayName("Hotizontal Alignment")]
        [IRCategory("Text Alignment")]
        public HorizontalAlignment HorizontalTextAlign { get; set; } = HorizontalAlignment.Centre;

        [IRDisplayName("Vertical Alignment")]
        [IRCategory("Text Alignment")]
        public VerticalAlignment VerticalTextAlign { get; set; } = VerticalAlignment.Centre;

        #endregion

        #region AddElement

        public LabelElement()
        {
            // The brush is created at once, so RenderImpl has a brush before any colour or opacity
            // is set.
            UpdateBrushColor();
            TagPositionType = TagPositionTypes.Disabled;
        }

        /// <summary>
        /// This function fixes the default settings of the element.,
        /// overwrite in child classes 
        /// </summary>
        /// <param name="location">The Point in which the mouse
        /// went down</param>
        public override void InitializeDefaultSettings(PointF location)
        {
            base.InitializeDefaultSettings(location);
            // UpdateFontSize checks m_initialized, so setting the default text here does not refit
            // the font before the element is initialized.
            Label = TS.Translate("New Label");
        }

        public override void Initialized()
        {
            base.Initialized();

            // Only a label with no stored size, such as a newly placed one, is sized from its
            // text. A loaded label keeps its saved width and height.
            if (Height == 0 || Width == 0)
            {
                UpdateBounds();
            }
        }


        #endregion

        public override ElementTypes ElementType
        {
            get { return ElementTypes.LabelElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Label";
        }

        #region Element properties

        [XmlIgnore]
        [IRCategory("Default Display Settings")]
        [IRDisplayName("Text Font")]
        public Font TextFont
        {
            get
            {
                // Fallback order: the label's own font, then the Settings font, then a new Arial
                // 12pt. The last case creates a new Font object on every get.
                if (m_textFont != null)
                {
                    return m_textFont;
                }

                if (Settings != null && Settings.TextFont != null)
                {
                    return Settings.TextFont;
                }

                return new Font("Arial", 12, FontStyle.Regular);
            }
            set
            {
                // Compares references only, so assigning the same instance again does not
                // re-measure.
                if (m_textFont != value)
                {
                    m_textFont = value;
                    TextFontUpdated();
                }
            }
        }

        [Browsable(false)]
        [XmlElement("TextFont")]
        public string XMLTextFont
        {

            get { return FontXmlConverter.ConvertToString(TextFont); }
            // Loading goes through the TextFont setter, but UpdateBounds returns early until the
            // element is initialized.
            set { TextFont = FontXmlConverter.ConvertToFont(value); }
        }

        internal virtual void TextFontUpdated()
        {
            // Skipped when UpdateFontSize is the caller, to stop the font and the bounds from
            // resetting each other.
            if (!m_updatingFontSize)
            {
                UpdateBounds();
            }
        }


        [IRDisplayName("Text Color")]
        [IRCategory("Default Display Settings")]
        [XmlIgnore]
        public Color TextColor
        {
            get { return m_textColor; }
            set
            {
                if (m_textColor != value)
                {
                    m_textColor = value;
                    TextColorUpdated();
                }
            }
        }

        [Browsable(false)]
        public string TextColorXml
        {
            // Opaque black is written as "-16777216", its signed ARGB integer, and Color.Empty as
            // the token "Empty".
            get { return TextColor == Color.Empty ? "Empty" : TextColor.ToArgb() + ""; }
            set
            {
                // Both the "Empty" token and text that does not parse as an integer load as black.
                if (value.Equals("Empty"))
                {
                    TextColor = Color.Black;
                }
                else
                {
                    if (int.TryParse(value, out var argbValue))
                    {
                        TextColor = Color.FromArgb(argbValue);
                    }
                    else
                    {
                        TextColor = Color.Black;
                    }
                }
            }
        }

        internal virtual void TextColorUpdated()
        {
            UpdateBrushColor();
        }


        [IRCategory("Default Display Settings")]
        [IRDisplayName("Label Text")]
        public virtual string Label
        {
            get { return m_label; }
            set
            {
                if (m_label != value)
                {
                    // Literal backslash-r and backslash-n sequences become real line breaks. For
                    // example, the typed text Line1\nLine2 becomes two lines. The inequality test
                    // compares the raw value with the converted text, so setting the same escaped
                    // string again still runs LabelUpdated.
                    m_label = value.Replace("\\r", "\r").Replace("\\n", "\n");
                    LabelUpdated();
                }
            }
        }

        internal virtual void LabelUpdated()
        {
            // A text change refits the font to the current size rather than resizing the box.
            UpdateFontSize(Size);
        }

        #endregion
        private void UpdateBounds()
        {
            // Nothing is measured before Initialized, so loading or setting defaults cannot resize
            // the element early.
            if (!m_initialized)
            {
                return;
            }

            if (TextSizingStyle == TextSizing.BestFit)
            {
                using (var measurer = new TextMeasurer())
                {
                    Rectangle oldBounds = Bounds;

                    // Measured at the current font. The sizes are truncated to whole units when
                    // assigned to Width and Height.
                    SizeF size = measurer.RenderGraphics.MeasureString(Label, TextFont);

                    Width = (int)size.Width;
                    Height = (int)size.Height;

                    // Invalidates the union of the old and new bounds, with a 20-unit margin, so
                    // pixels left from the larger of the two are repainted.
                    var invalidRect = Rectangle.Union(Bounds, oldBounds);
                    invalidRect.Inflate(20, 20);
                    Invalidate(invalidRect);
                }
            }
        }

        internal override void OpacityUpdated()
        {
            base.OpacityUpdated();
            // The brush alpha comes from Opacity, so an opacity change must rebuild the brush.
            UpdateBrushColor();
        }

        private void UpdateBrushColor()
        {
            m_brushLock.EnterWriteLock();
            try
            {
                if (m_textBrush != null)
                {
                    m_textBrush.Dispose();
                    m_textBrush = null;
                }


                // Color.FromArgb(alpha, colour) replaces the alpha of TextColor with Opacity, so
                // any alpha in TextColor is ignored. It throws if Opacity is outside 0 to 255.
                m_textBrush = new SolidBrush(Color.FromArgb(Opacity, TextColor));
            }
            finally
            {
                m_brushLock.ExitWriteLock();
            }
        }

        private static bool IsRotatedAt90Or270Degrees(double angle)
        {
            // C# remainder keeps the sign of the dividend: 270 and 450 give 90, -90 gives -90, and
            // 180 gives 0. The test is exact, so 90.5 degrees counts as not rotated.
            double remainder = angle % 180;
            return remainder == 90 || remainder == -90;
        }

        private Rectangle CalculateOffsetBounds()
        {
            // Returns a rectangle centred on the origin, for drawing under the
            // translate-and-rotate matrix. At 90 or 270 degrees width and height swap, so a 100x40
            // box gives (-20, -50, 40, 100).
            Rectangle bounds = Bounds;
            return IsRotatedAt90Or270Degrees(RotateAngle)
                ? new Rectangle(-bounds.Height / 2, -bounds.Width / 2, bounds.Height, bounds.Width)
                : new Rectangle(-bounds.Width / 2, -bounds.Height / 2, bounds.Width, bounds.Height);
        }

        protected override void RenderImpl(SurfaceRenderer args, Rectangle roi, Rectangle scaledRoi)
        {
            // The font is scaled to the surface zoom, so a 12pt font at scaling 2 draws at 24pt.
            Font textFont = new Font(TextFont.FontFamily, TextFont.SizeInPoints * (float)args.Surface.Scaling.Value, TextFont.Style, GraphicsUnit.Point, TextFont.GdiCharSet, TextFont.GdiVerticalFont);
            m_brushLock.EnterReadLock();
            try
            {
                // The Graphics object is shared, so its modes, clip and transform are changed only
                // under syncRoot.
                lock (args.syncRoot)
                {
                    args.RenderGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    args.RenderGraphics.CompositingMode = CompositingMode.SourceOver;
                    args.RenderGraphics.PixelOffsetMode = PixelOffsetMode.Half;

                    args.RenderGraphics.SetClip(scaledRoi);

                    Rectangle boundsOffset = RotateAngle == 0 ? Bounds : CalculateOffsetBounds();

                    // The matrix moves the origin to the centre of the bounds. Rotate prepends the
                    // rotation, so the text turns about that centre before being translated.
                    Matrix txMatrix = RotateAngle != 0
                        ? new Matrix(1, 0, 0, 1, Bounds.Left + (Bounds.Width / 2), Bounds.Top + (Bounds.Height / 2))
                        : null;

                    if (RotateAngle != 0)
                    {
                        txMatrix.Rotate((float)RotateAngle);
                    }

                    // Enum values not listed below leave the StringFormat defaults, which are Near
                    // alignment on both axes.
                    var stringFormat = new StringFormat();


                    switch (HorizontalTextAlign)
                    {
                        case HorizontalAlignment.Left:
                            stringFormat.Alignment = StringAlignment.Near;
                            break;
                        case HorizontalAlignment.Centre:
                            stringFormat.Alignment = StringAlignment.Center;
                            break;
                        case HorizontalAlignment.Right:
                            stringFormat.Alignment = StringAlignment.Far;
                            break;
                    }

                    switch (VerticalTextAlign)
                    {
                        case VerticalAlignment.Top:
                            stringFormat.LineAlignment = StringAlignment.Near;
                            break;
                        case VerticalAlignment.Centre:
                            stringFormat.LineAlignment = StringAlignment.Center;
                            break;
                        case VerticalAlignment.Bottom:
                            stringFormat.LineAlignment = StringAlignment.Far;
                            break;
                    }

                    // Text is queued for direct printing when its black-or-colour class has direct
                    // printing enabled. For example, with only UseDirectPrintForBlackText set,
                    // opaque black text is queued and coloured text is drawn here.
                    if ((args.UseDirectPrintForBlackText && IsBlack(m_textBrush)) || (args.UseDirectPrintForColourText && !IsBlack(m_textBrush)))
                    {
                        // The brush is cloned because the queued renderer outlives this read lock,
                        // and a later colour change would dispose m_textBrush. The matrix is
                        // handed over as well and is not disposed here.
                        var renderString = new FittedStringRenderer(Label, textFont, (Brush)m_textBrush.Clone(), boundsOffset, stringFormat, TextSizingStyle, args.RenderGraphics, args.AllowDirectPrintToRescaleFonts);
                        renderString.Transform = txMatrix;
                        args.DirectDrawStrings.Add(renderString);
                    }
                    else
                    {
                        if (RotateAngle != 0)
                        {
                            // The transform is reset afterwards so that later drawing on the
                            // shared Graphics is not rotated.
                            args.RenderGraphics.Transform = txMatrix;
                            args.RenderGraphics.DrawString(Label, textFont, m_textBrush, boundsOffset, stringFormat);
                            args.RenderGraphics.ResetTransform();
                            txMatrix.Dispose();
                        }
                        else
                        {
                            args.RenderGraphics.DrawString(Label, textFont, m_textBrush, boundsOffset, stringFormat);
                        }
                    }

                    args.RenderGraphics.ResetClip();
                }
            }
            finally
            {
                m_brushLock.ExitReadLock();
            }
        }

        private bool IsBlack(Brush brush)
        {
            // Only Brushes.Black itself or an opaque solid brush with RGB all zero counts as
            // black. Black at opacity 128 counts as colour.
            if (brush == Brushes.Black)
            {
                return true;
            }

            if (brush is SolidBrush solidBrush)
            {
                if (solidBrush.Color.R == 0 && solidBrush.Color.G == 0 && solidBrush.Color.B == 0 &&
                    solidBrush.Color.A == 255)
                {
                    return true;
                }
            }

            return false;
        }

        public override bool IsPointTouching(Point pt)
        {
            // The hit test uses the unrotated Bounds, whatever RotateAngle is.
            return Bounds.Contains(pt);
        }

        internal override void Translate(PointF delta)
        {
            // Moving changes only the location, not the size or font. The old and new areas are
            // repainted and the document is marked dirty.
            Rectangle oldBounds = Bounds;
            PointF pt = Location;
            Location = new PointF(pt.X + delta.X, pt.Y + delta.Y);

            OnInvalidated(new InvalidateEventArgs(Rectangle.Union(Bounds, oldBounds)));
            OnNotifyDirty();
        }

        internal override bool Scale(PointF scaleDelta, PointF offsetVector)
        {
            Rectangle oldBounds = Bounds;

            // The new size is the size plus scaleDelta times offsetVector. For example, width 100
            // with scaleDelta.X 20 and offsetVector.X -1 gives 80.
            float newWidth = Width + (scaleDelta.X * offsetVector.X);
            float newHeight = Height + (scaleDelta.Y * offsetVector.Y);


            // A box smaller than 10 in either dimension is rejected, and nothing is changed.
            if (newWidth < 10 || newHeight < 10)
            {
                return false;
            }

            float leftOffset = 0;
            float topOffset = 0;

            if (offsetVector.X < 0)
            {
                // Dragging the left or top edge keeps the opposite edge fixed. In the example,
                // leftOffset is 100 minus 80, which is 20, so Location.X moves right by 20.
                leftOffset = (Width - newWidth);
            }

            if (offsetVector.Y < 0)
            {
                topOffset = (Height - newHeight);
            }

            Width = newWidth;
            Height = newHeight;

            Location = new PointF(Location.X + leftOffset, Location.Y + topOffset);

            // After a resize the font is refitted to the new size instead of the box snapping back
            // to the text.
            UpdateFontSize(Size);

            oldBounds.Inflate(10, 10);


            OnInvalidated(new InvalidateEventArgs(Rectangle.Union(Bounds, oldBounds)));
            OnNotifyDirty();

            return true;
        }

        private void UpdateFontSize(Size size)
        {
            // Runs only when the element is initialized, the label is not blank, and the style is
            // BestFit.
            if (m_initialized && !string.IsNullOrWhiteSpace(Label) && TextSizingStyle == TextSizing.BestFit)
            {
                using (var measurer = new TextMeasurer())
                {
                    m_updatingFontSize = true;

                    // The scale factor is the smaller of the width and height ratios. A 200x50 box
                    // holding text measured at 100x40 gives min(2, 1.25) = 1.25, so a 12pt font
                    // becomes 15pt. At 90 or 270 degrees the text dimensions are swapped in the
                    // ratios.
                    SizeF unscaledSize = measurer.RenderGraphics.MeasureString(Label, TextFont);

                    float best;
                    if (IsRotatedAt90Or270Degrees(RotateAngle))
                    {
                        best = Math.Min((float)size.Width / unscaledSize.Height, (float)size.Height / unscaledSize.Width);
                    }
                    else
                    {
                        best = Math.Min((float)size.Width / unscaledSize.Width, (float)size.Height / unscaledSize.Height);
                    }
                    // A zero ratio, from a zero box dimension, would give a zero font size, so the
                    // font is left unchanged.
                    if (best != 0)
                    {
                        TextFont = new Font(TextFont.FontFamily, TextFont.SizeInPoints * best, TextFont.Style,
                            GraphicsUnit.Point, TextFont.GdiCharSet, TextFont.GdiVerticalFont);
                    }

                    m_updatingFontSize = false;
                }
            }
        }

        internal override void ElementDetailsUpdating()
        {
            base.ElementDetailsUpdating();

            if (ElementDetails != null)
            {
                // Unsubscribes from the outgoing ElementDetails before it is replaced.
                // ElementDetailsUpdated then subscribes to the new one, so the handler stays
                // attached only to the current object.
                ElementDetails.ElementFormatUpdate -= ElementDetails_ElementFormatUpdate;
            }
        }

        internal override void ElementDetailsUpdated()
        {
            base.ElementDetailsUpdated();

            if (ElementDetails != null)
            {
                ElementDetails.ElementFormatUpdate += ElementDetails_ElementFormatUpdate;
            }
        }

        private void ElementDetails_ElementFormatUpdate(object sender, ElementFormatEventArgs2 e)
        {

            // Only text-format updates apply. A null colour keeps the current colour, and empty
            // text keeps the current label, so a format update cannot clear the label.
            if (!(e is TextFormatArgs args))
            {
                return;
            }

            if (args.TextColor != null)
            {
                TextColor = (Color)args.TextColor;
            }

            if (!string.IsNullOrEmpty(args.Text))
            {
                Label = args.Text;
            }

            Invalidate(Bounds);
        }

        Font m_storeTextFont;
        string m_storeDefaultLabel;
        Color m_storeTextColor;

        TextSizing m_storeSizingStyle;
        HorizontalAlignment m_storeHorizontalAlign;
        VerticalAlignment m_storeVerticalAlign;
        Rectangle m_originalBounds;

        internal override void OnBeginEdit()
        {
            base.OnBeginEdit();
            // Snapshot for OnCancelEdit. m_originalBounds is used only by OnEndEdit for repainting
            // and is not restored on cancel.
            m_storeTextFont = TextFont;
            m_storeDefaultLabel = Label;
            m_storeTextColor = TextColor;
            m_storeSizingStyle = TextSizingStyle;
            m_storeHorizontalAlign = HorizontalTextAlign;
            m_storeVerticalAlign = VerticalTextAlign;
            m_originalBounds = Bounds;
        }

        internal override void OnCancelEdit()
        {
            base.OnCancelEdit();
            // The font is restored before the label. If the label differs, its setter then refits
            // the restored font to the current size while in BestFit mode.
            TextFont = m_storeTextFont;
            Label = m_storeDefaultLabel;
            TextColor = m_storeTextColor;

            TextSizingStyle = m_storeSizingStyle;
            HorizontalTextAlign = m_storeHorizontalAlign;
            VerticalTextAlign = m_storeVerticalAlign;
        }

        internal override void OnEndEdit()
        {
            base.OnEndEdit();

            // Repaints the original area, with a margin, together with the current bounds, so
            // everything the edit touched is redrawn.
            m_originalBounds.Inflate(20, 20);
            OnInvalidated(new InvalidateEventArgs(Rectangle.Union(Bounds, m_originalBounds)));
        }

        public override bool IsPropertyVisible(string propertyName)
        {
            // Hidden because the constructor sets TagPositionType to Disabled.
            if (propertyName == "TagPositionType" || propertyName == "TagSizeType")
            {
                return false;
            }

            return base.IsPropertyVisible(propertyName);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the label's own font is disposed. The Settings font and the default Arial are
            // not held in m_textFont.
            if (m_textFont != null)
            {
                m_textFont.Dispose();
                m_textFont = null;
            }

            if (m_textBrush != null)
            {
                m_textBrush.Dispose();
                m_textBrush = null;
            }

            if (m_brushLock != null)
            {
                m_brushLock.Dispose();
                m_brushLock = null;
            }
            base.Dispose(disposing);
        }
    }
}
