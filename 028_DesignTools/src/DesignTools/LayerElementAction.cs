/*
 * Reversible step that removes the elements selected at construction from a layer, or adds them to
 * it, without touching the document's element list or the selection.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class LayerElementAction : IElementOrder
    {
        private List<Element> _elements;
        private LayerInfo _layer;

        public LayerElementAction(DesignCanvas canvas, IXLAVO.Integriti.Design.Utilities.LayerInfo layer)
        {
            // The selection is copied here, so later selection changes don't change which elements
            // the layer gains or loses.
            _elements = canvas.Selection.Elements.ToList();
            _layer = layer;
        }

        public void Restore(DesignCanvas canvas)
        {
            foreach (Element item in _elements)
            {
                _layer.RemoveElement(item);
            }
        }

        public void Ungroup(DesignCanvas canvas)
        {
            foreach (Element item in _elements)
            {
                _layer.AddElement(item);
            }
        }
    }
}
