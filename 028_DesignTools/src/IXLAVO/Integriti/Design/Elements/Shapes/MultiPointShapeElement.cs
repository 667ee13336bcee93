/*
 * Provides the shared base for shapes defined by an arbitrary ordered point list. VGBounds spans
 * every point, not just the first and last, and is offset into vector-graphics coordinates.
 * UpdateStaticAnchorPosition turns those bounds into an anchor offset. Rotation is hidden, and
 * derived classes supply edge hit testing, point insertion and point removal.
 */
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Design.Elements.Shapes
{
    public abstract class MultiPointShapeElement : ShapeElement
    {
        protected MultiPointShapeElement()
        {
        }

        public override RectangleF VGBounds
        {
            get
            {
                if (Points == null || Points.Count == 0)
                {
                    return Rectangle.Empty;
                }

                // The copied array is scanned once for its extremes.
                PointF[] pointArray = Points.ToArray();
                if (pointArray.Length == 0)
                {
                    return Rectangle.Empty;
                }

                // Little more efficient than LINQs Min/Max.
                float right = pointArray[0].X;
                float left = pointArray[0].X;
                float top = pointArray[0].Y;
                float bottom = pointArray[0].Y;
                for (int i = 1; i < pointArray.Length; ++i)
                {
                    if (pointArray[i].X < left)
                    {
                        left = pointArray[i].X;
                    }
                    if (pointArray[i].Y < top)
                    {
                        top = pointArray[i].Y;
                    }
                    if (pointArray[i].X > right)
                    {
                        right = pointArray[i].X;
                    }
                    if (pointArray[i].Y > bottom)
                    {
                        bottom = pointArray[i].Y;
                    }
                }

                RectangleF tempRect = RectangleF.FromLTRB(left, top, right, bottom);
                // Only the origin is moved, by VecAnchorPosition plus VecPosition. Width and
                // height stay the point extents, so the points (0,0), (30,10) and (10,40) give a
                // 30 by 40 rectangle.
                tempRect.X += (float)(VecAnchorPosition.X + VecPosition.X);
                tempRect.Y += (float)(VecAnchorPosition.Y + VecPosition.Y);
                return tempRect;
            }
        }

        public override void UpdateStaticAnchorPosition()
        {
            RectangleF bounds = VGBounds;
            float width = bounds.Width;
            float height = bounds.Height;
            double centerX = bounds.Left + (bounds.Width / 2.0);
            double centerY = bounds.Top + (bounds.Height / 2.0);

            // Sets a signed offset for the chosen position. For example, VGBounds at (0,0) sized
            // 30 by 40 with BottomRight gives (-30,-40), and subtracting the center (15,20) gives
            // (-45,-60). A position type not listed keeps the previous X and Y.
            switch (this.StaticPositionType)
            {
                case StaticPositionTypes.TopLeft: // Top left
                    VecStaticAnchorPosition.Set(width, height);
                    break;
                case StaticPositionTypes.TopCenter: // Top center
                    VecStaticAnchorPosition.Set(0, height);
                    break;
                case StaticPositionTypes.TopRight:
                    VecStaticAnchorPosition.Set(-width, height);
                    break;
                case StaticPositionTypes.CenterLeft: // Center Left
                    VecStaticAnchorPosition.Set(width, 0);
                    break;
                case StaticPositionTypes.CenterRight: // Center right
                    VecStaticAnchorPosition.Set(-width, 0);
                    break;
                case StaticPositionTypes.BottomLeft: // Bottom Left
                    VecStaticAnchorPosition.Set(width, -height);
                    break;
                case StaticPositionTypes.BottomCenter: // Bottom Center
                    VecStaticAnchorPosition.Set(0, -height);
                    break;
                case StaticPositionTypes.BottomRight: // Bottom Right
                    VecStaticAnchorPosition.Set(-width, -height);
                    break;
            }

            VecStaticAnchorPosition.X -= centerX;
            VecStaticAnchorPosition.Y -= centerY;
        }

        /// <summary>
        /// Reports whether a point lies on the shape's edge; the derived shapes test it against a
        /// widened boundary path.
        /// </summary>
        public  abstract bool IsPointAtEdge(PointF pt);

        /// <summary>
        /// Inserts a point on the edge it falls on and returns its index, or -1 when no edge is
        /// hit.
        /// </summary>
        public abstract int AddPointToShape(PointF pt);

        /// <summary>
        /// Removes the point at the given index, returning false when the index is out of range or
        /// too few points would remain.
        /// </summary>
        public abstract bool TryRemovePoint(int pointIndex);

        /// <summary>
        /// Do not allow it to be rotated
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public override bool IsPropertyVisible(string propertyName)
        {
            if (propertyName == "RotateAngle")
            {
                return false;
            }
            // Only RotateAngle is hidden; every other property defers to the base class.
            return base.IsPropertyVisible(propertyName);
        }
    }
}
