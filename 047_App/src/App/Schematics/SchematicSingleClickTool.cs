/*
 * Turns a left mouse press on the schematic, made while the inherited mouse state is Normal, into
 * a SingleClick event. OnMouseDown asks the parent schematic for the elements under the pointer.
 * SchematicSingleClick picks the first of them whose details are SchematicElementDetails with
 * single-click actions enabled. OnSingleClick then raises the event with those details wrapped in
 * SingleClickEventArgs.
 */
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.Design.Elements;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace App.Schematics
{
    public class SchematicSingleClickTool : SchematicToolBase
    {
        public SchematicSingleClickTool(DesignerBase designer)
            : base(designer)
        {
        }

        public delegate void SingleClickHandler(SingleClickEventArgs args);

        public event SingleClickHandler SingleClick;

        /// <inheritdoc /> 
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The base handler runs first, so the state check below sees whatever the base has
            // just set.
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && state == MouseState.Normal)
            {
                // Workspace must implement IDocumentWorkspace; if it does not, this cast throws an
                // InvalidCastException.
                var lst = ((IDocumentWorkspace)Workspace).ParentSchematic.ElementsAtPoint(e.Location);
                SchematicSingleClick(lst);
            }
        }

        /// <summary>
        /// Returns after the first match, so one press raises at most one event. An empty list, or
        /// one with no enabled element, raises nothing.
        /// </summary>
        void SchematicSingleClick(List<Element> lst)
        {
            foreach (var el in lst)
            {
                if (el.ElementDetails is SchematicElementDetails sEL && sEL.SingleClickActionsEnabled)
                {
                    OnSingleClick(sEL);
                    return;
                }
            }
        }

        public class SingleClickEventArgs : EventArgs
        {
            SchematicElementDetails m_SchematicElementDetails;

            public SingleClickEventArgs(SchematicElementDetails schematicElementDetails)
            {
                m_SchematicElementDetails = schematicElementDetails;
            }

            public SchematicElementDetails ElementDetails => m_SchematicElementDetails;

        }

        protected void OnSingleClick(SchematicElementDetails schematicElementDetails)
        {
            // With no subscribers, nothing is raised and no arguments object is created.
            SingleClick?.Invoke(new SingleClickEventArgs(schematicElementDetails));
        }
    }
}
