/*
 * Creates the editors and layout items for a DataLayoutControl. It prefers repository items from
 * the control's own factory and falls back to the DevExpress default editor when the factory
 * returns none. Each new control gets a name not yet used in the layout control. Each new layout
 * item's bindings push values on every property change. LayoutBinder uses it to add hidden items.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Util;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Markup.Localizer;
using System.Security.Claims;
using IXLAVO.Integriti;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI;

namespace App.Schematics
{
    public class BindableLayoutCreator : DevExpress.XtraDataLayout.LayoutCreator
    {
        /// <summary>
        /// Taken from the layout control in the constructor and asked first for every bound
        /// element.
        /// </summary>
        private RepositoryItemFactory repositoryItems;

        /// <summary>
        /// The interface is cast to DataLayoutControl for the base class, so the argument must also
        /// be a DataLayoutControl or the cast throws.
        /// </summary>
        public BindableLayoutCreator(IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl
layoutControl) : base(
                (DevExpress.XtraDataLayout.DataLayoutControl)layoutControl)
        {
            repositoryItems = layoutControl.IntegritiRepositoryItems;
        }

        protected override System.Windows.Forms.Control CreateBindableControlRunTime(
            DevExpress.XtraDataLayout.LayoutElementBindingInfo elementBi)
        {
            System.Windows.Forms.Control control;
            DevExpress.XtraEditors.Repository.RepositoryItem rep =
                repositoryItems.GetLayoutItem(elementBi,
                    dataLayoutControl.DataSource as System.Windows.Forms.BindingSource);
            if (rep != null)
            {
                // Repository editors are BaseEdit controls, so a generic-list property that would
                // bind through "DataSource" binds through "EditValue" instead.
                if (IXLAVO.Util.Misc.IsGenericList(elementBi.DataInfo.Type) && elementBi.BoundPropertyName == "DataSource")
                {
                    elementBi.BoundPropertyName = "EditValue";
                }

                DevExpress.XtraEditors.BaseEdit editor = rep.CreateEditor();
                // Copies the repository item's settings onto the new editor before the binding
                // properties are applied.
                editor.Properties.Assign(rep);
                SetControlProperties(editor, elementBi);
                control = editor;
            }
            else
            {
                control = base.CreateBindableControlRunTime(elementBi);
            }

            // A name already used gets "_1" appended once, for example "Name" becomes "Name_1".
            if (((Control)dataLayoutControl).Controls.ContainsKey(control.Name))
            {
                control.Name = control.Name + "_1";
            }

            return control;
        }

        protected override DevExpress.XtraLayout.LayoutControlItem CreateLayoutElement(
            DevExpress.XtraDataLayout.LayoutElementBindingInfo bindingInfo, int CellCount, bool shouldUseFlow)
        {
            DevExpress.XtraLayout.LayoutControlItem ret = base.CreateLayoutElement(bindingInfo, CellCount,
                shouldUseFlow);

            if (ret != null && ret.Control != null)
            {
                // OnPropertyChanged writes each edit to the data source as it happens rather than
                // on validation.
                foreach (System.Windows.Forms.Binding binding in ret.Control.DataBindings)
                {
                    binding.FormattingEnabled = true;
                    binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                }

                // Check editors show their caption themselves, so the item's text is hidden.
                if (ret.Control is DevExpress.XtraEditors.CheckEdit)
                {
                    ret.TextVisible = false;
                }
            }

            return ret;
        }

    }

}
