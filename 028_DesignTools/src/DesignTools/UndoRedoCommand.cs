/*
 * Delegates to the graphics manager's own history: Restore calls HistoryUndo and Ungroup calls
 * HistoryRedo. Each is skipped when no document was given.
 */
namespace DesignTools
{
    public class UndoRedoCommand : IGroupingCommand
    {
        /// <summary>
        /// Only the document is kept; this command stores no state of its own to revert.
        /// </summary>
        private SchematicDocument document;

        public UndoRedoCommand(SchematicDocument document)
        {
            this.document = document;
        }

        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Restore(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            this.document.GraphicsManager.HistoryUndo();
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            this.document.GraphicsManager.HistoryRedo();
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }
}
