/*
 * History command that moves every selected element one z-order step and back. Ungroup raises each
 * index by one when forward and lowers it otherwise; Restore does the opposite. Each change goes
 * through SetElementZIndex, then UpdateElementProperties with the new index, and ends with
 * RaiseChanged and a reselection of the elements.
 */
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DesignTools
{
    public partial class ElementZOrderCommand : IGroupingCommand
    {
        private SchematicDocument _Doc;
        /// <summary>
        /// Keys are the elements selected at construction; values are their z-indexes at that
        /// moment, used only to order the walk, not to restore values.
        /// </summary>
        private Dictionary<Element, int> _Graphics;
        private bool _Forward;


        public ElementZOrderCommand(SchematicDocument doc, VectorDocumentViewBase schemeControl, bool forward)
        {
            _Doc = doc;

            ReadOnlyCollection<Element> selection = _Doc.Selection.Elements;
            _Graphics = new Dictionary<Element, int>();
            foreach (Element ele in selection)
            {
                _Graphics.Add(ele, ele.ZIndex);
            }
            _Forward = forward;
        }

        public void Restore(VectorDocumentViewBase schemeControl)
        {
            if (_Doc == null) return;


            // Sorted by recorded index, reversed when raising, so raising visits the highest
            // element first and lowering the lowest first; e.g. recorded 2 and 5 undone after a
            // forward move are lowered 2 first, then 5.
            List<Element> selection = _Graphics.Keys.ToList().OrderBy(x => _Graphics[x]).ToList();

            if (!_Forward)
                selection.Reverse();


            try
            {
                foreach (Element g in selection)
                {
                    if (!_Forward)
                        _Doc.SetElementZIndex(g, g.ZIndex + 1);
                    else
                        _Doc.SetElementZIndex(g, g.ZIndex - 1);

                    _Doc.UpdateElementProperties(g, new ElementFormat { Index = g.ZIndex });
                }
            }
            finally
            {
                _Doc.RaiseChanged();
            }
            

            _Doc.SelectElements(_Graphics.Keys.ToList());

        }

        public void Ungroup(VectorDocumentViewBase schemeControl)
        {
            if (_Doc == null) return;

            List<Element> selection = _Graphics.Keys.ToList().OrderBy(x => _Graphics[x]).ToList();


            // Same rule as Restore: for a forward move, recorded 2 and 5 are raised 5 first, then
            // 2.
            if (_Forward)
                selection.Reverse();

            foreach (Element g in selection)
            {
                if (_Forward)
                    _Doc.SetElementZIndex(g, g.ZIndex + 1);
                else
                    _Doc.SetElementZIndex(g, g.ZIndex - 1);
                
                _Doc.UpdateElementProperties(g, new ElementFormat { Index = g.ZIndex });
            }
                
            _Doc.RaiseChanged();

            _Doc.SelectElements(selection);

        }
    }
}
