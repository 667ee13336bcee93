/*
 * Records a SendToBackAction on the view's history for the current document, and returns without
 * recording anything when there is no document or nothing is selected.
 */
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class SelectionHistoryCommand : IEditCommand
    {

        public SelectionHistoryCommand()
        { }

        public void Execute(VectorDocumentViewBase view)
        {
            SchematicDocument document = view.CurrentDocument;
            if (document == null)
            {
                return;
            }
            if (!document.Selection.HasElements)
            {
                return;
            }
            view.History.Do(new SendToBackAction(document, view));
        }

    }
}
