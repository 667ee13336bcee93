/*
 * Turns a drag into an ellipse. FilterPoints reduces the collected points to the first and last.
 * CreatePath builds a closed ellipse path inside the rectangle those two points span.
 * CreateShapeElement wraps the points in an ellipse element. Holding Shift makes both the kept end
 * point and the path bounds follow the square from GeometryHelper.GetSquare.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Util;

namespace DesignTools
{
    /// <summary>
    /// Provides a tool to create an ellipse region on a map.
    /// </summary>
    public class EllipseTool : PathDrawTool
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        public EllipseTool(DesignCanvas workspace) : this(workspace, TS.Translate("Ellipse"),
                TS.Translate("Creates an ellipse region"), ImageResources.Design_Ellipse_16x16, ImageResources.Design_Ellipse_32x32) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="name">The name to display in lists and hovering text.</param>
        /// <param name="description">The description of what the tool does.</param>
        /// <param name="image">The default bitmap image (16x16).</param>
        /// <param name="largeImage">The large bitmap image (32x32)</param>
        public EllipseTool(DesignCanvas workspace, string name, string description,
                Image image, Image largeImage) :
                base(workspace, name, description, image, largeImage)
        { }

        ///<inheritdoc/>
        protected override List<PointF> FilterPoints(List<PointF> points)
        {
            List<PointF> modifiedPoints = new List<PointF>();
            // Only the first and last points are kept, so intermediate drag samples are dropped;
            // one input point gives a one-element list and an empty input an empty list.
            if (points.Count > 0)
            {
                modifiedPoints.Add(points[0]);
                if (points.Count > 1)
                    modifiedPoints.Add(points[points.Count - 1]);
            }

            // With Shift held and two points kept, the end point is moved onto a corner of the
            // square.
            if ((ModifierKeys & Keys.Shift) != 0 && modifiedPoints.Count > 1)
            {
                PointF startPoint = modifiedPoints[0];
                PointF endPoint = modifiedPoints[modifiedPoints.Count - 1];
                var square = GeometryHelper.GetSquare(startPoint, endPoint);

                float x = square.X, y = square.Y;

                // Picks the square corner opposite the start: if the start lies on the square's
                // left or top edge, the end takes the right or bottom edge, e.g. start (0,0) with
                // square X=0, Y=0 moves the end to (Right, Bottom).
                if (modifiedPoints[0].X == square.X)
                    x = square.Right;

                if (modifiedPoints[0].Y == square.Y)
                    y = square.Bottom;

                modifiedPoints[modifiedPoints.Count - 1] = new PointF(x, y);
            }

            return modifiedPoints;
        }

        ///<inheritdoc/>
        protected override PdnGraphicsPath CreatePath(PointF[] points)
        {
            PointF startPoint = points[0];
            PointF endPoint = points[points.Length - 1];
            RectangleF bounds;

            // Shift is checked again here, so the bounds follow the key state at the moment the
            // path is built; the array must not be empty.
            if ((ModifierKeys & Keys.Shift) != 0)
                bounds = GeometryHelper.GetSquare(startPoint, endPoint);
            else
                bounds = GeometryHelper.CreatePointToPointRectangleF(startPoint, endPoint);

            PdnGraphicsPath fillPath = new PdnGraphicsPath();
            fillPath.AddEllipse(bounds);
            fillPath.CloseAllFigures();
            fillPath.Flatten();
            return fillPath;
        }

        ///<inheritdoc/>
        protected override ShapeElement CreateShapeElement(PointF[] points)
        {
            // Only the first two points are measured: fewer than two points, or a gap under 10
            // units, produces null instead of an element.
            if (points.Length < 2 || GeometryHelper.Distance(points[0], points[1]) < 10)
                return null;

            return new EllipseShapeElement
            {
                Opacity = 128,
                Points = new List<PointF>(points)
            };
        }
    }
}
