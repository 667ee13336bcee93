/*
 * Hands a BringToFrontAction to the view's history when a document is open and has a selection,
 * and otherwise does nothing.
 */
namespace DesignTools
{
    public class BringToFrontCommandHandler : IEditCommand
    {
        public void Execute(VectorDocumentViewBase view)
        {
            var schema = view.CurrentDocument;
            if (schema == null)
                return;
            
            //We don't have a selection
            if (!schema.Selection.HasElements)
                return;

            //Order to front
            view.History.Do(new BringToFrontAction(schema, view));
        }
    }
}
