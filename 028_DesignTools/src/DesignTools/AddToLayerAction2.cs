/*
 * Hands an AddElementToLayerCommand for its layer to the view's history, checking neither for an
 * open document nor for a selection.
 */
using IXLAVO.Integriti.Design.Utilities;

namespace DesignTools
{
    public class AddToLayerAction2 : IEditCommand
    {
        private LayerInfo Layer;

        public AddToLayerAction2(LayerInfo layer)
        {
            Layer = layer;
        }

        public void Execute(VectorDocumentViewBase schemeControl)
        {
            schemeControl.History.Do(new AddElementToLayerCommand(Layer));
        }
    }
}
