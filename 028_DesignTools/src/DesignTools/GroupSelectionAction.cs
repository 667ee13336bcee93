/*
 * Groups the selected elements through the canvas history so the grouping can be reversed.
 */
using System;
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
    public class GroupSelectionAction : IUndoableAction
    {
        public GroupSelectionAction()
        {

        }

        public void Execute(DesignCanvas canvas)
        {
            // Fewer than two selected elements leaves nothing to group, so no history entry is
            // made.
            if (canvas.Selection.Elements.Count < 2)
                return;

            canvas.History.Do(new GroupSelectionCommand(canvas));
        }
    }
}
