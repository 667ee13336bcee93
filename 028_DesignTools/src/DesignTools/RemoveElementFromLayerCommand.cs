/*
 * History command mirroring AddElementToLayerCommand: Restore removes its layer from the view's
 * current document and Ungroup adds it back, each returning early when no document is open.
 */
using IXLAVO.Integriti.Design.Utilities;

namespace DesignTools
{
    public partial class RemoveElementFromLayerCommand : IGroupingCommand
    {
        private LayerInfo Layer;

        public RemoveElementFromLayerCommand(LayerInfo layer)
        {
            Layer = layer;
        }

        public void Restore(VectorDocumentViewBase schemeControl)
        {
            SchematicDocument doc = schemeControl.CurrentDocument;
            if (doc == null) return;
            doc.RemoveLayer(Layer);
        }

        public void Ungroup(VectorDocumentViewBase schemeControl)
        {
            SchematicDocument doc = schemeControl.CurrentDocument;
            if (doc == null) return;
            doc.AddLayer(Layer);
        }
    }
}
