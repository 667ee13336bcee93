/*
 * A vector shape drawn from a list of points. Subclasses turn the points into a path; this class
 * caches that path and a hit-test region built from it. It keeps a pen and a brush that follow the
 * outline color, interior color and element opacity, and paints them scaled to the surface zoom.
 * Translate, scale and single-point moves change the points under the write lock, rebuild or
 * transform the cached geometry, then repaint the old and new areas and mark the element dirty.
 * Format events from the details object and the edit-cancel snapshot go through the same property
 * setters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.Integriti.Design.PDNStructures;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using DesignTools;

namespace IXLAVO.Integriti.Design.Elements.Shapes
{
    public abstract class ShapeElement : Element
    {
        /// <summary>
        /// Set by RegeneratePath, and so by every Points assignment. GeneratePath consumes it by
        /// discarding the cached path.
        /// </summary>
        internal bool m_regenerateRegion = true;
        /// <summary>
        /// The region used by IsPointTouching and IntersectsWithBounds. It is rebuilt together with
        /// the path, or built lazily on the first hit test.
        /// </summary>
        internal PdnRegion m_lastDrawnRegion = null;
        private List<PointF> m_points = null;
        private int m_outlineThickness = 5;
        private bool m_drawOutline = true;
        private Color m_interiorColor = Color.Gray;
        private Color m_outlineColor = Color.Black;
        private PdnGraphicsPath m_path = null;
        /// <summary>
        /// Null when the outline color is empty or fully transparent. In that case no outline is
        /// drawn, even if DrawOutline is true.
        /// </summary>
        private Pen outlinePen = null;
        /// <summary>
        /// Likewise null for an empty or transparent interior color, which leaves the shape
        /// unfilled.
        /// </summary>
        private Brush interiorBrush = null;
        /// <summary>
        /// Guards the path, region, pen and brush between painting and editing threads. The
        /// recursion policy lets a thread that already holds the lock enter it again.
        /// </summary>
        internal System.Threading.ReaderWriterLockSlim m_regionLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// Assigning through the properties, rather than relying on the field defaults, makes the
        /// setters build the initial pen and brush.
        /// </summary>
        public ShapeElement()
        {
            Points = new List<PointF>();
            DrawOutline = true;
            OutlineThickness = 5;
            OutlineColor = Color.Black;
            InteriorColor = Color.Gray;
        }

        //descendant shapes must provide the implementation of drawing themseleves:
        protected abstract PdnGraphicsPath CreateShapePath(PointF[] shapePoints);

        protected override string GetElementTypeDescription()
        {
            return "Shape";
        }

        /// <summary>
        /// Reassigning each color to itself reruns its setter, which rebuilds the pen or brush with
        /// the new Opacity as its alpha.
        /// </summary>
        internal override void OpacityUpdated()
        {
            base.OpacityUpdated();
            OutlineColor = OutlineColor; //update the pen
            InteriorColor = InteriorColor; //update the brush
        }

        /// <summary>
        /// VecAnchorPosition plus VecPosition gives the center, so the box extends half the size
        /// each way. Anchor (100,50), position (10,0) and size (40,20) give X 90, Y 40, width 40
        /// and height 20.
        /// </summary>
        public override RectangleF VGBounds
        {
            get
            {
                return new RectangleF(
                    (float)(VecAnchorPosition.X + VecPosition.X - VecSize.X / 2d),
                    (float)(VecAnchorPosition.Y + VecPosition.Y - VecSize.Y / 2d),
                    (float)VecSize.X,
                    (float)VecSize.Y);
            }
        }

        [Browsable(false)]
        public List<PointF> Points
        {
            get
            {
                return m_points;
            }
            set
            {
                m_points = value;
                RegeneratePath();
            }
        }

        [IRDisplayName("Outline Thickness")]
        [IRCategory("Default Display Settings")]
        public int OutlineThickness
        {
            get
            {
                return m_outlineThickness;
            }
            set
            {
                // The field is stored before the lock is taken, then the pen is recreated with the
                // new width. Rendering later overwrites the pen width to match the zoom.
                m_outlineThickness = value;
                m_regionLock.EnterWriteLock();
                try
                {
                    if (outlinePen != null)
                    {
                        outlinePen.Dispose();
                        outlinePen = null;
                    }

                    // Returning here still runs the finally block, so the lock is released and the
                    // pen stays null.
                    if (m_outlineColor == Color.Empty || OutlineColor.A == 0)
                        return;

                    // The pen's alpha comes from Opacity, not from the outline color's own alpha;
                    // that alpha only decides whether a pen exists at all. Inset alignment draws
                    // the stroke on the inner side of the path.
                    outlinePen = new Pen(Color.FromArgb(Opacity, m_outlineColor),
                        m_outlineThickness);
                    outlinePen.LineJoin = LineJoin.MiterClipped;
                    outlinePen.MiterLimit = 2;
                    outlinePen.Alignment = PenAlignment.Inset;
                }
                finally
                {
                    m_regionLock.ExitWriteLock();
                }
            }
        }

        [IRDisplayName("Show Outline")]
        [IRCategory("Default Display Settings")]
        public bool DrawOutline
        {
            get
            {
                return m_drawOutline;
            }
            set
            {
                // Only a flag read at render time. The pen is kept, so switching the outline back
                // on needs no rebuild.
                m_drawOutline = value;
            }
        }

        [IRDisplayName("Interior Color")]
        [IRCategory("Default Display Settings")]
        [XmlIgnore]
        public Color InteriorColor
        {
            get
            {
                return m_interiorColor;
            }
            set
            {
                m_interiorColor = value;
                m_regionLock.EnterWriteLock();
                try
                {
                    if (interiorBrush != null)
                    {
                        interiorBrush.Dispose();
                        interiorBrush = null;
                    }

                    if (InteriorColor == Color.Empty || InteriorColor.A == 0)
                        return;

                    interiorBrush = new SolidBrush(Color.FromArgb(Opacity, InteriorColor));
                }
                finally
                {
                    m_regionLock.ExitWriteLock();
                }
            }
        }

        [Browsable(false)]
        public string InteriorColorXml
        {
            get
            {
                // "Empty" marks Color.Empty. Any other color is stored as its ARGB integer in
                // decimal; for example, opaque red becomes -65536.
                if (InteriorColor == Color.Empty)
                    return "Empty";

                return InteriorColor.ToArgb().ToString();
            }
            set
            {
                // On reading back, "Empty" restores Color.Empty, a valid integer restores that
                // ARGB color, and any other text falls back to white.
                if (value.Equals("Empty"))
                {
                    InteriorColor = Color.Empty;
                    return;
                }

                int colorVal;
                if (Int32.TryParse(value, out colorVal))
                    InteriorColor = Color.FromArgb(colorVal);
                else
                    InteriorColor = Color.White;
            }
        }
 
        [IRDisplayName("Outline Color")]
        [IRCategory("Default Display Settings")]
        [XmlIgnore]
        public Color OutlineColor
        {
            get
            {
                return m_outlineColor;
            }
            set
            {
                m_outlineColor = value;
                m_regionLock.EnterWriteLock();
                try
                {
                    if (outlinePen != null)
                    {
                        outlinePen.Dispose();
                        outlinePen = null;
                    }

                    // Same rule as in OutlineThickness: an empty or alpha-0 color leaves no pen.
                    // Otherwise the pen uses the current OutlineThickness and Opacity.
                    if (m_outlineColor == Color.Empty || OutlineColor.A == 0)
                        return;

                    outlinePen = new Pen(Color.FromArgb(Opacity, m_outlineColor), OutlineThickness);
                    outlinePen.LineJoin = LineJoin.MiterClipped;
                    outlinePen.MiterLimit = 2;
                    outlinePen.Alignment = PenAlignment.Inset;
                }
                finally
                {
                    m_regionLock.ExitWriteLock();
                }
            }
        }

        [Browsable(false)]
        public string OutlineColorXml
        {
            get
            {
                if (OutlineColor == Color.Empty)
                    return "Empty";

                return OutlineColor.ToArgb().ToString();
            }
            set
            {
                if (value.Equals("Empty"))
                {
                    OutlineColor = Color.Empty;
                    return;
                }

                int colorVal;
                if (Int32.TryParse(value, out colorVal))
                    OutlineColor = Color.FromArgb(colorVal);
                else
                    OutlineColor = Color.White;
            }
        }

        /// <summary>
        /// Only marks the path stale. The rebuild happens on the next GeneratePath call, normally
        /// during rendering.
        /// </summary>
        public void RegeneratePath()
        {
            m_regenerateRegion = true;
        }

        public void Invalidate()
        {
            // The box is widened by the outline thickness on every side so the stroke area is
            // repainted too; a 100x50 box with thickness 5 becomes 110x60.
            Rectangle bounds = Bounds;
            bounds.Inflate(OutlineThickness, OutlineThickness);
            Invalidate(bounds);
        }
        public override bool IsPointTouching(Point pt)
        {
            // Takes the write lock because a missing region is created and cached here. If the
            // subclass returns no path, no point ever counts as touching. The temporary path is
            // disposed once its region has been cloned.
            m_regionLock.EnterWriteLock();
            try
            {
                if (m_lastDrawnRegion == null)
                {
                    PdnGraphicsPath shapePath = CreateShapePath(Points.ToArray());
                    if (shapePath != null)
                        m_lastDrawnRegion = shapePath.CreateRegion().Clone();

                    shapePath?.Dispose();
                    shapePath = null;
                }

                return (m_lastDrawnRegion != null && m_lastDrawnRegion.IsVisible(pt));
            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Uses the same lazy region build as IsPointTouching, but tests whether any part of the
        /// rectangle lies in the region.
        /// </summary>
        public override bool IntersectsWithBounds(Rectangle bounds)
        {
            m_regionLock.EnterWriteLock();
            try
            {
                if (m_lastDrawnRegion == null)
                {
                    PdnGraphicsPath shapePath = CreateShapePath(Points.ToArray());
                    if (shapePath != null)
                        m_lastDrawnRegion = shapePath.CreateRegion().Clone();

                    shapePath?.Dispose();
                    shapePath = null;
                }

                return (m_lastDrawnRegion != null && m_lastDrawnRegion.IsVisible(bounds));
            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// A hook for subclasses that need a different pixel offset mode when painting.
        /// </summary>
        public virtual PixelOffsetMode GetPixelOffsetMode()
        {
            return PixelOffsetMode.Half;
        }

        protected override void RenderImpl(SurfaceRenderer args, Rectangle roi, Rectangle scaledRoi)
        {
            // The path is rebuilt under the write lock, then drawn under a separately taken read
            // lock, because ReaderWriterLockSlim does not let a thread go from a read lock to a
            // write lock. Another thread may change the path between the two, so m_path is checked
            // again below.
            m_regionLock.EnterWriteLock();
            try
            {
                GeneratePath(false);
            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }

            m_regionLock.EnterReadLock();
            try
            {
                if (m_path == null)
                    return;

                // Serializes use of the shared Graphics with other renderers on the same surface.
                lock (args.syncRoot)
                {
                    args.RenderGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    args.RenderGraphics.CompositingMode = CompositingMode.SourceOver;
                    args.RenderGraphics.PixelOffsetMode = GetPixelOffsetMode();
                    args.RenderGraphics.SetClip(scaledRoi);

                    //scale to display:
                    PdnGraphicsPath scalePath = m_path.Clone();
                    // The path is drawn from a clone so the cached path stays in unscaled
                    // coordinates.
                    if (args.Surface.Scaling != ZoomFactor.One)
                    {
                        // Moving the center to the origin, scaling, then moving to center times
                        // zoom amounts to multiplying every coordinate by the zoom. With center
                        // (100,50) and zoom 2, point (110,50) becomes (10,0), then (20,0), then
                        // (220,100).
                        using (Matrix mtx = new Matrix())
                        {
                            Rectangle r = Bounds;
                            PointF shapeCenter = new PointF((r.Left + r.Right) / 2f, (r.Top + r.Bottom) / 2f);
                            mtx.Translate(-shapeCenter.X, -shapeCenter.Y, MatrixOrder.Append);
                            mtx.Scale((float)args.Surface.Scaling.Value, (float)args.Surface.Scaling.Value, MatrixOrder.Append);
                            mtx.Translate(shapeCenter.X * (float)args.Surface.Scaling.Value, shapeCenter.Y * (float)args.Surface.Scaling.Value, MatrixOrder.Append);
                            scalePath.Transform(mtx);
                        }

                        // The pen width follows the zoom so the stroke keeps its thickness
                        // relative to the shape. At zoom one it is reset to the plain thickness.
                        if (outlinePen != null)
                            outlinePen.Width = OutlineThickness * (float)args.Surface.Scaling.Value;
                    }
                    else
                    {
                        if (outlinePen != null)
                            outlinePen.Width = OutlineThickness;
                    }

                    // The fill comes before the stroke so the outline is drawn over the interior.
                    // A null brush skips the fill, and a null pen skips the outline.
                    if (interiorBrush != null)
                        args.RenderGraphics.FillPath(interiorBrush, PdnGraphicsPath.GetInnerPath(scalePath));

                    if (DrawOutline && outlinePen != null)
                        scalePath.Draw(args.RenderGraphics, outlinePen);

                    // The clone is disposed and the clip reset inside the syncRoot lock, so the
                    // next renderer gets the Graphics without this shape's clip.
                    scalePath.Dispose();

                    args.RenderGraphics.ResetClip();
                }
            }
            finally
            {
                m_regionLock.ExitReadLock();
            }
        }

        /// <summary>
        /// A hook that lets a subclass drop or adjust points before the path is built; the default
        /// returns the same list.
        /// </summary>
        protected virtual List<PointF> TrimShapePath(List<PointF> trimThesePoints)
        {
            return trimThesePoints;
        }

        //generate the path based on current shape configurations...
        internal void GeneratePath(bool force)
        {
            // The caller must hold the write lock, as every caller here does. Passing force
            // discards the cached path even when the points have not been marked stale.
            if (m_regenerateRegion || force)
            {
                if (m_path != null)
                {
                    m_path.Dispose();
                    m_path = null;
                }
            }

            if (m_path == null)
            {
                // Assigning Points through its setter sets m_regenerateRegion again, which is why
                // the flag is cleared only at the end.
                Points = TrimShapePath(Points);
                PointF[] shapePath = Points.ToArray();
                m_path = CreateShapePath(shapePath);
                // When the subclass yields no path, the method returns before clearing the flag,
                // so the next call tries again and the old region is kept.
                if (m_path == null)
                    return;

                if (m_lastDrawnRegion != null)
                {
                    m_lastDrawnRegion.Dispose();
                    m_lastDrawnRegion = null;
                }
                m_lastDrawnRegion = m_path.CreateRegion().Clone();
            }
            m_regenerateRegion = false;
        }

        internal override void Translate(PointF delta)
        {
            // The old bounds are captured before the move and widened by twice the outline
            // thickness. Repainting the union of the old and new areas then also erases the old
            // stroke.
            Rectangle range = Bounds;
            range.Inflate(OutlineThickness * 2, OutlineThickness * 2);

            m_regionLock.EnterWriteLock();
            try
            {
                // Each point shifts by delta; for example, (10,10) with delta (5,-3) becomes
                // (15,7). The path is then rebuilt from the moved points.
                for (int i = 0; i < Points.Count; i++)
                    Points[i] = new PointF(Points[i].X + delta.X, Points[i].Y + delta.Y);

                GeneratePath(true);
            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }

            Invalidate(Rectangle.Union(Bounds, range));
            OnNotifyDirty();
        }

        /// <summary>
        /// The sign of offsetVector on each axis picks which edge moves, and scaleDelta sets how
        /// far. Instead of rebuilding, the cached path and region are transformed in place with the
        /// same matrix as the points. The method returns false and changes nothing if either new
        /// side would be under 10.
        /// </summary>
        internal override bool Scale(PointF scaleDelta, PointF offsetVector)
        {
            Rectangle shapeBounds = Bounds;
            m_regionLock.EnterWriteLock();
            try
            {
                using (Matrix virtualTransform = new Matrix())
                {
                    PointF shapeCenter = new PointF((shapeBounds.Left + shapeBounds.Right) / 2f, (shapeBounds.Top + shapeBounds.Bottom) / 2f);
                    virtualTransform.Translate(-shapeCenter.X, -shapeCenter.Y, MatrixOrder.Append);

                    // Example: bounds at (0,0) of size 100x50, with scaleDelta (20,0) and
                    // offsetVector (1,0), give width 120 and scale 1.2 about center (50,25). The
                    // extra shift of 10 then keeps the left edge at 0 and moves the right edge
                    // from 100 to 120.
                    float newWidth = shapeBounds.Width + scaleDelta.X * offsetVector.X;
                    float newHeight = shapeBounds.Height + scaleDelta.Y * offsetVector.Y;
                    // This early return still passes through the finally block, releasing the
                    // lock.
                    if (newWidth < 10 || newHeight < 10)
                        return false;

                    float shapeWidthScale = (float)newWidth / shapeBounds.Width;
                    float shapeHeightScale = (float)newHeight / shapeBounds.Height;
                    virtualTransform.Scale(shapeWidthScale, shapeHeightScale, MatrixOrder.Append);
                    virtualTransform.Translate(shapeCenter.X, shapeCenter.Y, MatrixOrder.Append);

                    virtualTransform.Translate(((newWidth - shapeBounds.Width) * 0.5f * offsetVector.X), ((newHeight - shapeBounds.Height) * 0.5f * offsetVector.Y), MatrixOrder.Append);

                    PointF[] shapePoints = Points.ToArray();
                    virtualTransform.TransformPoints(shapePoints);

                    // The points are copied back one by one into the existing list instead of
                    // through the Points setter, so the path is not marked for regeneration.
                    for (int i = 0; i < shapePoints.Length; i++)
                        Points[i] = shapePoints[i];

                    m_path.Transform(virtualTransform);
                    m_lastDrawnRegion.Transform(virtualTransform);
                }
            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }
            
            // Invalidation happens after the lock is released. The old box is widened by twice the
            // outline thickness and joined with the new bounds.
            shapeBounds.Inflate(OutlineThickness * 2, OutlineThickness * 2);
            Invalidate(Rectangle.Union(Bounds, shapeBounds));
            OnNotifyDirty();

            return true;
        }

        internal void UpdatePointLocation(int pointIndex, Point delta)
        {
            // An index beyond the last point is ignored without error.
            if (Points.Count <= pointIndex)
                return;

            Rectangle range = Bounds;
            range.Inflate(OutlineThickness, OutlineThickness);

            m_regionLock.EnterWriteLock();
            try
            {
                // Only the chosen vertex moves by delta. The path and region are rebuilt at once
                // so hit tests match the new shape.
                PointF movedPoint = new PointF(Points[pointIndex].X + delta.X, Points[pointIndex].Y + delta.Y);
                Points[pointIndex] = movedPoint;
                GeneratePath(true);
            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }

            Invalidate(Rectangle.Union(Bounds, range));
            OnNotifyDirty();
        }

        internal override void ElementDetailsUpdating()
        {
            base.ElementDetailsUpdating();
            // Subscribes to the details object's format event so updates from the details reach
            // this shape.
            if (ElementDetails != null)
                ElementDetails.ElementFormatUpdate += ElementDetails_ElementFormatUpdate;
        }

        internal override void ElementDetailsUpdated()
        {
            base.ElementDetailsUpdated();
            if (ElementDetails != null)
                ElementDetails.ElementFormatUpdate += ElementDetails_ElementFormatUpdate;
        }

        /// <summary>
        /// Payloads of other types are ignored. Each property set in the payload is applied through
        /// its setter, which rebuilds the pen or brush, and unset properties are left as they are.
        /// The shape is repainted afterwards.
        /// </summary>
        private void ElementDetails_ElementFormatUpdate(object sender, ElementFormatEventArgs2 e)
        {
            ShapeFormatArgs shapeFormat = e as ShapeFormatArgs;
            if (shapeFormat == null)
                return;

            if (shapeFormat.OutlineColor != null)
                OutlineColor = shapeFormat.OutlineColor.Value;

            if (shapeFormat.OutlineThickness != null)
                OutlineThickness = shapeFormat.OutlineThickness.Value;

            if (shapeFormat.InteriorColor != null)
                InteriorColor = shapeFormat.InteriorColor.Value;

            if (shapeFormat.DrawOutline != null)
                DrawOutline = shapeFormat.DrawOutline.Value;

            if (shapeFormat.Opacity != null)
                Opacity = shapeFormat.Opacity.Value;

            Invalidate();
        }

        /// <summary>
        /// The snapshot taken by OnBeginEdit and restored by OnCancelEdit.
        /// </summary>
        private bool m_storeDrawOutline = false;
        private Color m_storeOutlineColor = Color.Empty;
        private Color m_storeInteriorColor = Color.Empty;
        int m_storeThickness = 0;

        //update the backup of details to be able to cancel changes
        internal override void OnBeginEdit()
        {
            base.OnBeginEdit();
            m_storeDrawOutline = DrawOutline;
            m_storeOutlineColor = OutlineColor;
            m_storeInteriorColor = InteriorColor;
            m_storeThickness = OutlineThickness;
        }

        //revert the changes to the last backup
        internal override void OnCancelEdit()
        {
            // The color is restored before the thickness, and each setter rebuilds the pen, so the
            // final pen carries both restored values.
            base.OnCancelEdit();
            DrawOutline = m_storeDrawOutline;
            OutlineColor = m_storeOutlineColor;
            InteriorColor = m_storeInteriorColor;
            OutlineThickness = m_storeThickness;
        }

        /// <summary>
        /// Frees the cached region, lock, path, pen and brush before the base disposal. Each field
        /// is nulled, so the null checks skip it on a repeated call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_lastDrawnRegion != null)
            {
                m_lastDrawnRegion.Dispose();
                m_lastDrawnRegion = null;
            }

            if(m_regionLock != null)
            {
                m_regionLock.Dispose();
                m_regionLock = null;
            }

            if (m_path != null)
            {
                m_path.Dispose();
                m_path = null;
            }

            if (outlinePen != null)
            {
                outlinePen.Dispose();
                outlinePen = null;
            }

            if (interiorBrush != null)
            {
                interiorBrush.Dispose();
                interiorBrush = null;
            }
            base.Dispose(disposing);
        }
    }
}
