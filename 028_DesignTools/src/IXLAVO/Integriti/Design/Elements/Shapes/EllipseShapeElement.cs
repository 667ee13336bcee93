/*
 * An ellipse shape defined by the first and last entries of Points as opposite corners. Bounds,
 * size and the drawn path all come from those two points, and TrimShapePath reduces any point list
 * to them. Scale sorts the corners into upper-left and lower-right, moves the dragged edges, and
 * enforces a minimum size. It then rewrites Points and regenerates the path, all under the region
 * write lock. After that it repaints the old and new areas and marks the document dirty.
 */
using DesignTools;
using IXLAVO.Integriti.Design.PDNStructures;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace IXLAVO.Integriti.Design.Elements.Shapes
{
    public class EllipseShapeElement : ShapeElement
    {
        #region AddElement

        public EllipseShapeElement()
        {
        }

        public override void InitializeDefaultSettings(PointF location)
        {
            base.InitializeDefaultSettings(location);

            List<PointF> points = new List<PointF>();
            // A new ellipse fills a 150x150 square whose upper-left corner is the click point.
            points.Add(location);
            points.Add(new PointF(location.X + 150, location.Y + 150));
            Points = points;
        }

        #endregion

        public override ElementTypes ElementType
        {
            get { return ElementTypes.EllipseShapeElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Ellipse";
        }


        public override Rectangle Bounds
        {
            get
            {
                if (Points == null || Points.Count == 0)
                {
                    return Rectangle.Empty;
                }

                // Built from the first and last points only, so any points in between do not
                // affect the bounds.
                return GeometryHelper.ToRectangle(GeometryHelper.CreatePointToPointRectangle(Points[0], Points[Points.Count - 1]));
            }
        }

        public override Size Size
        {
            get
            {
                if (Points == null || Points.Count == 0)
                {
                    return Size.Empty;
                }

                return Bounds.Size;
            }
        }

        /// <summary>
        /// Trims unecessary points from a set of points that would define a shape.  
        /// </summary>
        /// <param name="points">The points that define a shape.</param>
        /// <returns>The required points needed to define the shape.</returns>
        protected override List<PointF> TrimShapePath(List<PointF> points)
        {
            // Keeps the first and last points. A single point stays as one point, and an empty
            // list stays empty.
            List<PointF> trimpoints = new List<PointF>();
            if (points.Count > 0)
            {
                trimpoints.Add(points[0]);
                if (points.Count > 1)
                {
                    trimpoints.Add(points[points.Count - 1]);
                }
            }
            return trimpoints;
        }

        public override PixelOffsetMode GetPixelOffsetMode()
        {
            return PixelOffsetMode.None;
        }


        protected override PdnGraphicsPath CreateShapePath(PointF[] shapePoints)
        {

            // Reads the element's own Points rather than shapePoints, so Points must not be empty
            // here.
            PointF start = Points[0];
            PointF end = Points[Points.Count - 1];

            RectangleF bounds = GeometryHelper.CreatePointToPointRectangleF(start, end);

            PdnGraphicsPath path = new PdnGraphicsPath();

            path.AddEllipse(bounds);
            // The figure is closed and a new one started, so anything added to the path later
            // begins as a separate figure.
            path.CloseFigure();
            path.StartFigure();
            return path;
        }

        internal override bool Scale(PointF scaleDelta, PointF offsetVector)
        {
            Rectangle oldBounds = Bounds;
            // Points and the generated path change together, so both are updated under the write
            // lock.
            m_regionLock.EnterWriteLock();
            try
            {
                // Fewer than two points cannot define the ellipse. The finally block still
                // releases the lock on this early return.
                if (Points.Count < 2)
                {
                    return false;
                }

                // The start point is always the upperleft.  the end is the lower right
                PointF first = Points[0];
                PointF last = Points[Points.Count - 1];

                // Sorts the corners. First (50, 80) and last (10, 20) give start (10, 20) and end
                // (50, 80).
                PointF start = new PointF(Math.Min(first.X, last.X), Math.Min(first.Y, last.Y));
                PointF end = new PointF(Math.Max(first.X, last.X), Math.Max(first.Y, last.Y));

                // Now we modify according to the vector.  because we started in the
                // sorted correct order and we are only expanding - we will end up in 
                // the right order.

                if (offsetVector.X < 0)
                {
                    // Dragging left moves only the left edge. If the edge would cross within 5 of
                    // the right edge it is clamped. For example, start.X 10, end.X 50 and
                    // scaleDelta.X 42 give 52, which is clamped to 45.
                    start.X += scaleDelta.X;

                    if ((end.X - start.X) < 5)
                    {
                        start.X = end.X - 5;
                    }
                }
                else if (offsetVector.X > 0)
                {
                    end.X += scaleDelta.X;
                    if ((end.X - start.X) < 5)
                    {
                        end.X = start.X + 5;
                    }
                }


                if (offsetVector.Y < 0)
                {
                    start.Y += scaleDelta.Y;

                    if ((end.Y - start.Y) < 5)
                    {
                        start.Y = end.Y - 5;
                    }
                }
                else if (offsetVector.Y > 0)
                {
                    end.Y += scaleDelta.Y;
                    if ((end.Y - start.Y) < 5)
                    {
                        end.Y = start.Y + 5;
                    }
                }

                // Both clamps leave at least 5, but anything under 10 is rejected with Points
                // unchanged. A drag that hit the 5-unit clamp is therefore rejected too.
                if (end.X - start.X < 10 || end.Y - start.Y < 10)
                {
                    return false;
                }

                // Points is rewritten as the two sorted corners, so afterwards the first point is
                // always the upper-left.
                Points.Clear();
                Points.Add(start);
                Points.Add(end);
                GeneratePath(true);

            }
            finally
            {
                m_regionLock.ExitWriteLock();
            }

            // The old area is inflated by twice the outline thickness so the old stroke is fully
            // repainted.
            oldBounds.Inflate(OutlineThickness * 2, OutlineThickness * 2);

            Invalidate(Rectangle.Union(Bounds, oldBounds));
            OnNotifyDirty();
            return true;
        }
    }
}
