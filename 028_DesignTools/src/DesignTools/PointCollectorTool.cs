/*
 * Abstract base for tools that gather points and preview them as a temporary overlay shape before
 * placing an element. Activation creates the overlay and adds it to the workspace's preview
 * document. UpdatePath passes the points through FilterPoints and CreatePath to redraw the
 * overlay, and CreateElement passes them to the subclass's CreateShapeElement. Initialized starts
 * true and is set back to true after each placement; while it is false, deactivation places the
 * pending element before dropping the points and removing and disposing the overlay.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Logging;

namespace DesignTools
{
    public abstract class PointCollectorTool : ElementPlacementTool
    {
        /// <summary>
        /// Holds the collected points in order. It is null until collection starts, and again after
        /// placement or deactivation.
        /// </summary>
        protected List<PointF> Points;
        protected MouseButtons PressedButtons;
        protected OverlayShape Overlay;

        protected abstract PdnGraphicsPath CreatePath(PointF[] pos);

        protected abstract ShapeElement CreateShapeElement(PointF[] pos);

        protected bool Initialized = true;

        public PointCollectorTool(DesignCanvas canvas, string name, string description, Image smallImage, Image largeImage) : base(canvas, name, description, smallImage, largeImage)
        {

        }

        protected override void OnActivate()
        {
            base.OnActivate();
            Overlay = new OverlayShape(Workspace.PreviewDocument);
            // The overlay starts with no path, so nothing shows in the preview until UpdatePath
            // produces one.
            Overlay.Path = null;
            Workspace.PreviewDocument.AddForPreview(Overlay, true);
        }


        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            // Placement must happen before Points is cleared below, because CreateElement reads
            // Points.
            if (!Initialized)
            {
                PlaceElement();
            }

            Points = null;

            if (Overlay != null)
            {
                Workspace.PreviewDocument.RemoveFromPreview(Overlay);
                Overlay.Dispose();
                Overlay = null;
            }
        }

        protected virtual List<PointF> FilterPoints(List<PointF> points)
        {
            return points;
        }

        //Updates the temporary shape from the collected points
        protected void UpdatePath()
        {
            // The filtered list replaces Points, so whatever FilterPoints removes or changes is
            // kept for later updates and for CreateElement. The default implementation returns the
            // list unchanged.
            Points = FilterPoints(Points);
            PointF[] pos = Points.ToArray();

            PdnGraphicsPath path = CreatePath(pos);

            // If CreatePath returns null, the previous overlay path stays in place rather than
            // being cleared.
            if (path != null)
            {
                Overlay.Path = path;
            }
        }

        protected virtual void OnFinished()
        {
        }

        protected virtual bool CanComplete()
        {
            return true;
        }

        protected override Element CreateElement()
        {
            // Points must be set here; subclasses decide in CreateShapeElement what shape the
            // array becomes.
            return CreateShapeElement(Points.ToArray());
        }

        protected override void OnEndPlacement()
        {
            base.OnEndPlacement();

            // Clearing Points and setting Initialized back to true readies the tool for the next
            // shape. The overlay is only hidden here; it is removed and disposed on deactivation.
            Points = null;
            Initialized = true;
            Overlay.Visible = false;

            UpdateWorkspace();
        }
    }
}
