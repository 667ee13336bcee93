/*
 * Defines a straight line between the first and last entries of the point list. TrimShapePath
 * discards every point in between, and Bounds and VGBounds are the rectangle spanned by those two
 * ends. CreateShapePath turns the ends into a widened stroke area. UpdateStaticAnchorPosition
 * derives an anchor offset from VGBounds, and rotation is hidden from the property list.
 */
using System.Collections.Generic;
using System.Drawing;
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
    public class LineShapeElement : ShapeElement
    {
        #region Constructor

        public LineShapeElement()
        {
        }

        #endregion

        #region Abstract Function Implementations

        /// <summary>
        /// Creates a diagonal of 150 units in each direction from location, so a start at (10,20)
        /// gets an end at (160,170).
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
            get { return ElementTypes.LineShapeElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Line";
        }

        public override System.Drawing.Rectangle Bounds
        {
            get
            {
                if (Points == null || Points.Count == 0)
                {
                    return System.Drawing.Rectangle.Empty;
                }

                // Only the first and last points count here, and unlike VGBounds the rectangle is
                // not offset by the anchor or position vectors.
                return this.Points[0].BetweenAsRect(this.Points[Points.Count - 1]).ToClosestRectangle();
            }
        }

        public override RectangleF VGBounds
        {
            get
            {
                if (Points == null || Points.Count == 0)
                {
                    return Rectangle.Empty;
                }

                RectangleF tempRect = this.Points[0].BetweenAsRect(this.Points[Points.Count - 1]);
                // Adds VecAnchorPosition and VecPosition to move the local rectangle into
                // vector-graphics coordinates. Only the origin moves; the size is unchanged.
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

            // Each case sets a signed width and height offset for the chosen corner or edge. A
            // position type not listed here leaves the previous X and Y in place before the center
            // is subtracted.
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

            // Example: VGBounds of x 100, y 50, width 40 and height 20 has center (120,60).
            // TopLeft then yields (40,20) minus (120,60), which is (-80,-40).
            VecStaticAnchorPosition.X -= centerX;
            VecStaticAnchorPosition.Y -= centerY;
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
        /// Reduces any point list to its first and last entries, or to fewer when the list is
        /// shorter, so the result has at most two points.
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

        protected override PdnGraphicsPath CreateShapePath(PointF[] shapePoints)
        {
            // Reads Points directly rather than shapePoints, and returns null when both ends
            // coincide, so a zero-length line produces no path.
            PointF startPt = Points[0];
            PointF endPt = Points[Points.Count - 1];
            if (startPt == endPt)
            {
                return null;
            }

            PdnGraphicsPath path = new PdnGraphicsPath();
            path.AddLine(startPt, endPt);
            // The segment is flattened and outlined, then widened with a pen of the outline colour
            // and thickness. The returned path is therefore the area of the stroke rather than a
            // centreline.
            path.Flatten();
            path.Outline();
            using (Pen p = new Pen(this.OutlineColor, (float)this.OutlineThickness))
            {
                path.Widen(p);
            }
            return path;
        }

        /// <summary>
        /// Lines use no pixel offset, whatever their outline settings.
        /// </summary>
        public override System.Drawing.Drawing2D.PixelOffsetMode GetPixelOffsetMode()
        {
            return System.Drawing.Drawing2D.PixelOffsetMode.None;
        }

        #endregion

        #region ShapeElement Functions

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
            // Every property other than RotateAngle defers to the base class.
            return base.IsPropertyVisible(propertyName);
        }

        #endregion
    }
}
