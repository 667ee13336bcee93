/*
 * Straight-line tool built on PathDrawTool. FilterPoints reduces the drag to a start and an end
 * point, and snaps the end when Shift is held. CreatePath turns those two points into a widened
 * outline for the preview. CreateShapeElement builds a LineShapeElement from them, but only once
 * the drag is long enough.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Util;

namespace DesignTools
{
	public class LineTool2 : PathDrawTool
    {
        #region constructor
        public LineTool2( DesignCanvas visualDesignInstance ) 
            : this(visualDesignInstance, TS.Translate("Line"), TS.Translate("Creates a line region"), ImageResources.Design_Line_16x16, ImageResources.Design_Line_32x32)
		{
		}

        public LineTool2(DesignCanvas visualDesignInstance, string name, string description, Image icon16x16, Image icon32x32)
            : base(visualDesignInstance, name, description, icon16x16, icon32x32)
		{
		}
		#endregion
		#region methods
        /// <summary>
        /// Keeps only the first and last collected points. Empty input returns an empty list, and a
        /// single point returns a one-point list.
        /// </summary>
        protected override List<PointF> FilterPoints(List<PointF> points)
        {
            List<PointF> result = new List<PointF>();

            if (points.Count > 0)
            {
                result.Add(points[0]);

                if (points.Count > 1)
                {
                    // if shift is held down, we want horizontal, vertical or diagonal lines
                    if ((ModifierKeys & Keys.Shift) != Keys.None)
                    {
                        PointF vectorLineInProgressLastSegment = GeometryHelper.Subtract(points[points.Count - 1], points[0]);
                        // Snapping is skipped when the end coincides with the start, so a
                        // zero-length drag is passed through unchanged.
                        if (GeometryHelper.Distance(points[0], points[points.Count - 1]) != 0)
                        {
                            // Three candidates are built from the start: horizontal, vertical, and
                            // a 45° diagonal that uses the shorter axis with each axis's own sign.
                            // Example: start (0,0) and end (10,3) give (10,0), (0,3) and (3,3), at
                            // distances 3, 10 and 7, so the line snaps horizontal.
                            PointF[] possibleLastPoints = new PointF[] { points[0], points[0], points[0] };
                            float smallestVector = Math.Min(Math.Abs(vectorLineInProgressLastSegment.X), Math.Abs(vectorLineInProgressLastSegment.Y));
                            possibleLastPoints[0].X += vectorLineInProgressLastSegment.X;
                            possibleLastPoints[1].Y += vectorLineInProgressLastSegment.Y;
                            possibleLastPoints[2].X += ((vectorLineInProgressLastSegment.X < 0 ? -1 : 1) * smallestVector);
                            possibleLastPoints[2].Y += ((vectorLineInProgressLastSegment.Y < 0 ? -1 : 1) * smallestVector);
                            PointF nearestPoint = possibleLastPoints[0];
                            foreach (PointF p in possibleLastPoints)
                            {
                                // Strict less-than keeps the earlier candidate on a tie, so
                                // horizontal wins over vertical and vertical wins over diagonal.
                                if (GeometryHelper.Distance(p, points[points.Count - 1]) < GeometryHelper.Distance(nearestPoint, points[points.Count - 1]))
                                    nearestPoint = p;
                            }
                            // The snapped point is written back into the caller's list as well as
                            // into the result.
                            points[points.Count - 1] = nearestPoint;
                        }
                    }
                    result.Add(points[points.Count - 1]);
                }
            }
            return result;
        }

		protected override PdnGraphicsPath CreatePath(PointF[] lineRectanglesPoints)
        {
            PointF startPoint = lineRectanglesPoints[0];
            PointF endPoint = lineRectanglesPoints[lineRectanglesPoints.Length-1];

            // A drag whose start and end are equal yields no path.
            if (startPoint == endPoint)
            {
                return null;
            }

            // Populate the path
            PdnGraphicsPath path = new PdnGraphicsPath();
            path.AddLine(startPoint, endPoint);


            // And convert the path into PDN Lines
            path.CloseAllFigures();
            path.Flatten();

			// Finish up by returning the path object
			using (Pen p = new Pen(Color.Black, 5))
			{
				// Widening with a 5-wide pen gives the single segment an outline that has area and
				// can be drawn. The pen is disposed straight afterwards.
				path.Widen(p);
			}
            return path;
        }

        protected override ShapeElement CreateShapeElement(PointF[] points)
        {
            LineShapeElement result = null;

            // No element (null) is made when there are fewer than two points or the first two are
            // under 10 units apart.
            if ((points.Length < 2) || GeometryHelper.Distance(points[0],points[1])<10)
                return result;

            // The element gets half opacity (128) and its own copy of the point list.
            result = new LineShapeElement() {Opacity=128, Points = new List<PointF>(points) };

            return result;
        }

	    #endregion
	}
}
