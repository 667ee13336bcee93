/*
 * Defines an open polyline through an ordered list of points, drawn only as a stroke.
 * CreateShapePath traces the points out and back so that widening produces a stroke-shaped area.
 * When Settings reports IsKnownGenuine, it keeps a copy of that area in m_boundaryPath for
 * IsPointAtEdge. AddPointToShape inserts a point where it falls on a segment, and TryRemovePoint
 * removes one while regenerating the path under m_regionLock's write lock. Bounds prefers the
 * cached drawn region over the point extents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using DesignTools;

namespace IXLAVO.Integriti.Design.Elements.Shapes
{
    public class MultiSegmentLineShapeElement : MultiPointShapeElement
    {
        #region Constructor

        public MultiSegmentLineShapeElement()
        {
            // The interior colour starts transparent for this open line shape.
            this.InteriorColor = Color.Transparent;
        }

        #endregion

        #region Abstract Function Implementations

        public override ElementTypes ElementType
        {
            get { return ElementTypes.MultiSegmentLineShapeElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Multi-segment Line";
        }

        protected override PdnGraphicsPath CreateShapePath(PointF[] shapePoints)
        {
            if (shapePoints.Length < 2)
            {
                return null;
            }

            // Builds an out-and-back sequence of length 2n-1: the points forward, then reversed
            // starting at index n-1 so the last point is not repeated. For example, A, B, C
            // becomes A, B, C, B, A.
            PointF[] pathArray = new PointF[shapePoints.Length * 2 - 1];
            shapePoints.CopyTo(pathArray, 0);
            Enumerable.Reverse(shapePoints).ToArray().CopyTo(pathArray, shapePoints.Length - 1);
            PdnGraphicsPath path = new PdnGraphicsPath();
            path.InitializeAsFreeForm(pathArray);

            path.Flatten();
            // Flattening and widening the doubled-back path with a pen of the outline thickness
            // yields the area the stroke covers.
            using (Pen p = new Pen(Color.Black, OutlineThickness))
            {
                path.Widen(p);
            }

            // The boundary copy is the already widened stroke, so edge hits use the drawn
            // thickness rather than a wider band. The old copy is disposed first.
            if (this.Settings != null && this.Settings.IsKnownGenuine)
            {
                if (m_boundaryPath != null)
                {
                    m_boundaryPath.Dispose();
                }

                m_boundaryPath = path.Clone();
            }

            return path;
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
                // The cached region is read only under the read lock, which TryRemovePoint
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
                    // Falls back to the point extents when the region gives an empty rectangle,
                    // including when no region is cached. These extents leave out the stroke
                    // width.
                    result = GetManualBounds();
                }

                return result;
            }
        }

        /// <summary>
        /// Finds the smallest and largest X and Y in one pass; the points (0,0), (40,10) and
        /// (20,30) give a 40 by 30 rectangle.
        /// </summary>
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

            RectangleF bounds = RectangleF.FromLTRB(minX, minY, maxX, maxY);
            return bounds.ToClosestRectangle();
        }

        public override System.Drawing.Size Size
        {
            get { return this.Bounds.Size; }
        }


        #endregion

        #region MultiSegmentLine Functions

        /// <summary>
        /// Inserts the point into the shape if it lies on a path edge. Returns the insertion index, or -1 if no edge was hit.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override int AddPointToShape(PointF pt)
        {
            // Determine if it was near the boundry of the shape
            List<GraphicsPath> edges = new List<GraphicsPath>();
            // include the points for the first and last points
            using (Pen testPenLine = new Pen(Color.Black, this.OutlineThickness * 3))
            {
                // Builds a test band three outline thicknesses wide around each segment in order,
                // and then one more band from the last point back to the first.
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
                // Incrementing before the test makes index the end point of the hit segment. A hit
                // on the segment from Points[0] to Points[1] inserts at 1, between them.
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
            // A hit on the last-to-first band gives index equal to Count, and the point is
            // appended after the current end.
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
        /// Rejects an index at or past Count, and any removal that would leave fewer than two
        /// points, the minimum for one segment.
        /// </summary>
        public override bool TryRemovePoint(int pointIndex)
        {
            if (Points.Count <= pointIndex)
            {
                return false;
            }

            // If we only have 2 points, don't allow a removal!
            if (Points.Count <= 2)
            {
                return false;
            }

            // Captures the old extent before removal, grown by the outline thickness, so the
            // invalidated union also repaints where the removed segments were drawn.
            Rectangle preBounds = this.Bounds;
            preBounds.Inflate(OutlineThickness, OutlineThickness);

            // Removal and regeneration share one write lock, so Bounds and IsPointAtEdge cannot
            // read between them. Invalidation waits until after the release, because this.Bounds
            // takes the read lock.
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
        /// Stroke-shaped copy of the last generated path, tested by IsPointAtEdge. It stays null
        /// until a path is built while Settings reports IsKnownGenuine.
        /// </summary>
        PDNStructures.PdnGraphicsPath m_boundaryPath;

        /// <summary>
        /// Tests if the point is the very edge of the element, used for hit testing so elements can only be selected by clicking the edge.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override bool IsPointAtEdge(PointF pt)
        {
            // Without a boundary path every point reports false; otherwise the point must fall on
            // the stroke itself.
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
        /// Disposes and clears the boundary copy before the base class disposes.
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
