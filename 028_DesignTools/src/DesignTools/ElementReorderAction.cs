/*
 * Reversible reordering of the selected elements in the document's element list. The constructor
 * records each selected element's current index. Restore pulls them all out and reinserts them at
 * those indices, while Ungroup pulls them out and re-adds them with AddElement. Both work in two
 * batched passes and end with the same elements selected.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class ElementReorderAction : IElementOrder
    {
        private Dictionary<Element, int> _originalIndices;

        public ElementReorderAction(DesignCanvas canvas)
        {
            _originalIndices = new System.Collections.Generic.Dictionary<IXLAVO.Integriti.Design.Elements.Element, int>();
            foreach (Element item in canvas.Selection.Elements)
            {
                // A selection holding the same element twice would make Dictionary.Add throw.
                _originalIndices.Add(item, canvas.Document.Elements.IndexOf(item));
            }
        }

        public void Restore(DesignCanvas canvas)
        {
            canvas.Document.Elements.BeginUpdate();
            try
            {
                foreach (var item in _originalIndices)
                {
                    canvas.Document.RemoveElement(item.Key);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }


            canvas.Document.Elements.BeginUpdate();

            try
            {
                // Reinserting in ascending index order keeps earlier targets valid. With saved
                // indices 2 and 5, inserting at 2 first and then at 5 puts both back where they
                // were, whereas inserting at 5 first would let the later insert at 2 shift that
                // element to 6.
                foreach (var item in _originalIndices.OrderBy(c => c.Value))
                {
                    canvas.Document.InsertElement(item.Key, item.Value);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }

            canvas.Selection.SelectElements(_originalIndices.Keys.ToList());
        }

        public void Ungroup(DesignCanvas canvas)
        {
            canvas.Document.Elements.BeginUpdate();
            try
            {
                foreach (var item in _originalIndices.Keys)
                {
                    canvas.Document.RemoveElement(item);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }
            canvas.Document.Elements.BeginUpdate();
            try
            {
                foreach (var item in _originalIndices.Keys)
                {
                    canvas.Document.AddElement(item);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }
            canvas.Selection.SelectElements(_originalIndices.Keys.ToList());
        }
    }
}
