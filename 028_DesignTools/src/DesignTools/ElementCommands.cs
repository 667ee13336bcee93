/*
 * Turns editing commands into history entries. Each Execute checks that a document is open and
 * that the selection meets the command's minimum. It then builds the matching action and passes it
 * to context.History.Do. Each action captures the selection when it is constructed.
 */
using IXLAVO.Integriti.Design.Utilities;
using System;
using System.Linq;

namespace DesignTools
{
    public class ZOrderCommand : IEditCommand
    {
        public void Execute(VectorDocumentViewBase context)
        {
            SchematicDocument schematic = context.CurrentDocument;
            if (schematic == null) { return; }

            // Grouping needs at least two elements, so a selection of zero or one records nothing.
            if (schematic.Selection.Elements.Count < 2) { return; }

            context.History.Do(new ZOrderAction2(schematic, context));
        }
    }

    public class MoveElementsCommand : IEditCommand
    {
        /// <summary>
        /// This edge is passed to each MoveElementsAction this command creates.
        /// </summary>
        private ElementLayout.AlignmentEdge mEdge;

        public MoveElementsCommand(ElementLayout.AlignmentEdge edge)
        {
            mEdge = edge;
        }

        public void Execute(VectorDocumentViewBase context)
        {
            SchematicDocument schematic = context.CurrentDocument;
            if (schematic == null) { return; }

            // An empty selection leaves the history untouched.
            if (!schematic.Selection.HasElements) { return; }

            context.History.Do(new MoveElementsAction(schematic, context, mEdge));
        }
    }

    public class AddToLayerCommand : IEditCommand
    {
        private LayerInfo mLayerInfo;

        public AddToLayerCommand(LayerInfo layerInfo)
        {
            mLayerInfo = layerInfo;
        }

        public void Execute(VectorDocumentViewBase context)
        {
            SchematicDocument schematic = context.CurrentDocument;
            if (schematic == null) { return; }

            if (!schematic.Selection.HasElements) { return; }

            // AddToLayerAction reads the current document and selection again in its own
            // constructor.
            context.History.Do(new AddToLayerAction(context, mLayerInfo));
        }
    }
}
