/*
 * Edit action that steps forward in the view's history by calling Redo.
 */
namespace DesignTools
{
    public class HistoryCheckpointHandler : IEditCommand
    {
        public HistoryCheckpointHandler()
        {
        }

        public void Execute(VectorDocumentViewBase view)
        {
            view.History.Redo();
        }
    }
}
