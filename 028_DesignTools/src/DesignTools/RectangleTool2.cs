/*
 * Rectangle tool built on PathDrawTool. FilterPoints keeps the drag's start and end and squares
 * the end when Shift is held. CreatePath outlines the rectangle, or a square under Shift, for the
 * preview. CreateShapeElement builds a RectangleShapeElement once the drag is long enough.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Util;

namespace DesignTools
{
    public class RectangleTool2 : PathDrawTool
    {
        #region constructor
        public RectangleTool2( DesignCanvas visualDesignInstance )
            : this( visualDesignInstance, TS.Translate("Rectangle"), TS.Translate("Creates a rectangle region"), ImageResources.Design_Rectangle_16x16, ImageResources.Design_Rectangle_32x32 )
		{
		}

        public RectangleTool2(DesignCanvas visualDesignInstance, string name, string description, Image icon16x16, Image icon32x32)
            : base(visualDesignInstance, name, description, icon16x16, icon32x32)
		{
		}
		#endregion
		#region methods
        /// <summary>
        /// The result has at most two points: the first and last of the input.
        /// </summary>
        protected override List<PointF> FilterPoints(List<PointF> points)
        {
            List<PointF> result = new List<PointF>();

            if (points.Count > 0)
            {
                result.Add(points[0]);
                if (points.Count > 1)
                {
                    result.Add(points[points.Count - 1]);
                }
            }

            if ((ModifierKeys & Keys.Shift) != Keys.None && result.Count>1)
            {
                PointF startBoundary = result[0];
                PointF endBoundary = result[result.Count - 1];

                // Shift moves the end to the corner of the square opposite the start, with each
                // coordinate taking the side of the square away from the start. Example: if
                // GetSquare gives (0,0,10,10) and the start is (0,0), the end becomes (10,10).
                RectangleF rect = GeometryHelper.GetSquare(startBoundary,endBoundary);

                float newX = rect.X;
                float newY = rect.Y;

                if (result[0].X == rect.X)
                    newX = rect.Right;
                if (result[0].Y == rect.Y)
                    newY = rect.Bottom;

                result[result.Count - 1] = new PointF(newX, newY);
            }

            return result;
        }

        protected override PdnGraphicsPath CreatePath(PointF[] lineRectanglesPoints)
        {
            PointF startPoint = lineRectanglesPoints[0];
            PointF endPoint = lineRectanglesPoints[lineRectanglesPoints.Length-1];

            RectangleF rectangle;

            // The Shift state is read again here, separately from FilterPoints.
            if ((ModifierKeys & Keys.Shift) != Keys.None)
            {
                rectangle = GeometryHelper.GetSquare(startPoint, endPoint);
            }
            else
            {
                rectangle = GeometryHelper.CreatePointToPointRectangleF(startPoint, endPoint);
            }
            // Populate the path
            PdnGraphicsPath path = new PdnGraphicsPath();
            // A rectangle already has area, so the path is closed and flattened without widening.
            path.AddRectangle(rectangle);


            // And convert the path into PDN Lines
            path.CloseAllFigures();
            path.Flatten();
            
            return path;
        }

        protected override ShapeElement CreateShapeElement(PointF[] points)
        {
            RectangleShapeElement result = null;

            // The 10-unit minimum is measured along the diagonal between the two corners, so a
            // long but thin rectangle still qualifies.
            if ((points.Length < 2) || GeometryHelper.Distance(points[0], points[1]) < 10)
                return result;

            result = new RectangleShapeElement() { Opacity = 128, Points = new List<PointF>(points) };

            return result;
        }

        #endregion
	}
}
