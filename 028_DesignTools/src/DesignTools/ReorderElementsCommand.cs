/*
 * Records a reorder of the selected elements in the canvas history, capturing their current
 * indices, and records nothing for an empty selection.
 */
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class ReorderElementsCommand : IUndoableAction
    {

        public ReorderElementsCommand()
        { }

        public void Execute(DesignCanvas canvas)
        {
            if (!canvas.Selection.HasElements)
            {
                return;
            }
            canvas.History.Do(new ElementReorderAction(canvas));
        }
    }
}
