/*
 * Wraps the selected elements in one group and can undo that. Ungroup swaps the originals for the
 * group and selects it. Restore removes the group, reinserts the originals at their recorded
 * indexes and reselects them.
 */
using System;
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
    public class GroupSelectionCommand : IElementOrder
    {

        Dictionary<Element, int> elementIndexes;
        /// <summary>
        /// The group is built once in the constructor and reused each time Ungroup runs, so the
        /// same instance goes in and out of the document.
        /// </summary>
        GroupElement group;
        public GroupSelectionCommand(DesignCanvas canvas)
        {
            elementIndexes = new Dictionary<Element, int>();

            group = new GroupElement();

            foreach (Element element in canvas.Selection.Elements)
            {
                elementIndexes.Add(element, canvas.Document.Elements.IndexOf(element));
                // Children join the group in selection order, which may differ from their order in
                // the document.
                group.AddElement(element);
            }
        }

        public void Restore(DesignCanvas canvas)
        {
            canvas.Document.RemoveElement(group);

            //Reorder and invalidate
            canvas.Document.Elements.BeginUpdate();

            try
            {
                // Ascending index order lands each insert at its original position, since every
                // lower slot is already refilled.
                foreach (var kvp in elementIndexes.OrderBy(z => z.Value))
                {
                    canvas.Document.Elements.Insert(kvp.Value, kvp.Key);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }


            canvas.Selection.SelectElements(elementIndexes.Keys.ToList());
        }

        public void Ungroup(DesignCanvas canvas)
        {
            //Remove and invalidate
            canvas.Document.Elements.BeginUpdate();

            try
            {
                foreach (var element in elementIndexes)
                {
                    canvas.Document.RemoveElement(element.Key);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }

            // The group is added only after the originals are gone, so the document never holds
            // both.
            canvas.Document.AddElement(group);

            canvas.Selection.SelectElement(group);
        }
    }
}
