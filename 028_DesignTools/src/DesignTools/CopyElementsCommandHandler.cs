/*
 * Copies the current selection to the clipboard held in the cache host settings, passing the
 * document's known types along with it. Nothing happens when there is no document or no selection.
 */
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Logging;

namespace DesignTools
{
    public class CopyElementsCommandHandler : IEditCommand
    {
        public void Execute(VectorDocumentViewBase view)
        {
            var schema = view.CurrentDocument;
            if (schema == null)
                return;

            //We don't have a selection to copy
            if (!schema.Selection.HasElements)
                return;

            var selectedElements = schema.Selection.Elements;

            // The known types go along with the elements so the stored data can be read back later
            // by PasteElements.
            CacheHost.Instance.Settings.CopyElements(selectedElements, schema.KnownTypes);
        }
    }
}
