/*
 * Base for click-to-place tools. A left press arms the tool, and the matching left release records
 * its location and calls PlaceElement. CreateElement then passes that location to the subclass's
 * CreateElementAt.
 */
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.Elements;

namespace DesignTools
{
    /// <summary>
    /// Base for tools that place an element where the left mouse button is released
    /// </summary>
    public abstract class PointerDragTool : ElementPlacementTool
    {
        private Point _dropLocation;
        /// <summary>
        /// Set only by a left press, so a release without an earlier press on this tool places
        /// nothing.
        /// </summary>
        private bool _leftButtonDown;

        protected abstract Element CreateElementAt(Point location);

        #region constructor
        public PointerDragTool(DesignCanvas visualDesignInstance, string name, string description, Image icon16x16, Image icon32x32)
            : base(visualDesignInstance, name, description, icon16x16, icon32x32)
        {
        }
        #endregion
        #region methods
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button != MouseButtons.Left)
                return;

            _leftButtonDown = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button != MouseButtons.Left || !_leftButtonDown)
                return;

            _leftButtonDown = false;
            // isMouseDown is true only while PlaceElement runs.
            isMouseDown = true;
            _dropLocation = new Point(e.X, e.Y);
            PlaceElement();
            isMouseDown = false;
        }

        protected override Element CreateElement()
        {
            // Uses the location of the last left release, which is (0,0) before any release has
            // happened.
            return CreateElementAt(_dropLocation);
        }
        #endregion
    }
}
