/*
 * Builds a GroupZOrderCommand for the current document and passes it to the view's history.
 * Nothing happens when no document is open.
 */
namespace DesignTools
{
    using IXLAVO.Integriti.Design.Elements;

    public class GroupZOrderAction : IEditCommand
    {
        public GroupZOrderAction()
        {
        }

        public void Execute(VectorDocumentViewBase view)
        {
            var document = view.CurrentDocument;
            if (document == null)
            {
                return;
            }

            view.History.Do(new GroupZOrderCommand(document, view));
        }
    }
}
