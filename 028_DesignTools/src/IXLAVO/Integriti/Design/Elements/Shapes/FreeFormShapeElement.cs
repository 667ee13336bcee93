/*
 * Defines a closed polygon shape whose outline runs through an ordered list of points and then
 * back from the last point to the first. CreateShapePath builds the drawn path. When Settings
 * reports IsKnownGenuine, it also keeps a widened copy in m_boundaryPath, which IsPointAtEdge
 * tests under m_regionLock's read lock. AddPointToShape and TryRemovePoint edit Points in place,
 * and removal regenerates the path inside the write lock. Bounds prefers the cached drawn region
 * and falls back to the extents of the points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.PDNStructures;
using DesignTools;

namespace IXLAVO.Integriti.Design.Elements.Shapes
{
    public class FreeFormShapeElement : MultiPointShapeElement
    {
        #region Constructor

        public FreeFormShapeElement()
        {
        }

        #endregion

        #region Abstract Function Implementations He He

        /// <summary>
        /// Seeds the four corners of a 150-unit square, starting at location and going down, right,
        /// then up. A location of (10,20) gives (10,20), (10,170), (160,170) and (160,20), and the
        /// closing edge back to the first point completes the square.
        /// </summary>
        public override void InitializeDefaultSettings(PointF location)
        {
            base.InitializeDefaultSettings(location);
            List<PointF> list = new List<PointF>();
            list.Add(location);
            list.Add(new PointF(location.X, location.Y + 150f));
            list.Add(new PointF(location.X + 150f, location.Y + 150f));
            list.Add(new PointF(location.X + 150f, location.Y));

            Points = list;
        }

        public override ElementTypes ElementType
        {
            get { return ElementTypes.FreeFormShapeElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Free Form";
        }

        public override System.Drawing.Rectangle Bounds
        {
            get
            {
                if (Points == null || Points.Count == 0)
                {
                    return System.Drawing.Rectangle.Empty;
                }
                
                // First try to get bounds from the last generated path
                System.Drawing.Rectangle result = Rectangle.Empty;
                // The cached region is read only while holding the read lock, which TryRemovePoint
                // excludes while it removes a point and regenerates the path.
                m_regionLock.EnterReadLock();
                try
                {
                    if (m_lastDrawnRegion != null)
                    {
                        result = m_lastDrawnRegion.GetBounds();
                    }
                }
                finally
                {
                    m_regionLock.ExitReadLock();
                }

                // If no cached path bounds, calculate from points manually
                if (result == Rectangle.Empty)
                {
                    // An empty rectangle from the region, including when no region is cached,
                    // falls back to the point extents, which leave out the stroke width.
                    result = GetManualBounds();
                }

                return result;
            }
        }

        private System.Drawing.Rectangle GetManualBounds()
        {
            if (Points == null || Points.Count == 0)
            {
                return System.Drawing.Rectangle.Empty;
            }

            PointF[] pointArray = Points.ToArray();
            if (pointArray.Length == 0)
            {
                return System.Drawing.Rectangle.Empty;
            }

            // Find min/max X and Y coordinates
            float minX = pointArray[0].X;
            float maxX = pointArray[0].X;
            float minY = pointArray[0].Y;
            float maxY = pointArray[0].Y;

            for (int i = 1; i < pointArray.Length; i++)
            {
                if (pointArray[i].X < minX) minX = pointArray[i].X;
                if (pointArray[i].Y < minY) minY = pointArray[i].Y;
                if (pointArray[i].X > maxX) maxX = pointArray[i].X;
                if (pointArray[i].Y > maxY) maxY = pointArray[i].Y;
            }

            // For the default square at (10,20), this is left 10, top 20, right 160 and bottom
            // 170, a 150 by 150 rectangle before ToClosestRectangle converts it.
            RectangleF bounds = RectangleF.FromLTRB(minX, minY, maxX, maxY);
            return bounds.ToClosestRectangle();
        }

        public override System.Drawing.Size Size
        {
            get { return this.Bounds.Size; }
        }

        /// <summary>
        /// Widened copy of the most recent closed path, used by IsPointAtEdge. It is replaced only
        /// when Settings reports IsKnownGenuine; otherwise it keeps its previous value or stays
        /// null.
        /// </summary>
        PDNStructures.PdnGraphicsPath m_boundaryPath;

        protected override PdnGraphicsPath CreateShapePath(PointF[] shapePoints)
        {
            if (shapePoints.Length < 2)
            {
                return null;
            }

            PdnGraphicsPath result = new PdnGraphicsPath();
            result.InitializeAsFreeForm(shapePoints);
            // Adds the closing edge from the last point back to the first before CloseFigure,
            // because the point list does not repeat the first point.
            result.AddLine(shapePoints[shapePoints.Length - 1], shapePoints[0]);
            result.CloseFigure();

            // The previous boundary is disposed before being replaced. The clone is widened with a
            // pen three times the outline thickness, so the clickable band around each edge is
            // wider than the drawn stroke.
            if (this.Settings != null && this.Settings.IsKnownGenuine)
            {
                if (m_boundaryPath != null)
                {
                    m_boundaryPath.Dispose();
                }

                m_boundaryPath = result.Clone();
                using (Pen pen = new Pen(Color.Black, OutlineThickness * 3))
                {
                    m_boundaryPath.Widen(pen);
                }
            }
            return result;
        }

        #endregion

        #region Free Form Shape Element Functions

        /// <summary>
        /// Tests the point against a band three outline thicknesses wide around each edge, in
        /// order, with the closing edge last. It inserts the point at the end vertex of the first
        /// edge hit and returns that index, or -1 when no edge is hit. At least one point is
        /// expected, because the closing edge reads Points[Count - 1].
        /// </summary>
        public override int AddPointToShape(System.Drawing.PointF pt)
        {
            // Determine if it was near the boundry of the shape
            List<GraphicsPath> edges = new List<GraphicsPath>();
            // include the points for the first and last points
            using (Pen testPenLine = new Pen(Color.Black, OutlineThickness * 3))
            {
                for (int i = 1; i < this.Points.Count; i++)
                {

                    GraphicsPath line = new GraphicsPath();
                    line.AddLine(Points[i - 1], Points[i]);
                    if (line.PointCount > 1)
                    {
                        line.Widen(testPenLine);
                    }
                    edges.Add(line);
                }

                // the last point is also checked against the first point
                GraphicsPath line2 = new GraphicsPath();
                line2.AddLine(this.Points[this.Points.Count - 1], this.Points[0]);
                if (line2.PointCount > 1)
                {
                    line2.Widen(testPenLine);
                }
                edges.Add(line2);
            }

            int index = 0;
            bool didHitBoundary = false;
            foreach (GraphicsPath edge in edges)
            {
                // index is advanced before the test, so a hit on the edge from Points[k-1] to
                // Points[k] leaves index equal to k. With four points, a hit on the edge from
                // Points[1] to Points[2] inserts at 2, between them.
                index++;
                if (edge.IsVisible(pt))
                {
                    didHitBoundary = true;
                    break;
                }
            }

            foreach (GraphicsPath edge in edges)
            {
                edge.Dispose();
            }
            edges.Clear();

            if (didHitBoundary == false)
            {
                return -1;
            }
            // Only the closing edge gives index equal to Count, so a hit there appends the point,
            // placing it between the last and first vertices of the outline.
            if (index >= this.Points.Count)
            {
                this.Points.Add(pt);
            }
            else
            {
                this.Points.Insert(index, pt);
            }
            return index;

        }

        /// <summary>
        /// Rejects an index at or past Count, and any removal from a shape with three or fewer
        /// points, so this method never leaves fewer than three vertices.
        /// </summary>
        public override bool TryRemovePoint(int pointIndex)
        {
            if (Points.Count <= pointIndex)
            {
                return false;
            }

            // If we only have 3 points, don't allow a removal!
            if (Points.Count <= 3)
            {
                return false;
            }

            // The old bounds are taken before the edit and grown by the outline thickness, so the
            // invalidated union also repaints the stroke of the removed edges.
            Rectangle preBounds = this.Bounds;
            preBounds.Inflate(OutlineThickness, OutlineThickness);

            // Removal and regeneration share one write lock, so Bounds and IsPointAtEdge cannot
            // read between them. Invalidation waits until after the release, because this.Bounds
            // enters the read lock of the same m_regionLock.
            m_regionLock.EnterWriteLock();
            try
            {
                // Remove the point if it was found
                Points.RemoveAt(pointIndex);

                // Regenerate path immediately within the lock
                GeneratePath(true);
            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }

            // Trigger invalidation once path is safely updated
            Invalidate(System.Drawing.Rectangle.Union(this.Bounds, preBounds));
            return true;
        }

        #endregion

        /// <summary>
        /// Tests if the point is the very edge of the element, used for hit testing so elements can only be selected by clicking the edge.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override bool IsPointAtEdge(PointF pt)
        {
            // Returns false until a boundary path exists. Otherwise a hit means the point lies
            // within the widened band around the outline, not merely inside the shape.
            m_regionLock.EnterReadLock();
            try
            {
                if (m_boundaryPath == null)
                {
                    return false;
                }
                return m_boundaryPath.IsVisible(pt);
            }
            finally
            {
                m_regionLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Releases the boundary path and clears the field before the base class disposes its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_boundaryPath != null)
            {
                m_boundaryPath.Dispose();
                m_boundaryPath = null;
            }
            base.Dispose(disposing);
        }
    }
}
