/*
 * Draws an animated ring of spokes around the control's centre, where a timer moves the opaque
 * head spoke from one angle to the next and the other spokes fade behind it. Painting uses two
 * tables that are both rebuilt when the spoke count changes: angles, one direction per spoke
 * position, and colors, one colour per draw slot. The colour table also depends on whether the
 * animation is active. Each paint walks the slots and places slot i at angle index (progressValue
 * + i) modulo the count. Property setters and presets only store values and invalidate, so all
 * drawing happens in OnPaint.
 */
namespace App.Schematics
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class EnrollingAnimation : Control
    {
        /// <summary>
        /// Spaces the spokes evenly around the circle, while HalfCircleDegrees converts degrees to
        /// radians as π·angle/180.
        /// </summary>
        private const double FullCircleDegrees = 360d;

        private const double HalfCircleDegrees = 180d;

        /// <summary>
        /// Fallbacks used by the property getters while the fields are still zero or unset: radii 8
        /// and 10, 10 spokes, thickness 4.
        /// </summary>
        private const int DefaultInnerRadius = 8;

        private const int DefaultOuterRadius = 10;

        private const int DefaultSpokeCount = 10;

        private const int DefaultSpokeThickness = 4;

        /// <summary>
        /// Values applied by the Style setter's presets; Sparse and Dense share
        /// PresetSpokeThickness.
        /// </summary>
        private const int StandardInnerRadius = 5;

        private const int StandardOuterRadius = 11;

        private const int StandardSpokeCount = 12;

        private const int StandardSpokeThickness = 2;

        private const int SparseInnerRadius = 6;

        private const int SparseOuterRadius = 7;

        private const int SparseSpokeCount = 9;

        private const int PresetSpokeThickness = 4;

        private const int DenseInnerRadius = 8;

        private const int DenseOuterRadius = 9;

        private const int DenseSpokeCount = 24;

        /// <summary>
        /// Drives the rotation; while it runs, each tick advances progressValue and repaints.
        /// </summary>
        private Timer timer;

        private bool isActive;

        private int spokeCount;

        private int spokeThickness;

        /// <summary>
        /// Angle index of the opaque head spoke, kept in 0..spokeCount-1 by the tick's modulo and
        /// reset to 0 on stop.
        /// </summary>
        private int progressValue;

        private int outerRadius;

        private int innerRadius;

        private PointF centerPoint;

        private Color spokeColor;

        /// <summary>
        /// Colours are indexed by draw order, not by position, while angles holds the direction of
        /// each position in degrees.
        /// </summary>
        private Color[] colors;

        private double[] angles;

        /// <summary>
        /// The initializer does not run the Style setter, so no preset is applied until Style is
        /// assigned.
        /// </summary>
        private EnrollingAnimation.LoadingCircleStyle style = EnrollingAnimation.LoadingCircleStyle.Standard;

        private System.ComponentModel.IContainer components=null;

        private readonly Color defaultColor = Color.DarkGray;

        public EnrollingAnimation()
        {
            this.SetStyle(ControlStyles.UserPaint, true);

            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.spokeColor = this.defaultColor;

            // CalculateColors reads the SpokeCount getter, which sets spokeCount to 10, so the
            // tables exist and the tick's modulo has a non-zero divisor. The timer must be created
            // before UpdateActiveState stops it.
            this.CalculateColors();

            this.CalculateAngles();

            this.CalculateCenterPoint();

            this.timer = new Timer();

            this.timer.Tick += this.OnTimerTick;

            this.UpdateActiveState();

            // The centre is cached, so it has to be recomputed on every resize; ResizeRedraw
            // handles the repaint.
            this.Resize += this.OnResized;
        }

        [System.ComponentModel.TypeConverter("System.Drawing.ColorConverter")]
        [System.ComponentModel.Category("LoadingCircle")]
        [System.ComponentModel.Description("Sets the color of spoke.")]
        public Color SpokeColor
        {
            get { return this.spokeColor; }

            set
            {
                this.spokeColor = value;
                this.CalculateColors();
                this.Invalidate();
            }
        }

        [IXLAVO.Util.Translation.IRCategory("LoadingCircle")]
        [IXLAVO.Util.Translation.IRDescription("Gets or sets the radius of outer circle.")]
        public int OuterRadius
        {
            // Zero means unset and falls back to DefaultOuterRadius on first read.
            get { if (this.outerRadius == 0) { this.outerRadius = DefaultOuterRadius; } return this.outerRadius; }

            set { this.outerRadius = value; this.Invalidate(); }
        }

        [IXLAVO.Util.Translation.IRDescription("Gets or sets the radius of inner circle.")]
        [IXLAVO.Util.Translation.IRCategory("LoadingCircle")]
        public int InnerRadius
        {
            get { if (this.innerRadius == 0) { this.innerRadius = DefaultInnerRadius; } return this.innerRadius; }

            set { this.innerRadius = value; this.Invalidate(); }
        }

        // Set by the enrol-controller form's designer; the spokes are drawn from the inner and outer radii.
        [IXLAVO.Util.Translation.IRCategory("LoadingCircle")]
        public int Radius { get; set; }

        [IXLAVO.Util.Translation.IRDescription("Gets or sets the number of spoke.")]
        [IXLAVO.Util.Translation.IRCategory("LoadingCircle")]
        public int SpokeCount
        {
            get { if (this.spokeCount == 0) { this.spokeCount = DefaultSpokeCount; } return this.spokeCount; }

            set
            {
                // Applies only when the count changes and the current count is positive. It then
                // rebuilds both tables so the arrays match the new size before the next paint.
                if ((this.spokeCount != value) && (this.spokeCount > 0))
                {
                    this.spokeCount = value;
                    this.CalculateColors();
                    this.CalculateAngles();
                    this.Invalidate();
                }
            }
        }

        [IXLAVO.Util.Translation.IRCategory("LoadingCircle")]
        [IXLAVO.Util.Translation.IRDescription("Gets or sets the number of spoke.")]
        public bool IsActive
        {
            get { return this.isActive; }

            // Starting or stopping also switches the colour table between uniform and faded.
            set { this.isActive = value; this.UpdateActiveState(); }
        }

        [IXLAVO.Util.Translation.IRDescription("Gets or sets the thickness of a spoke.")]
        [IXLAVO.Util.Translation.IRCategory("LoadingCircle")]
        public int SpokeThickness
        {
            // A thickness of zero or less falls back to 4 on read.
            get { if (this.spokeThickness <= 0) { this.spokeThickness = DefaultSpokeThickness; } return this.spokeThickness; }

            set { this.spokeThickness = value; this.Invalidate(); }
        }

        [IXLAVO.Util.Translation.IRCategory("LoadingCircle")]
        [IXLAVO.Util.Translation.IRDescription("Gets or sets the rotation speed. Higher the slower.")]
        public int RotationInterval
        {
            get { return this.timer.Interval; }

            // Values of zero or less are ignored and the previous interval is kept; larger values
            // rotate more slowly.
            set { if (value > 0) { this.timer.Interval = value; } }
        }

        [IXLAVO.Util.Translation.IRCategory("LoadingCircle")]
        [System.ComponentModel.DefaultValue(typeof(EnrollingAnimation.LoadingCircleStyle), "Custom")]
        [IXLAVO.Util.Translation.IRDescription("Quickly sets the style to one of these presets, or a custom style if desired")]
        private EnrollingAnimation.LoadingCircleStyle Style
        {
            get => this.style;

            set
            {
                this.style = value;

                // Each preset goes through ApplyPreset, so the SpokeCount setter rebuilds the
                // tables. Balanced passes DefaultOuterRadius as the spoke count, which gives 10
                // spokes, thickness 4 and radii 8 and 10.
                switch (this.style)
                {
                    case EnrollingAnimation.LoadingCircleStyle.Sparse:
                        this.ApplyPreset(
                            SparseSpokeCount,
                            PresetSpokeThickness,
                            SparseInnerRadius,
                            SparseOuterRadius);
                        break;
                    case EnrollingAnimation.LoadingCircleStyle.Dense:
                        this.ApplyPreset(
                            DenseSpokeCount,
                            PresetSpokeThickness,
                            DenseInnerRadius,
                            DenseOuterRadius);
                        break;
                    case EnrollingAnimation.LoadingCircleStyle.Balanced:
                        this.ApplyPreset(
                            DefaultOuterRadius,
                            PresetSpokeThickness,
                            DenseInnerRadius,
                            DefaultOuterRadius);
                        break;
                    case EnrollingAnimation.LoadingCircleStyle.Standard:
                        this.ApplyPreset(
                            StandardSpokeCount,
                            StandardSpokeThickness,
                            StandardInnerRadius,
                            StandardOuterRadius);
                        break;
                }
            }
        }

        private void OnResized(object sender, EventArgs e)
        {
            this.CalculateCenterPoint();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Pre-increment followed by modulo wraps the head; with 12 spokes, index 11 becomes 0.
            this.progressValue = ++this.progressValue % this.spokeCount;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.spokeCount > 0)
            {
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                int saveLastInc = this.progressValue;

                // Slot i goes to position (progressValue + i) mod count. With 12 active spokes and
                // progressValue 3, slot 0 (opaque) sits at index 3 (120°) and slot 11 (alpha 231)
                // at index 2 (90°), so the fade trails behind the head as it advances.
                for (int i = 0; i < this.spokeCount; i++)
                {
                    // Wraps before indexing, because saveLastInc starts at progressValue and
                    // climbs past the end of the array.
                    saveLastInc %= this.spokeCount;

                    this.DrawLine(
                        e.Graphics,
                        this.GetCoordinate(this.centerPoint, this.InnerRadius, this.angles[saveLastInc]),
                        this.GetCoordinate(this.centerPoint, this.OuterRadius, this.angles[saveLastInc]),
                        this.colors[i],
                        this.SpokeThickness);

                    saveLastInc++;
                }
            }

            base.OnPaint(e);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Only the width is set and the height keeps the proposed value; the defaults give (10
            // + 4) * 2 = 28.
            proposedSize.Width = (this.OuterRadius + this.SpokeThickness) * 2;
            return proposedSize;
        }

        private Color GetColorWithAlpha(Color color, int alpha)
        {
            // Keeps the RGB channels and replaces only the alpha.
            int r = color.R, g = color.G, b = color.B;

            return Color.FromArgb(alpha, Math.Min(r, 255), Math.Min(g, 255), Math.Min(b, 255));
        }

        private void CalculateColors()
        {
            // Passes the field, so during construction activeSpokes is 0; the shading branch runs
            // only when the animation is active, after the field has been set.
            this.colors = this.CalculateColors(this.spokeColor, this.IsActive, this.spokeCount);
        }

        private Color[] CalculateColors(Color color, bool shadeColor, int activeSpokes)
        {
            // Array sizes come from the SpokeCount getter, so a zero field becomes 10 here.
            Color[] myColors = new Color[this.SpokeCount];
            // Alpha step per faded slot; 12 spokes give 255 / 12 = 21.
            byte btAlpha = (byte)(255 / this.SpokeCount);
            byte min = 0;

            for (int i = 0; i < this.SpokeCount; i++)
            {
                if (shadeColor)
                {
                    // Slot 0 stays fully opaque. When activeSpokes equals the count, each later
                    // slot gets a rising alpha (21, 42, … 231 for 12 spokes), which stays below
                    // 255 because (n−1)·⌊255/n⌋ < 255.
                    if (i == 0 || i < this.SpokeCount - activeSpokes)
                    {
                        myColors[i] = color;
                    }
                    else
                    {
                        min += btAlpha;

                        if (min > 255)
                        {
                            min = 255;
                        }

                        myColors[i] = this.GetColorWithAlpha(color, min);
                    }
                }
                else
                {
                    // When inactive, every spoke is drawn in the same solid colour.
                    myColors[i] = color;
                }
            }

            return myColors;
        }

        private void CalculateCenterPoint()
        {
            this.centerPoint = this.CalculateCenterPoint(this);
        }

        private PointF CalculateCenterPoint(Control control)
        {
            // Uses integer division; a 25×25 control gives a centre of (12, 11).
            return new PointF(control.Width / 2, control.Height / 2 - 1);
        }

        private void DrawLine(
            Graphics graphics,
            PointF start,
            PointF end,
            Color color,
            int thickness)
        {
            // A brush and a pen are created and disposed for each spoke on every paint.
            using (SolidBrush brush = new SolidBrush(color))
            {
                using (Pen objPen = new Pen(brush, thickness))
                {
                    objPen.StartCap = LineCap.Round;
                    objPen.EndCap = LineCap.Round;
                    graphics.DrawLine(objPen, start, end);
                }
            }
        }

        private PointF GetCoordinate(PointF center, int radius, double angle)
        {
            // Screen y grows downward, so rising angles run clockwise and an angle of 90 points
            // straight down.
            double radians = (Math.PI * angle) / HalfCircleDegrees;

            return new PointF(center.X + (radius * (float)Math.Cos(radians)), center.Y + (radius * (float)Math.Sin(radians)));
        }

        private void CalculateAngles()
        {
            this.angles = this.CalculateAngles(this.SpokeCount);
        }

        private double[] CalculateAngles(int count)
        {
            double[] myAngles = new double[count];
            double delta = FullCircleDegrees / count;

            for (int i = 0; i < count; i++)
            {
                // Angles start at one step, not at zero; 12 spokes give 30, 60, … 360, and 360
                // points the same way as 0.
                myAngles[i] = i == 0 ? delta : myAngles[i - 1] + delta;
            }

            return myAngles;
        }

        private void UpdateActiveState()
        {
            if (this.isActive)
            {
                this.timer.Start();
            }
            else
            {
                // Stopping resets the head to index 0, so a restart begins from the same position.
                this.timer.Stop();
                this.progressValue = 0;
            }

            // Colours depend on the active flag, so they are rebuilt after each change.
            this.CalculateColors();
            this.Invalidate();
        }

        public void ApplyPreset(int spokes, int thickness, int innerRadius, int outerRadius)
        {
            // SpokeCount is set first so the tables are resized before thickness and radii are
            // applied; each setter also invalidates.
            this.SpokeCount = spokes;
            this.SpokeThickness = thickness;
            this.InnerRadius = innerRadius;
            this.OuterRadius = outerRadius;
            this.Invalidate();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The timer is stopped and disposed only on explicit disposal, not when called from a
            // finalizer.
            if (disposing)
            {
                this.timer.Stop();
                this.timer.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Preset choices handled by the Style setter.
        /// </summary>
        public enum LoadingCircleStyle
        {
            Standard,
            Sparse,
            Dense,
            Balanced,
        }
    }
}
