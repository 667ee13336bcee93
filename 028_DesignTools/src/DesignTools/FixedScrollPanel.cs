/*
 * Panel that ignores the mouse wheel and keeps its current scroll position when a child control
 * gets focus.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DesignTools
{
    public class FixedScrollPanel : Panel
    {
        public FixedScrollPanel()
        {
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
        }

        protected override Point ScrollToControl(Control activeControl)
        {
            return this.DisplayRectangle.Location;
        }
    }
}
