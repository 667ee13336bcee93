/*
 * Copies the selected elements, along with the canvas element types, into the settings held by the
 * shared CacheHost instance. It records no history step and skips an empty selection.
 */
using System.Collections.ObjectModel;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class SelectionOperationCommand : IUndoableAction
    {

        public SelectionOperationCommand()
        { }

        public void Execute(DesignCanvas canvas)
        {
            if (!canvas.Selection.HasElements)
            {
                return;
            }

            ReadOnlyCollection<Element> selectedElements = canvas.Selection.Elements;
            CacheHost.Instance.Settings.CopyElements(selectedElements, canvas.ElementTypes);
        }
    }
}
