/*
 * Adds a set of new elements to the document as one reversible step. It remembers the earlier
 * selection so that undoing the insert can restore it.
 */
using System.Linq;
using System.Collections.Generic;
using System.Data;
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
    public class InsertElementsCommand : IElementOrder
    {
        public List<Element> Elements;
        /// <summary>
        /// This is a snapshot copied with ToList, so later selection changes do not alter it;
        /// Elements, by contrast, is the caller's own list.
        /// </summary>
        public List<Element> PreviousSelection;
        public InsertElementsCommand(DesignCanvas canvas, List<Element> elements)
        {
            PreviousSelection = canvas.Selection.Elements.ToList();

            Elements = elements;
        }

        public void Restore(DesignCanvas canvas)
        {
            // The selection is cleared first so it does not keep elements that are about to leave
            // the document.
            canvas.Selection.Clear();

            //Remove and invalidate
            canvas.Document.Elements.BeginUpdate();

            try
            {
                foreach (var element in Elements)
                {
                    canvas.Document.RemoveElement(element);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }

            // Reselects what was selected before the insert, not the removed elements.
            canvas.Selection.SelectElements(PreviousSelection);
        }

        public void Ungroup(DesignCanvas canvas)
        {
            canvas.Selection.Clear();

            //Add and invalidate
            canvas.Document.Elements.BeginUpdate();

            try
            {
                foreach (var element in Elements)
                {
                    // Elements are added one by one in list order, and that same list is then
                    // selected.
                    canvas.Document.AddElement(element);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }

            canvas.Selection.SelectElements(Elements);
        }
    }
}
