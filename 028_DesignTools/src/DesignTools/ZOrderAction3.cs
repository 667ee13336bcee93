/*
 * Checks that a one-step z-order move is possible before recording an ElementZOrderCommand in the
 * view's history.
 */
using System.Linq;

namespace DesignTools
{
    /// <summary>
    /// Moves the selection one step up or down in the z-order.
    /// </summary>
    public class ZOrderAction3 : IEditCommand
    {
        private bool _Forward;

        public ZOrderAction3(bool forward) {
            _Forward = forward;
        }

        public void Execute(VectorDocumentViewBase schemeControl)
        {
            SchematicDocument doc = schemeControl.CurrentDocument;
            if (doc == null) return;
            if (!doc.Selection.HasElements) return;

            if (!_Forward) {
                // Sending backward stops if any selected element already has z-index 0.
                if (doc.Selection.Elements.FirstOrDefault(x => x.ZIndex == 0) != null) return;
            }

            // Bringing forward stops if any selected element already holds the top index, element
            // count minus one; e.g. with 5 elements, index 4.
            if (_Forward && doc.Selection.Elements.FirstOrDefault(x => x.ZIndex == doc.Elements.Count() - 1) != null) return;

            schemeControl.History.Do(new ElementZOrderCommand(doc, schemeControl, _Forward));
        }

    }
}
