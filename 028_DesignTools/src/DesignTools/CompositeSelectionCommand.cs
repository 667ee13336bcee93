/*
 * Copies the selected elements and then deletes them, doing nothing when the selection is empty.
 */
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class CompositeSelectionCommand : IUndoableAction
    {

        public CompositeSelectionCommand()
        { }

        public void Execute(DesignCanvas canvas)
        {
            if (!canvas.Selection.HasElements)
            {
                return;
            }

            // The copy runs first because it reads the selection that the delete then removes.
            SelectionOperationCommand copyCommand = new SelectionOperationCommand();
            copyCommand.Execute(canvas);
            DeleteSelectionAction deleteAction = new DeleteSelectionAction();
            deleteAction.Execute(canvas);
        }
    }
}
