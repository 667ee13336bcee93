/*
 * Deletes the current selection through the canvas history so the deletion can be reversed. An
 * empty selection does nothing and records no history entry.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using static IXLAVO.Util.Extensions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Integriti.Design;
using IXLAVO.Integriti.Design.Elements;
using DevExpress.XtraTreeList.Nodes;

namespace DesignTools
{
    public class DeleteSelectionAction : IUndoableAction
    {
        public DeleteSelectionAction()
        {

        }

        public void Execute(DesignCanvas canvas)
        {
            if (canvas.Selection.HasElements == false)
                return;

            // The command captures element indexes here, before anything is removed.
            canvas.History.Do(new DeleteElementsCommand(canvas));
        }
    }
}
