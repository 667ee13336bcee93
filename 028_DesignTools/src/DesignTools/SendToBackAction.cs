/*
 * Records the z-index of every selected element, and then moves those elements between their
 * recorded indices and the bottom of the drawing order. Ungroup sets each element's index to 0,
 * and Restore writes the recorded indices back. Both methods process elements from the highest
 * recorded index down, update the format index along with the z-index, raise Changed once in a
 * finally block, and reselect the elements. The constructor that takes only a dictionary leaves
 * the document unset.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;

namespace DesignTools
{
    public partial class SendToBackAction : IGroupingCommand
    {
        private SchematicDocument m_Document;
        private Dictionary<Element, int> m_ZIndices;

        public SendToBackAction(SchematicDocument document, VectorDocumentViewBase view)
        {
            m_Document = document;
            m_ZIndices = new Dictionary<Element, int>();

            foreach (var element in m_Document.Selection.Elements)
                m_ZIndices.Add(element, element.ZIndex);
        }

        public SendToBackAction(Dictionary<Element, int> zIndices)
        {
            // No document is stored here, so on an instance built this way both Restore and
            // Ungroup return at their null check.
            m_ZIndices = zIndices;
        }

        public void Restore(VectorDocumentViewBase view)
        {
            if (m_Document == null)
                return;

            try
            {
                // Highest recorded index is written first.
                foreach (var pair in m_ZIndices.OrderByDescending(x => x.Value))
                {
                    m_Document.SetElementZIndex(pair.Key, pair.Value);
                    var format = new ElementFormat { Index = pair.Value };
                    m_Document.UpdateElementProperties(pair.Key, format);
                }
            }
            finally
            {
                m_Document.RaiseChanged();
            }

            m_Document.SelectElements(m_ZIndices.Keys.ToList());
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            if (m_Document == null)
                return;

            try
            {
                // Highest original index goes to 0 first, so each lower one then takes slot 0
                // after it. With indices 4 and 8, the element from 8 is set first and the element
                // from 4 is set last.
                foreach (var pair in m_ZIndices.OrderByDescending(x => x.Value))
                {
                    m_Document.SetElementZIndex(pair.Key, 0);
                    var format = new ElementFormat { Index = 0 };
                    m_Document.UpdateElementProperties(pair.Key, format);
                }
            }
            finally
            {
                // Inside finally, so Changed is raised even when an update throws.
                m_Document.RaiseChanged();
            }

            m_Document.SelectElements(m_ZIndices.Keys.ToList());
        }
    }
}
