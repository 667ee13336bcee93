/*
 * Reversible step that removes its stored layer from the canvas document in Restore and adds it
 * back in Ungroup, leaving elements and selection alone.
 */
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class LayerMembershipAction : IElementOrder
    {
        private LayerInfo _layer;

        public LayerMembershipAction(IXLAVO.Integriti.Design.Utilities.LayerInfo layer)
        {
            _layer = layer;
        }

        public void Restore(DesignCanvas canvas)
        {
            canvas.Document.RemoveLayer(_layer);
        }

        public void Ungroup(DesignCanvas canvas)
        {
            canvas.Document.AddLayer(_layer);
        }
    }
}
