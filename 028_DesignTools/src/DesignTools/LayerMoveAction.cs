/*
 * When a document is open and has a selection, records a RemoveFromLayerAction2 built from the
 * view and its layer in the view's history; otherwise does nothing.
 */
using IXLAVO.Integriti.Design.Utilities;

namespace DesignTools
{
    public class LayerMoveAction : IEditCommand
    {
        private LayerInfo Layer;

        public LayerMoveAction(LayerInfo layer) {
            Layer = layer;
        }

        public void Execute(VectorDocumentViewBase schemeControl)
        {
            SchematicDocument doc = schemeControl.CurrentDocument;
            if (doc == null) return;
            if (!doc.Selection.HasElements) return;

            schemeControl.History.Do(new RemoveFromLayerAction2(schemeControl, Layer));
        }
    }
}
