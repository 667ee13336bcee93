/*
 * Moves the selected elements out of the document and back in, together with their layer
 * memberships. The constructor records each selected element's z-index. For every layer that
 * shares elements with the flattened selection, it also builds a LayerVisibilityCommand. Ungroup
 * removes the elements from the document and the graphics manager, runs each layer command's
 * Ungroup, and clears the selection. Restore inserts the elements again at their recorded indices,
 * and only then runs each layer command's Restore before reselecting them.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.VectorGraphics;

namespace DesignTools
{
    public partial class LayerTransferCommand : IGroupingCommand
    {
        private SchematicDocument m_Document;
        private Dictionary<Element, int> m_ZIndices;
        /// <summary>
        /// One entry per layer that holds at least one element of the flattened selection.
        /// </summary>
        private List<LayerVisibilityCommand> m_LayerCommands;

        public LayerTransferCommand(SchematicDocument document, VectorDocumentViewBase view)
        {
            m_Document = document;
            m_ZIndices = new Dictionary<Element, int>();

            foreach (var element in m_Document.Selection.Elements)
                m_ZIndices.Add(element, element.ZIndex);

            m_LayerCommands = new List<LayerVisibilityCommand>();
            var flattened = m_Document.FlattenElements(m_Document.Selection.Elements, false);

            foreach (LayerInfo layer in m_Document.Layers)
            {
                var common = layer.GetCommonElements(flattened);
                // Layers with no overlap get no sub-command, so this list can be empty.
                if (common.Count == 0)
                    continue;

                var addFormat = new LayerUpdateFormat
                {
                    ToAddElementIds = common.Select(x => x.ID).ToList(),
                    ToAddElements = common
                };
                var removeFormat = new LayerUpdateFormat
                {
                    ToRemoveElementIds = common.Select(x => x.ID).ToList(),
                    ToRemoveElements = common
                };
                // Both formats carry the same elements and IDs, one as additions and one as
                // removals. LayerVisibilityCommand decides which one each of its methods applies.
                m_LayerCommands.Add(new LayerVisibilityCommand(document, layer, addFormat, removeFormat));
            }
        }

        public void Restore(VectorDocumentViewBase view)
        {
            if (m_Document == null)
                return;

            try
            {
                // Ascending order matters for insertion. With indices 3 and 7, inserting at 3
                // first means the later insert at 7 counts the earlier element, so both return to
                // their old slots.
                foreach (var pair in m_ZIndices.OrderBy(x => x.Value))
                {
                    m_Document.AddElementAt(pair.Key, pair.Value);
                    m_Document.RefreshElementDetails(pair.Key, null);
                    m_Document.UpdateElementProperties(pair.Key, new ElementFormat { Index = pair.Value });
                }
            }
            finally
            {
                m_Document.RaiseChanged();
            }

            foreach (var command in m_LayerCommands)
                command.Restore(view);

            m_Document.SelectElements(m_ZIndices.Keys.ToList());
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            if (m_Document == null)
                return;

            try
            {
                foreach (var element in m_ZIndices.Keys)
                {
                    m_Document.RemoveElement(element);
                    // Removal is done twice: from the document's element list, and from the
                    // graphics manager, keyed by schematic ID and element ID.
                    m_Document.GraphicsManager.RemoveElement(m_Document.Schematic.ID, element.ID);
                }
            }
            finally
            {
                m_Document.RaiseChanged();
            }

            foreach (var command in m_LayerCommands)
                command.Ungroup(view);

            m_Document.ClearSelection();
        }
    }
}
