/*
 * Records adding a layer to the canvas document as an undoable step, by handing a
 * LayerMembershipAction for the stored layer to the canvas history.
 */
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class AddLayerCommand : IUndoableAction
    {
        private LayerInfo _layer;

        public AddLayerCommand(IXLAVO.Integriti.Design.Utilities.LayerInfo layer)
        {
            _layer = layer;
        }

        public void Execute(DesignCanvas canvas)
        {
            canvas.History.Do(new LayerMembershipAction(_layer));
        }

    }
}
