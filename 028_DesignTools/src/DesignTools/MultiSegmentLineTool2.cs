/*
 * Polyline tool: each left click fixes a vertex, and mouse movement drags a trailing rubber-band
 * vertex. A double-click, Escape or Return ends the line. While drawing, the point list always
 * ends in that trailing vertex, and _isDrawing is the state the mouse and key handlers share.
 * FinishEditing drops the trailing vertex before calling PlaceElement. FilterPoints, CreatePath
 * and CreateShapeElement are the hooks that snap, preview and build the
 * MultiSegmentLineShapeElement.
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
    public class MultiSegmentLineTool2 : PointCollectorTool
    {
        /// <summary>
        /// True from the first click of a line until FinishEditing runs. Mouse moves are ignored
        /// while it is false.
        /// </summary>
        private bool _isDrawing = false;
        #region constructor
        public MultiSegmentLineTool2(DesignCanvas visualDesignInstance)
            : this(visualDesignInstance, TS.Translate("Multi-segment Line"), TS.Translate("Creates a multi-segment line region"), ImageResources.Design_Line_16x16, ImageResources.Design_Line_32x32)
        {
        }

        public MultiSegmentLineTool2(DesignCanvas visualDesignInstance, string name, string description, Image icon16x16, Image icon32x32)
            : base(visualDesignInstance, name, description, icon16x16, icon32x32)
        {
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button != MouseButtons.Left)
                return;

            Point p = new Point(e.X, e.Y);

            if (_isDrawing)
            {
                // The first press of a double-click has already added a vertex at the click spot,
                // so the second press (Clicks > 1) finishes instead. Trace: [A,B] after moving to
                // B; the first press gives [A,B,B]; the second press finishes and drops the
                // trailing B, leaving [A,B].
                if (Points.Count > 1 && e.Clicks > 1)
                {
                    FinishEditing();
                }
                else
                {
                    // The new point becomes the trailing vertex that OnMouseMove moves next.
                    Points.Add(p);
                    UpdatePath();
                }
            }
            else
            {
                // Starting a new line resets and shows the overlay and raises OnFinished before
                // the point list is replaced.
                Overlay.AreaBounds = null;
                Overlay.Visible = true;


                Initialized = false;

                OnFinished();

                PressedButtons = e.Button;
                Points = new List<PointF>();
                // The click point is added twice. The first copy is the fixed start, and the
                // second is the trailing vertex that follows the mouse.
                Points.Add(p);
                Points.Add(p);

                _isDrawing = true;

                // Calling OnMouseMove right away draws the first preview without waiting for the
                // mouse to move.
                OnMouseMove(e);
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!_isDrawing)
                return;
            

            Point p = new Point(e.X, e.Y);

            if (Points.Count == 0)
            {
                Points.Add(p);
            }
            else
            {
                // Only the last point tracks the cursor; all earlier points stay fixed.
                Points[Points.Count - 1] = p;
            }


            UpdatePath();
        }
        protected override void OnActivate()
        {
            base.OnActivate();
            
            // The overlay draws only the outline, not a filled interior.
            Overlay.DrawInterior = false;

        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Handled)
                return;

            if (_isDrawing)
            {
                // Escape and Return both keep the vertices placed so far and place the element.
                // Handled is set before base.OnKeyDown runs, and events that arrive already
                // handled are skipped at the top.
                if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    // remove last vector
                    FinishEditing();

                }
            }
            base.OnKeyDown(e);
        }
        private void FinishEditing()
        {
            // Removing the trailing vertex first keeps the cursor-following point out of the
            // placed element. _isDrawing is cleared only after placement.
            Points.RemoveAt(Points.Count - 1);
            PlaceElement();
            _isDrawing = false;
        }

        #endregion
        #region methods
        /// <summary>
        /// With two or more points, the same list object is returned rather than a copy, with its
        /// last point snapped when Shift is held.
        /// </summary>
        protected override List<PointF> FilterPoints(List<PointF> points)
        {
            // take the last 2 points
            if (points.Count < 2)
            {
                return base.FilterPoints(points);
            }
            else
            {
                List<PointF> result = points;

                // if shift is held down, we want horizontal, vertical or diagonal lines
                if ((ModifierKeys & Keys.Shift) != Keys.None)
                {
                    // Snapping is relative to the second-to-last vertex, so the segment being
                    // drawn goes horizontal, vertical or 45° diagonal, whichever is nearest the
                    // cursor. Example: previous vertex (5,5) and cursor (8,9) give vector (3,4)
                    // and candidates (8,5), (5,9) and (8,8), at distances 4, 3 and 1, so the
                    // diagonal (8,8) wins.
                    PointF vectorLineInProgressLastSegment = GeometryHelper.Subtract(points[points.Count - 1], points[points.Count - 2]);
                    if (GeometryHelper.Distance(points[0], points[points.Count - 1]) != 0)
                    {
                        PointF[] possibleLastPoints = new PointF[] { points[points.Count-2], points[points.Count - 2], points[points.Count - 2] };
                        float smallestVector = Math.Min(Math.Abs(vectorLineInProgressLastSegment.X), Math.Abs(vectorLineInProgressLastSegment.Y));
                        possibleLastPoints[0].X += vectorLineInProgressLastSegment.X;
                        possibleLastPoints[1].Y += vectorLineInProgressLastSegment.Y;
                        possibleLastPoints[2].X += ((vectorLineInProgressLastSegment.X < 0 ? -1 : 1) * smallestVector);
                        possibleLastPoints[2].Y += ((vectorLineInProgressLastSegment.Y < 0 ? -1 : 1) * smallestVector);
                        PointF nearestPoint = possibleLastPoints[0];
                        foreach (PointF p in possibleLastPoints)
                        {
                            if (GeometryHelper.Distance(p, points[points.Count - 1]) < GeometryHelper.Distance(nearestPoint, points[points.Count - 1]))
                                nearestPoint = p;
                        }
                        points[points.Count - 1] = nearestPoint;
                    }
                }

                return result;
            }
        }

		protected override PdnGraphicsPath CreatePath(PointF[] lineRectanglesPoints)
		{
			// Fewer than two points give no path.
			if (lineRectanglesPoints.Length < 2)
				return null;
			// Populate the path
			PdnGraphicsPath path = new PdnGraphicsPath();
			path.AddLines(lineRectanglesPoints);

			// bit of a hack to allow for really short lines
			if (lineRectanglesPoints.Length ==2 && lineRectanglesPoints[0] != lineRectanglesPoints[1])
			{
				// Only a two-point line with distinct ends is widened with a 5-wide pen. Longer
				// polylines keep their bare connected segments.
				using (Pen p = new Pen(Color.Black, 5))
				{
					path.Widen(p);
				}
			}
			// Finish up by returning the path object
			return path;

		}

        protected override ShapeElement CreateShapeElement(PointF[] points)
        {
            MultiSegmentLineShapeElement result = null;

            // There is no minimum length: any two points make an element, with opacity 128 and a
            // copied point list.
            if (points==null || points.Length < 2)
                return result;

            result = new MultiSegmentLineShapeElement() { Opacity = 128, Points = new List<PointF>(points) };

            return result;
        }

        #endregion
    }
}
