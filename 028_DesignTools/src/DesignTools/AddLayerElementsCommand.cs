/*
 * Adds the current selection to a stored layer through the canvas history, wrapping the step in a
 * LayerElementAction.
 */
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class AddLayerElementsCommand : IUndoableAction
    {
        private LayerInfo _layer;

        public AddLayerElementsCommand(IXLAVO.Integriti.Design.Utilities.LayerInfo layer)
        {
            _layer = layer;
        }

        public void Execute(DesignCanvas canvas)
        {
            // With nothing selected no action is recorded, so the history gets no empty step.
            if (!canvas.Selection.HasElements)
            {
                return;
            }
            canvas.History.Do(new LayerElementAction(canvas, _layer));
        }

    }
}
