using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.PDNStructures;
using DesignTools;

namespace IXLAVO.Integriti.Design.Elements.Shapes
{
    /// <summary>
    /// Axis-aligned rectangle stored as two opposite corners. Points[0] and the last point define
    /// it.
    /// </summary>
    public class RectangleShapeElement : ShapeElement
    {
        /// <summary>
        /// Both components are always set together through CornerRadius.
        /// </summary>
        [Browsable(false)]
        public Vec2D VecCornerRadius = new Vec2D(0, 0);

        #region Constructor

        public RectangleShapeElement()
        {
        }

        #endregion

        #region Abstract Function Implementations

        /// <summary>
        /// The default rectangle is 150 x 150, with the click location as one corner.
        /// </summary>
        public override void InitializeDefaultSettings(PointF location)
        {
            base.InitializeDefaultSettings(location);
            List<PointF> list = new List<PointF>();
            list.Add(location);
            list.Add(new PointF(location.X + 150f, location.Y + 150f));

            Points = list;
        }

        public override ElementTypes ElementType
        {
            get { return ElementTypes.RectangleShapeElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Rectangle";
        }

        #region Properties

        [IRDescription("Enter a corner radius number above and between 0 and the size of the element to make rounded corners. The higher the radius, the more rounded the shape will be.")]
        [IRDisplayName("Rounded Corner Radius")]
        [IRCategory("Default Display Settings")]
        [XmlIgnore]
        public double CornerRadius
        {
            get { return VecCornerRadius.X; }
            // Writes the same radius to X and Y, so corners stay circular rather than elliptical.
            set
            {
                VecCornerRadius.X = value;
                VecCornerRadius.Y = value;
            }
        }

        #endregion

        public override System.Drawing.Rectangle Bounds
        {
            get
            {
                if (Points == null || Points.Count == 0)
                {
                    return System.Drawing.Rectangle.Empty;
                }

                return this.Points[0].BetweenAsRect(this.Points[Points.Count - 1]).ToClosestRectangle();
            }
        }

        public override System.Drawing.Size Size
        {
            get 
            {
                if (Points == null || Points.Count == 0)
                {
                    return System.Drawing.Size.Empty;
                }


                return this.Bounds.Size; 
            }
        }

        /// <summary>
        /// Only the two defining corners are kept.
        /// </summary>
        protected override List<PointF> TrimShapePath(List<PointF> points)
        {
            List<PointF> trimmedPoints = new List<PointF>();
            if (points.Count > 0)
            {
                trimmedPoints.Add(points[0]);
                if (points.Count > 1)
                {
                    trimmedPoints.Add(points[points.Count - 1]);
                }
            }
            return trimmedPoints;
        }

        /// <summary>
        /// This reads Points rather than shapePoints. Corners given in any order are normalised by
        /// RectangleBetween.
        /// </summary>
        protected override PdnGraphicsPath CreateShapePath(PointF[] shapePoints)
        {
            PointF startPt = Points[0];
            PointF endPt = Points[Points.Count - 1];

            // Convert to rect
            RectangleF rect = GeometryHelper.RectangleBetween(startPt, endPt);
            PdnGraphicsPath path = new PdnGraphicsPath();
            path.AddRectangle(rect);
            path.Flatten();
            path.Outline();

            return path;
        }

        #endregion

        public override System.Drawing.Drawing2D.PixelOffsetMode GetPixelOffsetMode()
        {
            // No pixel offset is applied when there is no outline or the outline is one pixel
            // thick.
            if (!DrawOutline || OutlineThickness == 1)
            {
                return System.Drawing.Drawing2D.PixelOffsetMode.None;
            }
            return base.GetPixelOffsetMode();
        }

        /// <summary>
        /// Moves only the edge being dragged, as the sign of offsetVector shows. Each dimension is
        /// first clamped to at least 5. If the result is still under 10 in either direction, the
        /// resize is refused with false and nothing changes. For a width of 12 dragged in by 10,
        /// the width becomes 2, is clamped to 5, and is then rejected. The lock is still released
        /// by finally.
        /// </summary>
        internal override bool Scale(PointF scaleDelta, PointF offsetVector)
        {
            Rectangle preBounds = this.Bounds;

            m_regionLock.EnterWriteLock();
            try
            {
                // In Rectangle Shape Element, two points are used to represent
                // the upper left and lower right points

                if (this.Points.Count < 2)
                {
                    return false;
                }

                PointF firstPt = this.Points[0];
                PointF lastPt = this.Points[this.Points.Count - 1];

                // The corners are normalised to top-left and bottom-right first, so a flipped
                // rectangle is resized from the correct edge.
                PointF newFirstPt = new PointF(Math.Min(firstPt.X, lastPt.X), Math.Min(firstPt.Y, lastPt.Y));
                PointF newLastPt = new PointF(Math.Max(firstPt.X, lastPt.X), Math.Max(firstPt.Y, lastPt.Y));

                // handle any potential coordinates flipping by checking the offset vector
                // if the element is being scaled left (the left edge is being dragged), the first point's X value should be moved instead
                if (offsetVector.X < 0)
                {
                    // A left-edge drag moves only the left X. When the width drops below 5, the
                    // left edge is pinned 5 short of the right.
                    newFirstPt.X += scaleDelta.X;
                    if (newLastPt.X - newFirstPt.X < 5f)
                        newFirstPt.X = newLastPt.X - 5f;

                }
                // otherwise, scaling right (the right edge is being dragged)
                else if (offsetVector.X > 0)
                {
                    // A right-edge drag moves only the right X, and the width is kept at least 5.
                    newLastPt.X += scaleDelta.X;
                    if (newLastPt.X - newFirstPt.X < 5f)
                        newLastPt.X = newFirstPt.X + 5f;
                }

                // handle any potential coordinates flipping by checking the offset vector
                // if the element is being scaled up (the top edge is being dragged), the first point's Y value should be moved
                if (offsetVector.Y < 0)
                {
                    newFirstPt.Y += scaleDelta.Y;
                    if (newLastPt.Y - newFirstPt.Y < 5f)
                        newFirstPt.Y = newLastPt.Y - 5f;
                }
                // otherwise, scaling down (the bottom edge is being dragged)
                else if (offsetVector.Y > 0)
                {
                    newLastPt.Y += scaleDelta.Y;
                    if (newLastPt.Y - newFirstPt.Y < 5f)
                        newLastPt.Y = newFirstPt.Y + 5f;
                }

                // The 10-unit minimum is tested after the 5-unit clamps, so a clamped drag is
                // still refused.
                if (newLastPt.X - newFirstPt.X < 10f || newLastPt.Y - newFirstPt.Y < 10f)
                    return false;

                // save the new bounding rectangle
                this.Points.Clear();
                this.Points.Add(newFirstPt);
                this.Points.Add(newLastPt);

                // Regenerate path immediately while holding the WRITE lock to ensure thread safety and consistency (VG calculation)
                GeneratePath(true);
            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }
            // inflate the previous bounds by the outline thickness so the old area is invalidated properly
            preBounds.Inflate(this.OutlineThickness * 2, this.OutlineThickness * 2);

            // Trigger invalidation after updating path
            this.Invalidate(System.Drawing.Rectangle.Union(Bounds, preBounds));
            // Marks the element as changed only when the resize succeeds.
            this.OnNotifyDirty();

            return true;
        }

    }
}
