/*
 * History command over a fixed list of elements that also keeps the document's selection as it was
 * when the command was built. Ungroup adds each element to the document, refreshes its details and
 * then selects the list. Restore removes each element by reference and again by ID, then reselects
 * the earlier selection. Both clear the view's selection first and call RaiseChanged in a finally
 * block, so listeners are notified even when a step throws.
 */
using IXLAVO.Integriti.Design.Elements;
using System.Collections.Generic;
using System.Linq;

namespace DesignTools
{
    public partial class ElementSelectionCommand : IGroupingCommand
    {
        private SchematicDocument _Doc;
        private List<Element> _Elements;
        private List<Element> _PreviousSelection;

        public ElementSelectionCommand(SchematicDocument doc, VectorDocumentViewBase scheme, List<Element> elements)
        {
            _Doc = doc;
            // ToList takes a copy, so later selection changes don't alter the remembered
            // selection.
            _PreviousSelection = doc.Selection.Elements.ToList();
            _Elements = elements;
        }

        public void Restore(VectorDocumentViewBase scheme)
        {
            if (_Doc == null) return;

            scheme.VectorGraphicsManager.ClearSelection();

            try
            {
                foreach (Element ele in _Elements)
                {
                    _Doc.RemoveElement(ele);
                    _Doc.RemoveElementById(ele.ID);
                }
            }
            finally
            {
                _Doc.RaiseChanged();
            }

            _Doc.SelectElements(_PreviousSelection);
        }

        public void Ungroup(VectorDocumentViewBase scheme)
        {
            if (_Doc == null) return;

            scheme.VectorGraphicsManager.ClearSelection();

            try
            {
                foreach (Element ele in _Elements)
                {
                    _Doc.AddElement(ele);
                    _Doc.RefreshElementDetails(ele, null);
                }
            }
            finally
            {
                _Doc.RaiseChanged();
            }

            _Doc.SelectElements(_Elements);
        }
    }
}
