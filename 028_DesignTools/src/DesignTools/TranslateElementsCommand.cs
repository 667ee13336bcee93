/*
 * Records aligning the selected elements to the stored edge as a history step, and the action
 * captures their positions when it is built, before the move.
 */
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class TranslateElementsCommand : IUndoableAction
    {
        private ElementLayout.AlignmentEdge _edge;

        public TranslateElementsCommand(ElementLayout.AlignmentEdge edge)
        {
            _edge = edge;
        }

        public void Execute(DesignCanvas canvas)
        {
            canvas.History.Do(new ElementTranslateAction(canvas, _edge));
        }
    }
}
