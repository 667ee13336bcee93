/*
 * Edit action that empties the view's history by calling Clear.
 */
namespace DesignTools
{
    public class HistoryResetHandler : IEditCommand
    {
        public HistoryResetHandler()
        {
        }

        public void Execute(VectorDocumentViewBase view)
        {
            view.History.Clear();
        }
    }
}
