/*
 * When a document is open and something is selected, runs the copy-elements handler and then the
 * copy-to-layers handler on the same view, in that order; otherwise it does nothing.
 */
namespace DesignTools
{
    public class ArrangeSelectionAction : IEditCommand
    {        
        public ArrangeSelectionAction()
        {
        }

        public void Execute(VectorDocumentViewBase schemeControl)
        {
            SchematicDocument doc = schemeControl.CurrentDocument;
            if (doc == null) return;
            if (!doc.Selection.HasElements) return;

            CopyElementsCommandHandler copyElements = new CopyElementsCommandHandler();
            copyElements.Execute(schemeControl);
            CopyToLayersCommandHandler copyToLayers = new CopyToLayersCommandHandler();
            copyToLayers.Execute(schemeControl);
        }
    }
}
