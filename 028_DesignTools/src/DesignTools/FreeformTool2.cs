/*
 * Builds a polygon one click at a time. The first left click starts drawing with two identical
 * points: a fixed start and a moving last point that OnMouseMove keeps under the cursor. Each
 * later click fixes that point and appends a new moving one. A double-click or a click inside
 * closeArea around the first point finishes the shape once more than three points exist; Escape or
 * Return finishes it at any count. FinishShape drops the moving point and hands the rest to
 * PlaceElement.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Util;

namespace DesignTools
{
    /// <summary>
    /// Provides a tool to create free-form regions on a map.
    /// </summary>
    public class FreeformTool2 : PointCollectorTool
    {
        /// <summary>
        /// closeArea is inflated by this amount divided by Settings.Shape.Value and truncated to an
        /// int, e.g. a value of 2 gives 10 on each side, so a 20 by 20 square centred on the first
        /// point.
        /// </summary>
        private const int CloseDistance = 20;
        private Rectangle closeArea;
        private Boolean isDrawing = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        public FreeformTool2(DesignCanvas workspace) : this(workspace, TS.Translate("Freeform"),
                TS.Translate("Creates a free-form region"), ImageResources.Design_Freeform_16x16, ImageResources.Design_Freeform_32x32) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="name">The name to display in lists and hovering text.</param>
        /// <param name="description">The description of what the tool does.</param>
        /// <param name="image">The default bitmap image (16x16).</param>
        /// <param name="largeImage">The large bitmap image (32x32)</param>
        public FreeformTool2(DesignCanvas workspace, string name, string description,
            Image image, Image largeImage) :
            base(workspace, name, description, image, largeImage)
        {
            // Subscribes only when workspace, document and settings all exist; otherwise closeArea
            // is only sized when drawing starts.
            if (workspace != null && workspace.Document != null && workspace.Document.Settings != null)
                workspace.Document.Settings.ShapeChanged += Settings_ZoomChanged;
        }

        private void Settings_ZoomChanged(Object sender, EventArgs e)
        {
            // Recomputes closeArea from the first point only while a shape is being drawn.
            if (isDrawing && Points.Count > 0)
            {
                closeArea = new Rectangle(Point.Round(Points[0]), Size.Empty);
                closeArea.Inflate((Int32)(CloseDistance / Workspace.Document.Settings.Shape.Value), (Int32)(CloseDistance / Workspace.Document.Settings.Shape.Value));
            }
        }

        ///<inheritdoc/>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            Point mouseMovedPoint = new Point(e.X, e.Y);
            if (isDrawing)
            {
                // More than three points means at least three fixed vertices plus the moving one,
                // so three or more remain after FinishShape removes the moving point.
                if (Points.Count > 3)
                {
                    if (e.Clicks > 1 || closeArea.Contains(mouseMovedPoint))
                    {
                        FinishShape();
                        return;
                    }
                }

                // The click position is already the last point from the preceding move, so
                // appending a copy fixes it and the copy becomes the new moving point.
                Points.Add(mouseMovedPoint);
                UpdatePath();
            }
            else
            {
                Overlay.Path = null;
                Overlay.Visible = true;
                Initialized = false;

                OnFinished();
                PressedButtons = e.Button;

                // Two copies of the start: index 0 stays fixed and the last one follows the mouse.
                Points = new List<PointF>();
                Points.Add(mouseMovedPoint);
                Points.Add(mouseMovedPoint);

                closeArea = new Rectangle(mouseMovedPoint, Size.Empty);
                closeArea.Inflate((Int32)(CloseDistance / Workspace.Document.Settings.Shape.Value), (Int32)(CloseDistance / Workspace.Document.Settings.Shape.Value));

                isDrawing = true;
                // Draws the first path immediately instead of waiting for the next move.
                OnMouseMove(e);
            }
        }

        ///<inheritdoc/>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (isDrawing)
            {
                Point mouseMovedPoint = new Point(e.X, e.Y);
                if (Points.Count == 0)
                    Points.Add(mouseMovedPoint);
                else
                    Points[Points.Count - 1] = mouseMovedPoint;

                UpdatePath();
            }
        }

        ///<inheritdoc/>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!e.Handled && isDrawing)
            {
                // Escape and Return both finish the shape with the points gathered so far; marking
                // the event handled happens before the base handler sees it.
                if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    FinishShape();
                }
            }

            base.OnKeyDown(e);
        }

        private void FinishShape()
        {
            // Removes the moving point first so it is not part of the placed shape; isDrawing is
            // cleared only after PlaceElement returns.
            Points.RemoveAt(Points.Count - 1);
            PlaceElement();
            isDrawing = false;
        }

        /// <summary>
        /// Modify any individual point collected by the tool.
        /// </summary>
        /// <param name="points">The points used to create the free-form shape.</param>
        /// <returns>The list of modified points.</returns>
        protected override List<PointF> FilterPoints(List<PointF> points)
        {
            if (points.Count < 2)
                return base.FilterPoints(points);

            // With Shift, the last segment snaps to horizontal, vertical or 45 degrees from the
            // previous point, whichever candidate lies closest to the mouse. For example, previous
            // (0,0) and last (10,3) give candidates (10,0), (0,3) and (3,3) at distances 3, 10 and
            // 7, so (10,0) wins. The list is changed in place.
            if ((ModifierKeys & Keys.Shift) != 0)
            {
                PointF preferredAngle = GeometryHelper.Subtract(points[points.Count - 1], points[points.Count - 2]);
                if (GeometryHelper.Distance(points[0], points[points.Count - 1]) != 0)
                {
                    PointF[] possiblePoints = new PointF[] { points[points.Count - 2], points[points.Count - 2], points[points.Count - 2] };
                    float limit = Math.Min(Math.Abs(preferredAngle.X), Math.Abs(preferredAngle.Y));

                    possiblePoints[0].X += preferredAngle.X;
                    possiblePoints[1].Y += preferredAngle.Y;
                    possiblePoints[2].X += (preferredAngle.X < 0 ? -1 : 1) * limit;
                    possiblePoints[2].Y += (preferredAngle.Y < 0 ? -1 : 1) * limit;

                    PointF bestPoint = possiblePoints[0];
                    foreach (PointF possiblePoint in possiblePoints)
                    {
                        if (GeometryHelper.Distance(possiblePoint, points[points.Count - 1]) < GeometryHelper.Distance(bestPoint, points[points.Count - 1]))
                            bestPoint = possiblePoint;
                    }

                    points[points.Count - 1] = bestPoint;
                }
            }

            return points;
        }

        ///<inheritdoc/>
        protected override PdnGraphicsPath CreatePath(PointF[] points)
        {
            if (points.Length < 2)
                return null;

            PdnGraphicsPath fillPath = new PdnGraphicsPath();

            fillPath.AddLines(points);
            fillPath.AddLine(points[points.Length - 1], points[0]);
            fillPath.CloseFigure();

            // Two distinct points enclose no area, so the path is widened with a 5-unit pen to
            // keep the segment visible.
            if (points.Length == 2 && points[0] != points[1])
            {
                using (Pen linePen = new Pen(Color.Black, 5))
                    fillPath.Widen(linePen);
            }

            return fillPath;
        }

        ///<inheritdoc/>
        protected override ShapeElement CreateShapeElement(PointF[] points)
        {
            // A polygon needs at least three points; fewer returns null.
            if (points == null || points.Length < 3)
                return null;

            return new FreeFormShapeElement
            {
                Opacity = 128,
                Points = new List<PointF>(points)
            };
        }
    }
}
