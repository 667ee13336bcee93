/*
 * History command holding one layer: Restore adds that layer to the view's current document and
 * Ungroup removes it again, each doing nothing when no document is open.
 */
using IXLAVO.Integriti.Design.Utilities;

namespace DesignTools
{
    public partial class AddElementToLayerCommand : IGroupingCommand
    {
        private LayerInfo Layer;

        public AddElementToLayerCommand(LayerInfo layer)
        {
            Layer = layer;
        }

        public void Restore(VectorDocumentViewBase schemeControl)
        {
            SchematicDocument doc = schemeControl.CurrentDocument;
            if (doc == null) return;
            doc.AddLayer(Layer);
        }

        public void Ungroup(VectorDocumentViewBase schemeControl)
        {
            SchematicDocument doc = schemeControl.CurrentDocument;
            if (doc == null) return;
            doc.RemoveLayer(Layer);
        }
    }
}
