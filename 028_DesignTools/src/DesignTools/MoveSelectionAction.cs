/*
 * Shifts the selected elements forward or backward in the document's element order through the
 * canvas history. The whole move is refused when any selected element already sits at the end it
 * would move past.
 */
using System.Linq;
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
    public class MoveSelectionAction : IUndoableAction
    {
        /// <summary>
        /// The guards below tie true to the last position and false to the first.
        /// </summary>
        bool forward;
        public MoveSelectionAction(bool forward)
        {
            this.forward = forward;
        }

        public void Execute(DesignCanvas canvas)
        {
            if (canvas.Selection.HasElements == false)
                return;

            if (forward == false && canvas.Selection.Elements.Contains(canvas.Document.Elements.First()))
                return;

            if (forward && canvas.Selection.Elements.Contains(canvas.Document.Elements.Last()))
                return;

            canvas.History.Do(new MoveSelectionCommand(canvas, forward));
        }
    }
}
