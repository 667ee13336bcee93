/*
 * Hosts a searchable property grid in multi-select mode and colours its rows to show the state of
 * a shared edit. A row whose shown value is null and whose values differ across the selected
 * objects gets one colour. A row the user has changed, tracked by field name in rowsEdited, gets
 * another, which wins when both apply. The IEditableObjectHost members map to clearing those
 * markers, closing the open editor and swapping the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraVerticalGrid.Rows;

namespace App.Schematics
{
	public class MultiSelectEditControl : DevExpress.XtraEditors.XtraUserControl, IEditableObjectHost
	{
		private System.ComponentModel.IContainer components;
		protected SearchablePropertyGrid propertyGrid;

        #region Provides highlighting colors for the properties grid

        /// <summary>
        /// Field names changed since the last clear; added by pgeCellValueChanged and emptied by
        /// ClearChangedFieldsAndRefresh or ResetChangedFields.
        /// </summary>
        HashSet<string> rowsEdited = new HashSet<string>();


        #region Determing if a row has been edited.
        private void pgeCustomRowCellStyle(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventArgs e)
        {
            EditorRow editorRow = e.Row as EditorRow;
            if (editorRow == null) return;

            Color? colorToSet = null;

            // Because of the &&, IsDifferent runs only for rows currently showing null.
            if (editorRow.Properties.Value == null && IsDifferent(editorRow, sender as IntegritiPropertyGrid))
            {
                colorToSet = RowColors.MultiSelectNull;
            }

            // Checked second so the edited colour overrides the null colour.
            if (rowsEdited.Contains(editorRow.Properties.FieldName))
            {
                colorToSet = RowColors.MultiSelectEdited;
            }

            if (colorToSet.HasValue)
                e.Appearance.BackColor = colorToSet.Value;
        }

        /// <summary>
        /// Descriptors cached per field name for the life of the control; a null lookup is not
        /// cached and is tried again on the next styling pass.
        /// </summary>
        Dictionary<string, PropertyDescriptor> propertyDescriptorsByFieldName = new Dictionary<string, PropertyDescriptor>();
        private bool IsDifferent(EditorRow ctlEditorRow, IntegritiPropertyGrid ctlPGC)
        {
            // can't easily determine if this is different, skip for now
            if (ctlEditorRow.Properties.FieldName.Contains('.')) 
                return false;

            PropertyDescriptor descriptor;
            if (!propertyDescriptorsByFieldName.TryGetValue(ctlEditorRow.Properties.FieldName, out descriptor))
            {
                descriptor = ctlPGC.GetPropertyDescriptor(ctlEditorRow);
                if (descriptor == null)
                    return false;
                propertyDescriptorsByFieldName.Add(ctlEditorRow.Properties.FieldName, descriptor);
            }

            // Compares every selected object with the grid's SelectedObject and stops at the first
            // mismatch: values 5, 5, 7 return true at the third, while all-equal values return
            // false.
            var firstValue = descriptor.GetValue(ctlPGC.SelectedObject);
            bool anyDifferent = false;
            // The cast needs SelectedObjects to be an array; the setter's ToArray yields a
            // DBObject[], which array covariance lets through as object[].
            foreach (var item in (object[])ctlPGC.SelectedObjects)
            {
                var thisValue = descriptor.GetValue(item);
                if (!IXLAVO.Util.Misc.NullSafeEquals(firstValue, thisValue))
                {
                    anyDifferent = true;
                    break;
                }
            }
            return anyDifferent;
        }


        private void pgeCellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            rowsEdited.Add(e.Row.Properties.FieldName);
        }
        #endregion

        private void popupMenuShowing(object sender, DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventArgs e)
        {
            // Removes every item from the row context menu before it is shown.
            e.Menu.Items.Clear();
        }
        #endregion


        public MultiSelectEditControl()
		{
			InitializeComponent();
		}

        public virtual IEnumerable<IXLAVO.ORM.DBObject> SelectedDbObjects
        {
            get { return propertyGrid.SelectedObjects?.OfType<IXLAVO.ORM.DBObject>(); }
            // ToArray supplies the array that IsDifferent casts to object[]; null clears the
            // selection.
            set { propertyGrid.SelectedObjects = value?.ToArray(); }
        }

        public void ClearChangedFieldsAndRefresh()
        {
            rowsEdited.Clear();
            // Refresh repaints so the edited colours go away at once, whereas ResetChangedFields
            // clears without repainting.
            propertyGrid.Refresh();
        }

        public void ResetChangedFields()
        {
            rowsEdited.Clear();
        }

        public void CloseGridEditor()
        {
            propertyGrid.CloseEditor();
        }

        // The host's operations are this control's own: the edited objects, the undo of pending
        // edits, pushing the open editor's value into them (save) and clearing the markers after
        // a save (load).
        IEnumerable<IXLAVO.ORM.DBObject> IEditableObjectHost.DbObjects { get => SelectedDbObjects; set => SelectedDbObjects = value; }
        void IEditableObjectHost.Load() => ClearChangedFieldsAndRefresh();
        void IEditableObjectHost.Save() => CloseGridEditor();
        void IEditableObjectHost.Reset() => ResetChangedFields();

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.propertyGrid = new SearchablePropertyGrid();
            this.SuspendLayout();
            // 
            // ctlIntegritiSearchablePropertyGrid1
            // 
            this.propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.All;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.EditingValue = null;
            this.propertyGrid.EnableContextMenu = true;
            this.propertyGrid.HighLighting = null;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Margin = new System.Windows.Forms.Padding(4);
            this.propertyGrid.MultiSelectEditMode = true;
            this.propertyGrid.Name = "ctlIntegritiSearchablePropertyGrid1";
            this.propertyGrid.SelectedObject = null;
            this.propertyGrid.SelectedObjects = new object[0];
            this.propertyGrid.ShowRootCategories = true;
            this.propertyGrid.Size = new System.Drawing.Size(480, 616);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.RowCellStyling += new System.EventHandler<DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventArgs>(this.pgeCustomRowCellStyle);
            this.propertyGrid.CellValueChanged += new System.EventHandler<DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs>(this.pgeCellValueChanged);
            this.propertyGrid.PopupMenuShowing += new System.EventHandler<DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventArgs>(this.popupMenuShowing);
            // 
            // ctlMultiSelectEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid);
            this.Name = "ctlMultiSelectEdit";
            this.Size = new System.Drawing.Size(480, 616);
            this.ResumeLayout(false);
		}
		#endregion
	}
}
