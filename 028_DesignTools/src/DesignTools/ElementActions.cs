/*
 * Provides reversible edit actions over a schematic's current selection: grouping elements with
 * their z-order, aligning element positions to an edge, and adding elements to or removing them
 * from a layer. Each action takes a snapshot of the selection when it is constructed. Restore and
 * Ungroup then apply opposite changes from that snapshot, so they can be called alternately. Both
 * methods push each change to the schematic model and then to its view side through
 * graphics-manager calls, property updates, change events, or layer messages.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.VectorGraphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Element = IXLAVO.Integriti.Design.Elements.Element;

namespace DesignTools
{
    public partial class ZOrderAction2 : IGroupingCommand
    {
        private SchematicDocument mSchematic;
        /// <summary>
        /// Maps each selected element to the ZIndex it had at construction, so Restore can put it
        /// back at that position.
        /// </summary>
        private Dictionary<Element, int> mChildElements;
        private GroupElement mGroup;

        public ZOrderAction2(SchematicDocument schematic, VectorDocumentViewBase context)
        {
            mSchematic = schematic;

            mChildElements = new Dictionary<Element, int>();
            mGroup = new GroupElement();
            // Children are added to the group lowest ZIndex first, which keeps their relative
            // stacking inside the group. A selection with the same element twice would make
            // Dictionary.Add throw.
            foreach (Element child in schematic.Selection.Elements.OrderBy(e => e.ZIndex))
            {
                mChildElements.Add(child, child.ZIndex);
                mGroup.AddElement(child);
            }
        }

        public void Restore(VectorDocumentViewBase context)
        {
            // This returns early only when the constructor got a null schematic.
            if (mSchematic == null) { return; }

            context.VectorGraphicsManager.ClearSelection();

            // The group is removed from both the model and the graphics manager before its
            // children are reinserted, so the children never appear alongside the group.
            mSchematic.RemoveElement(mGroup);
            context.VectorGraphicsManager.RemoveElement(mSchematic.Schematic.ID, mGroup.ID);
            try
            {
                // Inserting in ascending saved order fills the lower slots before the higher ones.
                // For example, with saved indexes 2, 5 and 7, the element at 2 is in place before
                // 5 is used.
                foreach (var pair in mChildElements.OrderBy(p => p.Value))
                {
                    mSchematic.AddElementAt(pair.Key, pair.Value);
                    mSchematic.RefreshElementDetails(pair.Key, null);
                    mSchematic.UpdateElementProperties(pair.Key, new ElementFormat() { Index = pair.Value });
                }
            }
            finally
            {
                // This runs in finally, so listeners are notified even when an insertion throws
                // partway through.
                mSchematic.RaiseChanged();
            }

            mSchematic.SelectElements(mChildElements.Keys.ToList());
        }

        public void Ungroup(VectorDocumentViewBase context)
        {
            if (mSchematic == null) { return; }

            context.VectorGraphicsManager.ClearSelection();

            try
            {
                // Each child is removed from the model and from the graphics manager, so only the
                // group remains.
                foreach (var pair in mChildElements)
                {
                    mSchematic.RemoveElement(pair.Key);
                    mSchematic.GraphicsManager.RemoveElement(mSchematic.Schematic.ID, pair.Key.ID);
                }
            }
            finally
            {
                // This is in finally, so the group is added back and selected even if removing a
                // child fails.
                mSchematic.AddElement(mGroup);
                mSchematic.RefreshElementDetails(mGroup, null);
                mSchematic.RaiseChanged();
                mSchematic.SelectElement(mGroup);
            }
        }
    }

    public partial class MoveElementsAction : IGroupingCommand
    {
        private SchematicDocument mSchematic;
        private ElementLayout.AlignmentEdge mEdge;
        /// <summary>
        /// Holds the value Vec2DHelpers.Clone returned for each element's position at construction;
        /// Restore writes these values back.
        /// </summary>
        private Dictionary<Element, Vec2D> mChildElements;

        public MoveElementsAction(SchematicDocument schematic, VectorDocumentViewBase context, ElementLayout.AlignmentEdge edge)
        {
            mSchematic = schematic;

            mChildElements = new Dictionary<Element, Vec2D>();
            foreach (Element child in mSchematic.Selection.Elements)
            {
                mChildElements.Add(child, Vec2DHelpers.Clone(child.VecPosition));
            }
            mEdge = edge;
        }

        public void Restore(VectorDocumentViewBase context)
        {
            if (mSchematic == null) { return; }

            foreach (var pair in mChildElements)
            {
                Element element = pair.Key;
                Vec2D position = pair.Value;
                // The stored position is written into the element's existing VecPosition, then
                // sent as a format update and a location refresh.
                Vec2DHelpers.Set(element.VecPosition, position);
                mSchematic.UpdateElementProperties(element, new ElementFormat() { Position = new VGVec2D(element.VecPosition) });
                mSchematic.RequestUpdatedLocation(element);
            }

            mSchematic.SelectElements(mChildElements.Keys.ToList());
        }

        public void Ungroup(VectorDocumentViewBase context)
        {
            if (mSchematic == null) { return; }

            // The alignment bounds cover the whole schematic. A 800×600 schematic gives
            // Rectangle(0, 0, 800, 600).
            ElementLayout.AlignVgElements(
                mChildElements.Keys.ToList(),
                mEdge,
                new Rectangle(0, 0, mSchematic.Schematic.Width, mSchematic.Schematic.Height)
            );

            // AlignVgElements changes the element positions. This loop pushes each new position to
            // the schematic and requests its updated location.
            foreach (var pair in mChildElements)
            {
                Element element = pair.Key;
                mSchematic.UpdateElementProperties(element, new ElementFormat() { Position = new VGVec2D(element.VecPosition) });
                mSchematic.RequestUpdatedLocation(element);
            }

            mSchematic.SelectElements(mChildElements.Keys.ToList());
        }
    }

    public partial class AddToLayerAction : IGroupingCommand
    {
        private List<Element> mChildElements;
        private LayerInfo mLayerInfo;

        public AddToLayerAction(VectorDocumentViewBase context, LayerInfo layerInfo)
        {
            SchematicDocument schematic = context.CurrentDocument;
            // If there is no current document, both fields stay null.
            if (schematic == null) { return; }

            // The selection is flattened, so the list holds the elements FlattenElements returns
            // rather than the raw selection.
            mChildElements = schematic.FlattenElements(schematic.Selection.Elements, false);
            mLayerInfo = layerInfo;
        }

        public void Restore(VectorDocumentViewBase context)
        {
            SchematicDocument schematic = context.CurrentDocument;
            if (schematic == null) { return; }

            foreach (Element child in mChildElements)
            {
                mLayerInfo.AddElement(child);
            }
            ApplyLayerChanges(schematic);

            // The event carries only the IDs of the elements this action touched, not every ID in
            // the layer.
            schematic.RaiseLayerPropertiesChanged(
                new SchematicDocument.LayerPropertiesChangedEventArgs(mLayerInfo, new LayerFormat() { ElementIds = mChildElements.Select(e => e.ID).ToList() })
            );
        }

        public void Ungroup(VectorDocumentViewBase context)
        {
            SchematicDocument schematic = context.CurrentDocument;
            if (schematic == null) { return; }

            foreach (Element child in mChildElements)
            {
                mLayerInfo.RemoveElement(child);
            }
            ApplyLayerChanges(schematic);

            schematic.RaiseLayerPropertiesChanged(
                new SchematicDocument.LayerPropertiesChangedEventArgs(mLayerInfo, new LayerFormat() { ElementIds = mChildElements.Select(e => e.ID).ToList() })
            );
        }

        private void ApplyLayerChanges(SchematicDocument schematic)
        {
            // This sends the layer's complete stored ID list after the change, not just the
            // elements that were added or removed.
            schematic.SendLayerPropertiesToJs(mLayerInfo, new LayerFormat() { ElementIds = mLayerInfo.StoredElementGuids.ToList() });
        }
    }

    public partial class RemoveFromLayerAction2 : IGroupingCommand
    {
        /// <summary>
        /// This is the mirror of AddToLayerAction: Restore removes the snapshot from the layer and
        /// Ungroup adds it back.
        /// </summary>
        private List<Element> mChildElements;
        private LayerInfo mLayerInfo;

        public RemoveFromLayerAction2(VectorDocumentViewBase context, LayerInfo layerInfo)
        {
            SchematicDocument schematic = context.CurrentDocument;
            if (schematic == null) { return; }

            // The selection is flattened once here, so both directions work on the same element
            // list.
            mChildElements = schematic.FlattenElements(schematic.Selection.Elements, false);
            mLayerInfo = layerInfo;
        }

        public void Restore(VectorDocumentViewBase context)
        {
            SchematicDocument schematic = context.CurrentDocument;
            if (schematic == null) { return; }

            foreach (Element child in mChildElements)
            {
                mLayerInfo.RemoveElement(child);
            }
            ApplyLayerChanges(schematic);

            schematic.RaiseLayerPropertiesChanged(
                new SchematicDocument.LayerPropertiesChangedEventArgs(mLayerInfo, new LayerFormat() { ElementIds = mChildElements.Select(e => e.ID).ToList() })
            );
        }

        public void Ungroup(VectorDocumentViewBase context)
        {
            SchematicDocument schematic = context.CurrentDocument;
            if (schematic == null) { return; }

            foreach (Element child in mChildElements)
            {
                mLayerInfo.AddElement(child);
            }
            ApplyLayerChanges(schematic);

            schematic.RaiseLayerPropertiesChanged(
                new SchematicDocument.LayerPropertiesChangedEventArgs(mLayerInfo, new LayerFormat() { ElementIds = mChildElements.Select(e => e.ID).ToList() })
            );
        }

        private void ApplyLayerChanges(SchematicDocument schematic)
        {
            schematic.SendLayerPropertiesToJs(mLayerInfo, new LayerFormat() { ElementIds = mLayerInfo.StoredElementGuids.ToList() });
        }
    }
}
