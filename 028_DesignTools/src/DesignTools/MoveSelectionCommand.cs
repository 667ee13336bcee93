/*
 * Records each selected element's index and a direction, then applies or reverses a reorder.
 * Ungroup moves the elements one at a time with the document's MoveElement. Restore pulls them all
 * out and reinserts them at the recorded indexes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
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
    public class MoveSelectionCommand : IElementOrder
    {

        /// <summary>
        /// Indexes are captured at construction, so they are the positions before the move, which
        /// Restore returns to.
        /// </summary>
        Dictionary<Element, int> elementIndexes;
        bool forward;

        public MoveSelectionCommand(DesignCanvas canvas, bool forward)
        {
            ReadOnlyCollection<Element> elements = canvas.Selection.Elements;

            elementIndexes = new Dictionary<Element, int>();
            foreach (Element element in elements)
            {
                elementIndexes.Add(element, canvas.Document.Elements.IndexOf(element));
            }

            this.forward = forward;
        }

        public void Restore(DesignCanvas canvas)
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

            //Reorder and invalidate
            canvas.Document.Elements.BeginUpdate();

            try
            {
                // Once all selected elements are removed, ascending inserts rebuild the original
                // layout: recorded indexes 2 and 3 go back at 2, then at 3.
                foreach (var kvp in elementIndexes.OrderBy(z => z.Value))
                {
                    canvas.Document.InsertElement(kvp.Key, kvp.Value);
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
            //Remove and then reinsert in new location
            List<Element> orderedElements = elementIndexes.Keys.ToList().OrderBy(x => elementIndexes[x]).ToList();

            if (forward)
                orderedElements.Reverse();

            foreach (var element in orderedElements)
            {
                canvas.Document.MoveElement(element, forward);
            }

            canvas.Selection.SelectElements(orderedElements);
        }
    }
}
