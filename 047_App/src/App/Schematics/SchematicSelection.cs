using System;
using System.Collections.Generic;
using System.Linq;
using DesignTools;
using IXLAVO.Integriti.Design.Elements;

namespace App.Schematics
{
    /// <summary>
    /// The selection of a map document: 028's <see cref="ElementSelection"/> under the names the map
    /// screens use. Each selected item may carry the field of view it was selected through.
    /// </summary>
    public class SchematicSelection : ElementSelection
    {
        public event EventHandler SelectionChanged
        {
            add => Changed += value;
            remove => Changed -= value;
        }

        public IReadOnlyList<Element> SelectedElements => Elements;

        public IReadOnlyList<Element> PresentedElements => Elements;

        /// <summary>The selected items, each with its field-of-view selection and selected parent group.</summary>
        public List<SelectedElement> SelectedEntries
        {
            get
            {
                List<SelectedElement> entries = Items.Select(i => new SelectedElement(i)).ToList();
                foreach (SelectedElement entry in entries)
                {
                    entry.Parent = entries.FirstOrDefault(p => p.Element is GroupElement g && g.GetFlattenedElements().Contains(entry.Element));
                }

                return entries;
            }
        }

        public List<SelectedElement> Presenters => SelectedEntries;

        public class SelectedElement
        {
            public SelectedElement(SelectionItem item)
            {
                Element = item.Element;
                if (item.state?.Target != null)
                {
                    Selection = new AbstractShapeViewInfo { Element = item.state.Target, IsSelected = item.state.Selected, ForSelectionByFov = true };
                }
            }

            public Element Element { get; }

            /// <summary>The field of view this element was selected through, or null.</summary>
            public AbstractShapeViewInfo Selection { get; }

            public SelectedElement Parent { get; set; }

            public bool IsSelected => true;
        }

        public class AbstractShapeViewInfo
        {
            public Element Element { get; set; }

            public bool IsSelected { get; set; }

            public bool ForSelectionByFov { get; set; }
        }
    }
}
