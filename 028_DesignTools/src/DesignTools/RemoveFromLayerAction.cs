/*
 * Pushes a RemoveElementFromLayerCommand for its layer into the view's history, with no check for
 * an open document or selection.
 */
using IXLAVO.Integriti.Design.Utilities;

namespace DesignTools
{
    public class RemoveFromLayerAction : IEditCommand
    {
        private LayerInfo Layer;

        public RemoveFromLayerAction(LayerInfo layer)
        {
            Layer = layer;
        }

        public void Execute(VectorDocumentViewBase schemeControl)
        {
            schemeControl.History.Do(new RemoveElementFromLayerCommand(Layer));
        }
    }
}
