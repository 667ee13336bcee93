/*
 * Reversible step that takes a fixed list of elements out of, or puts them back into, the canvas
 * document, and restores the matching selection. The selection seen at construction is saved so
 * Restore can return to it, while Ungroup leaves the added elements selected.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class ElementInclusionAction : IElementOrder
    {
        private List<Element> _elements;
        private List<Element> _previousSelection;

        public ElementInclusionAction(DesignCanvas canvas, System.Collections.Generic.List<IXLAVO.Integriti.Design.Elements.Element> elements)
        {
            // ToList takes a copy now, so later selection changes don't alter what Restore
            // reselects.
            _previousSelection = canvas.Selection.Elements.ToList();
            _elements = elements;
        }

        public void Restore(DesignCanvas canvas)
        {
            canvas.Selection.Clear();

            // Removals are batched between BeginUpdate and EndUpdate, and the finally makes sure
            // EndUpdate runs even if a removal throws.
            canvas.Document.Elements.BeginUpdate();
            try
            {
                foreach (Element item in _elements)
                {
                    canvas.Document.RemoveElement(item);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }
            canvas.Selection.SelectElements(_previousSelection);
        }

        public void Ungroup(DesignCanvas canvas)
        {
            canvas.Selection.Clear();

            canvas.Document.Elements.BeginUpdate();
            try
            {
                foreach (Element item in _elements)
                {
                    canvas.Document.AddElement(item);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }
            canvas.Selection.SelectElements(_elements);
        }
    }
}
