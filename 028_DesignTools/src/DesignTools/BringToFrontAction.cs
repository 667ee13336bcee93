/*
 * Records the z-index of every selected element at construction, and then moves those elements
 * between their recorded indices and the top of the drawing order. Ungroup sets each element's
 * index to the last slot (element count minus one), and Restore writes the recorded indices back.
 * Both methods update the element's format index along with its z-index, raise Changed once in a
 * finally block, and then reselect the same elements.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;

namespace DesignTools
{
    public partial class BringToFrontAction : IGroupingCommand
    {
        private SchematicDocument m_Document;
        /// <summary>
        /// Snapshot of each selected element's z-index, taken once in the constructor and reused by
        /// both methods.
        /// </summary>
        private Dictionary<Element, int> m_ZIndices;

        public BringToFrontAction(SchematicDocument document, VectorDocumentViewBase view)
        {
            m_Document = document;
            m_ZIndices = new Dictionary<Element, int>();

            foreach (var element in m_Document.Selection.Elements)
                m_ZIndices.Add(element, element.ZIndex);
        }

        public void Restore(VectorDocumentViewBase view)
        {
            if (m_Document == null)
                return;

            try
            {
                // Lowest recorded index is written first.
                foreach (var pair in m_ZIndices.OrderBy(x => x.Value))
                {
                    m_Document.SetElementZIndex(pair.Key, pair.Value);
                    m_Document.UpdateElementProperties(pair.Key, new ElementFormat { Index = pair.Value });
                }
            }
            finally
            {
                // Inside finally, so listeners are notified even when an update throws partway
                // through.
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
                // Taken lowest original index first, so each later element lands on the top slot
                // after the earlier ones. For indices 2 and 5 in ten elements, both are set to 9,
                // and the element from 5 is set last.
                foreach (var pair in m_ZIndices.OrderBy(x => x.Value))
                {
                    m_Document.SetElementZIndex(pair.Key, m_Document.Elements.Count - 1);
                    var format = new ElementFormat { Index = m_Document.Elements.Count - 1 };
                    m_Document.UpdateElementProperties(pair.Key, format);
                }
            }
            finally
            {
                m_Document.RaiseChanged();
            }

            m_Document.SelectElements(m_ZIndices.Keys.ToList());
        }
    }
}
