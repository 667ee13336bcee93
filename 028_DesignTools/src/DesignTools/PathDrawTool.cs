/*
 * Turns a left-button drag into a freehand path. Pressing starts a new point list, and each mouse
 * move appends a position, snapped to the document's block grid when snapping is on, then redraws
 * the path. Releasing places the element if CanComplete allowed it. The _dragging flag gates move
 * and release handling, so only one drag runs at a time.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DesignTools
{
    public abstract class PathDrawTool : PointCollectorTool
    {
        /// <summary>
        /// True only between a left press and its matching left release; it is also reset when
        /// placement begins.
        /// </summary>
        private bool _dragging = false;

        public PathDrawTool(DesignCanvas document, string name, string desc, Image icon16, Image icon32) : base(document, name, desc, icon16, icon32)
        {
            
        }

        protected override void OnBeginPlacement()
        {
            base.OnBeginPlacement();

            _dragging = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            
            if (_dragging || e.Button != MouseButtons.Left)
                return;

            isMouseDown = true;
            Overlay.HoveredControl = null;
            Overlay.AllowPreview = true;
            Initialized = false;

            // Called before _dragging is set and Points is replaced, so it still sees the state
            // left by the previous stroke.
            OnFinished();

            //Setup the starting conditions
            _dragging = true; 
            PressedButtons = e.Button;
            Points = new List<PointF>();

            // Records the press position as the first point, since the move handler now sees
            // _dragging set.
            OnMouseMove(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!_dragging)
                return;

            Point xy = new Point(e.X, e.Y);

            if (IsSnapEnabled)
                xy = GeometryHelper.SnapToGrid(xy, Workspace.Document.BlockWidth, Workspace.Document.BlockHeight);


            Points.Add(xy);
            UpdatePath();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            
            if (!_dragging || e.Button != MouseButtons.Left)
                return;

            // Evaluated before the flags are reset, so CanComplete sees the finished stroke while
            // the drag state is still in place.
            bool isVisualized = CanComplete();
            _dragging = false;
            Overlay.AllowPreview = false;
            isMouseDown = false;

            if (isVisualized)
                PlaceElement();
        }
    }
}
