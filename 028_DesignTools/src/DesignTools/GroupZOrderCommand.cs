/*
 * Takes a snapshot of the selected groups and their Z indexes when the command is built, then
 * switches the document between grouped and ungrouped states. Ungroup removes each group and adds
 * its children in its place. Restore removes the children and puts each group back at its recorded
 * index. Both wrap the edits in try/finally, so RaiseChanged still fires if a step throws, and
 * then select the result.
 */
namespace DesignTools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IXLAVO.Integriti.Design.Elements;
    using IXLAVO.Integriti.VectorGraphics;

    public class GroupZOrderCommand : IGroupingCommand
    {
        private SchematicDocument document;

        /// <summary>
        /// Maps each selected group to the Z index it had at construction. Only GroupElement
        /// entries of the selection are captured, so a selection without groups leaves the map
        /// empty.
        /// </summary>
        private Dictionary<GroupElement, int> groupIndexes;

        public GroupZOrderCommand(SchematicDocument document, VectorDocumentViewBase view)
        {
            this.document = document;

            this.groupIndexes = new Dictionary<GroupElement, int>();

            foreach (var group in document.Selection.Elements.OfType<GroupElement>())
            {
                this.groupIndexes.Add(group, group.ZIndex);
            }
        }

        public void Restore(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            try
            {
                // Groups are reinserted in ascending order of recorded index. For example, a group
                // recorded at 2 goes back before one recorded at 5, so each later insertion is
                // made with the lower ones already in place.
                foreach (var kvp in this.groupIndexes.OrderBy(pair => pair.Value))
                {
                    foreach (var child in kvp.Key.Elements)
                    {
                        this.document.RemoveElement(child);
                        view.VectorGraphicsManager.RemoveElement(((IXLAVO.Integriti.DbObjects.Schematics.Schematic)this.document.Schematic).ID, child.ID);
                    }

                    this.document.AddElementAt(kvp.Key, kvp.Value);
                    this.document.RefreshElementDetails(kvp.Key, null);
                    // The recorded index is also written into the group's Index property once its
                    // details are refreshed.
                    this.document.UpdateElementProperties(kvp.Key, new ElementFormat()
                    {
                        Index = kvp.Value,
                    });
                }
            }
            finally
            {
                this.document.RaiseChanged();
            }

            this.document.SelectElements(this.groupIndexes.Keys.OfType<Element>().ToList());
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            var elements = new List<Element>();

            try
            {
                // Groups are taken apart from the highest index down, the reverse of Restore's
                // order.
                foreach (var kvp in this.groupIndexes.OrderByDescending(pair => pair.Value))
                {
                    this.document.RemoveElement(kvp.Key);
                    this.document.GraphicsManager.RemoveElement(((IXLAVO.Integriti.DbObjects.Schematics.Schematic)this.document.Schematic).ID, kvp.Key.ID);

                    foreach (var child in kvp.Key.Elements)
                    {
                        this.document.AddElement(child);
                        this.document.RefreshElementDetails(child, null);
                        // Children are collected so the whole freed set is selected after the
                        // change is raised.
                        elements.Add(child);
                    }
                }
            }
            finally
            {
                this.document.RaiseChanged();
            }

            this.document.SelectElements(elements);
        }

        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }
}
