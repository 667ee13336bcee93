/*
 * Records where each selected element sits in the document so that a deletion can be applied and
 * reversed. Ungroup removes the elements and clears the selection. Restore puts each one back at
 * its recorded index and reselects them.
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
    public class DeleteElementsCommand : IElementOrder
    {
        /// <summary>
        /// Maps each deleted element to the index it held in the document list when the command was
        /// built.
        /// </summary>
        Dictionary<Element, int> elementIndexes;
        public DeleteElementsCommand(DesignCanvas canvas)
        {
            elementIndexes = new Dictionary<Element, int>();

            foreach (Element element in canvas.Selection.Elements)
            {
                // Dictionary.Add throws if the selection yields the same element twice.
                elementIndexes.Add(element, canvas.Document.Elements.IndexOf(element));
            }
        }

        public void Restore(DesignCanvas canvas)
        {
            //Reorder and invalidate
            canvas.Document.Elements.BeginUpdate();

            try
            {
                // Ascending order keeps each recorded index valid as the list refills. With
                // [A,B,C,D,E] minus B(1) and D(3), the list is [A,C,E]; inserting B at 1 and then
                // D at 3 rebuilds the original.
                foreach (var kvp in elementIndexes.OrderBy((x) => x.Value))
                {
                    canvas.Document.Elements.Insert(kvp.Value, kvp.Key);
                    kvp.Key.Invalidate(kvp.Key.Bounds);
                }

                canvas.Document.Invalidate(ElementLayout.GetBounds(elementIndexes.Keys.ToList()));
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
                foreach (var element in elementIndexes.Keys)
                {
                    canvas.Document.RemoveElement(element);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }

            canvas.Selection.Clear();
        }
    }
}
