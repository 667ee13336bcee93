using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;

namespace DesignTools
{
    /// <summary>
    /// Ctrl+Shift+G on the canvas: takes the selected groups apart through the canvas history;
    /// undo puts each group back at its place.
    /// </summary>
    public class ElementOrderAction : IUndoableAction, IElementOrder
    {
        private Dictionary<GroupElement, int> groups;

        public void Execute(DesignCanvas canvas)
        {
            this.groups = canvas.Selection.Elements.OfType<GroupElement>().ToDictionary(g => g, g => canvas.Document.Elements.IndexOf(g));
            if (this.groups.Count == 0)
                return;
            canvas.History.Do(this);
        }

        public void Ungroup(DesignCanvas canvas)
        {
            var members = new List<Element>();
            canvas.Document.Elements.BeginUpdate();
            try
            {
                foreach (var group in this.groups.OrderByDescending(g => g.Value))
                {
                    canvas.Document.RemoveElement(group.Key);
                    foreach (var element in group.Key.Elements.AsEnumerable().Reverse())
                        canvas.Document.InsertElement(element, group.Value);
                    members.AddRange(group.Key.Elements);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }
            canvas.Selection.SelectElements(members);
        }

        public void Restore(DesignCanvas canvas)
        {
            canvas.Document.Elements.BeginUpdate();
            try
            {
                foreach (var group in this.groups.OrderBy(g => g.Value))
                {
                    foreach (var element in group.Key.Elements)
                        canvas.Document.RemoveElement(element);
                    canvas.Document.InsertElement(group.Key, group.Value);
                }
            }
            finally
            {
                canvas.Document.Elements.EndUpdate();
            }
            canvas.Selection.SelectElements(this.groups.Keys.Cast<Element>().ToList());
        }
    }
}
