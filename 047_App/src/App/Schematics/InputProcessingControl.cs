using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    /// <summary>
    /// Input Processing tab user control.
    /// </summary>
    public partial class InputProcessingControl : UserControl
    {
        /// <summary>
        /// Set true when changing selected items.
        /// </summary>
        private bool m_updatingSelection;

        /// <summary>
        /// Initializes a new instance of the <see cref="InputProcessingControl"/> class.
        /// </summary>
        public InputProcessingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IRCategory("Data")]
        [RefreshProperties(RefreshProperties.All)]
        public object DataSource
        {
            get
            {
                // The grid is bound to this binding source, so the getter and setter pass straight
                // through to the rows the grid shows.
                return cm_refInputAreaBindingSource.DataSource;
            }

            set
            {
                cm_refInputAreaBindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// Adds the selected inputs.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs" /> instance containing the event data.</param>
        private void btnAdd_ItemClick(object _sender, DevExpress.XtraBars.ItemClickEventArgs _e)
        {
            object[] inputs;
            if(FindEntityForm.SelectObjects(
                m_gridView.DataController.Columns[colInput.FieldName].PropertyDescriptor,
                out inputs, ItemEditorForm.FindOwnerDataSource(this), null, FindEntityForm.CategoryLoadMode.Combined))
            {
                var descriptor = m_gridView.DataController.Columns[colProcessGroup.FieldName].PropertyDescriptor;
                object value;
                // The process group stays null if the second picker is cancelled or returns
                // something other than a ProcessGroup. The inputs are still added, just without a
                // group.
                ProcessGroup pg = null;

                if(FindEntityForm.SelectObject(
                    descriptor,
                    out value,
                    ItemEditorForm.FindOwnerDataSource(this), null, 0, null, FindEntityForm.CategoryLoadMode.Combined) &&
                    value != null && value is ProcessGroup)
                {
                    pg = value as ProcessGroup;
                }

                // One row is added per picked input, all sharing the same process group. Picking
                // an input already in the list adds another row for it.
                foreach(Input input in inputs)
                {
                    cm_refInputAreaBindingSource.Add(new RefInputArea(null, input, pg));
                }
            }
        }

        /// <summary>
        /// Ons the link click.
        /// </summary>
        /// <param name="_sender">The _sender.</param>
        /// <param name="_e">The <see cref="DevExpress.XtraEditors.Controls.OpenLinkEventArgs" /> instance containing the event data.</param>
        private void OnLinkClick(object _sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs _e)
        {
            // The trash link deletes only the focused row, whatever else is selected.
            m_gridView.DeleteRow(m_gridView.FocusedRowHandle);
            // Marking the event handled stops the hyperlink editor from trying to open the link as
            // a target.
            _e.Handled = true;
        }

        /// <summary>
        /// Removes the selected items.
        /// </summary>
        /// <param name="_sender">The _sender.</param>
        /// <param name="_e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs" /> instance containing the event data.</param>
        private void btnRemove_ItemClick(object _sender, DevExpress.XtraBars.ItemClickEventArgs _e)
        {
            m_gridView.DeleteSelectedRows();
            // Closing the editor after deleting drops any editor still open on a removed row.
            m_gridView.CloseEditor();
        }

        /// <summary>
        /// Changes the process group of selected items.
        /// </summary>
        /// <param name="_sender">The _sender.</param>
        /// <param name="_e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs" /> instance containing the event data.</param>
        private void btnChangeProcessGroup_ItemClick(object _sender, DevExpress.XtraBars.ItemClickEventArgs _e)
        {
            object value;
            if(FindEntityForm.SelectObject(
                m_gridView.DataController.Columns[colProcessGroup.FieldName].PropertyDescriptor,
                out value, ItemEditorForm.FindOwnerDataSource(this), null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                // Each write also triggers OnCellValueChanged, which copies the value across the
                // selection again with the same result.
                foreach(var rowHandle in m_gridView.GetSelectedRows())
                {
                    m_gridView.SetRowCellValue(
                        rowHandle, colProcessGroup, value);
                }
            }
        }

        /// <summary>
        /// Ons the custom cell link click.
        /// </summary>
        /// <param name="_sender">The _sender.</param>
        /// <param name="_e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs" /> instance containing the event data.</param>
        private void OnCustomCellLinkClick(object _sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs _e)
        {
            var edit = (DevExpress.XtraEditors.HyperLinkEdit)_sender;
            object value;

            // The picker is driven by the focused column's property, so one handler serves both
            // the Input and the ProcessGroup column.
            if(FindEntityForm.SelectObject(
                m_gridView.DataController.Columns[m_gridView.FocusedColumn.FieldName].PropertyDescriptor,
                out value, ItemEditorForm.FindOwnerDataSource(this), null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                // Writing to the editor and then closing it commits the picked entity to the
                // focused cell of the focused column.
                edit.EditValue = value;
                m_gridView.CloseEditor();
            }
        }

        /// <summary>
        /// Used to keep the multi select value setting in sync.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs" /> instance containing the event data.</param>
        private void OnCellValueChanged(object _sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs _e)
        {
            if(m_updatingSelection)
            {
                return;
            }

            // Update multiple selcted rows
            var rows = this.m_gridView.GetSelectedRows();

            // With zero or one row selected, the edited cell already holds the new value, so
            // nothing is copied.
            if(rows.Length < 2)
            {
                // Only one selected
                return;
            }

            // SetRowCellValue below raises CellValueChanged again for every row. The flag makes
            // those nested calls return at once instead of recursing.
            m_updatingSelection = true;
            foreach(var row in rows)
            {
                // The edited column and value are copied to every selected row, the edited row
                // included.
                this.m_gridView.SetRowCellValue(row, _e.Column, _e.Value);
            }

            m_updatingSelection = false;
        }

        /// <summary>
        /// Shows the editor and updates the selection caption when the selection changes.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="DevExpress.Data.SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void OnSelectionChanged(object _sender, DevExpress.Data.SelectionChangedEventArgs _e)
        {
            if(!m_gridView.IsEditing)
            {
                // Opening the editor on selection makes the link editor in the focused cell
                // immediately clickable.
                m_gridView.ShowEditor();
            }

            UpdateSelectionCaption();
        }

        /// <summary>
        /// Update the selecion caption label
        /// </summary>
        private void UpdateSelectionCaption()
        {
            var selectionCount = this.m_gridView.SelectedRowsCount;

            if(selectionCount > 1)
            {
                // With 3 of 10 rows selected this reads "3 of 10 Inputs Selected". With 0 or 1
                // selected it reads "10 Inputs".
                lblInputCount.Caption = TS.TranslateFS("{0} of {1} Inputs Selected", selectionCount, this.m_gridView.RowCount);
            }
            else
            {
                lblInputCount.Caption = TS.TranslateFS("{0} Inputs", this.m_gridView.RowCount);
            }
        }

        /// <summary>
        /// Updates the selection caption when the row count changes.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnRowCountChanged(object _sender, System.EventArgs _e)
        {
            UpdateSelectionCaption();
        }

        /// <summary>
        /// Closes the editor when the mouse wheel is used.
        /// </summary>
        /// <param name="_sender">The source of the event.</param>
        /// <param name="_e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void OnMouseWheel(object _sender, MouseEventArgs _e)
        {
            // Closing the editor before the view scrolls keeps an open cell editor from being left
            // over a different row.
            m_gridView.CloseEditor();
        }

        /// <summary>
        /// Adds multiple input system inputs
        /// </summary>
        /// <param name="_sender">The _sender.</param>
        /// <param name="_e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnAssignSystemInputs_Click(object _sender, System.EventArgs _e)
        {
            // The current row list is handed to the form. The cast yields null if the data source
            // is not a List of RefInputArea.
            using(var form = new AssignSystemInputsForm(cm_refInputAreaBindingSource.DataSource as List<RefInputArea>))
            {
                // The owner data source must implement IControllerEntity so the form knows which
                // controller's system inputs to offer.
                form.Controller = (Controller)(ItemEditorForm.FindOwnerDataSource(this) as IControllerEntity).Controller;

                if(form.ShowDialog() == DialogResult.OK)
                {
                    var processedInputIDs = new HashSet<long>();

                    // When UpdateExisting is false, existing rows are left untouched and only
                    // inputs with a process group are appended.
                    if(form.UpdateExisting)
                    {
                        // Update existing assignments
                        var rowsToDelete = new Stack<int>();

                        // Indices are pushed in ascending order while scanning. Rows are only
                        // deleted after the scan ends, so the scan never skips or shifts a row.
                        for(int insertionPoint = 0; insertionPoint < m_gridView.DataRowCount; insertionPoint++)
                        {
                            int handle = m_gridView.GetRowHandle(insertionPoint);

                            var oldPG = m_gridView.GetRowCellValue(
                                handle, colProcessGroup) as ProcessGroup;
                            var input = m_gridView.GetRowCellValue(
                                handle, colInput) as Input;

                            // A null process group from the form means the input is no longer
                            // selected, so the row is queued for removal instead of updated.
                            var tweekedPG = form.GetProcessGroupFor(input);

                            if(tweekedPG == null)
                            {
                                // Input is no longer selected
                                rowsToDelete.Push(insertionPoint);
                            }
                            else
                            {
                                // Recording the ID here stops the add loop below from adding a
                                // second row for an input that already has one.
                                processedInputIDs.Add(input.ID);

                                // Process groups are compared by ID rather than by reference. A
                                // row is written only when its group is missing or actually
                                // differs, which avoids needless cell-change events.
                                if(oldPG == null || tweekedPG.ID != oldPG.ID)
                                {
                                    // Process group changed
                                    m_updatingSelection = true;
                                    m_gridView.SetRowCellValue(handle, colProcessGroup, tweekedPG);
                                    m_updatingSelection = false;
                                }
                            }
                        }

                        // Remove deselected inputs
                        while(rowsToDelete.Count > 0)
                        {
                            // Rows are popped highest index first, so each deletion leaves the
                            // lower indices still waiting in the stack pointing at the same rows.
                            this.m_gridView.DeleteRow(m_gridView.GetRowHandle(rowsToDelete.Pop()));
                        }
                    }

                    // Add new inputs
                    foreach(RefInputArea input in form.GetAnalysedInputAreas())
                    {
                        // Inputs already handled in the update pass are skipped, so each input ID
                        // gets at most one row from this dialog.
                        if(!processedInputIDs.Contains(input.Input.ID))
                        {
                            // Analysed entries without a process group are not added as rows.
                            if(input.ProcessGroup != null)
                            {
                                cm_refInputAreaBindingSource.Add(new RefInputArea(null, input.Input, input.ProcessGroup));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Move the selected input up.
        /// </summary>
        /// <param name="_sender">The sender.</param>
        /// <param name="_e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnMoveUp_ItemClick(object _sender, System.EventArgs _e)
        {
            var sourceIndex = m_gridView.GetFocusedDataSourceRowIndex();
            // The first row cannot move up. A negative index, meaning no focused row, is also
            // rejected here or in MoveDataSourceItem.
            if(sourceIndex > 0)
            {
                MoveDataSourceItem(sourceIndex, sourceIndex -1);
            }
        }

        /// <summary>
        /// Move the selected input down.
        /// </summary>
        /// <param name="_sender">The sender.</param>
        /// <param name="_e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnMoveDown_ItemClick(object _sender, System.EventArgs _e)
        {
            var sourceIndex = m_gridView.GetFocusedDataSourceRowIndex();
            // The last row, at Count - 1, cannot move down.
            if(sourceIndex < cm_refInputAreaBindingSource.Count - 1)
            {
                MoveDataSourceItem(sourceIndex, sourceIndex + 1);
            }
        }

        /// <summary>
        /// Moves the data source item.
        /// </summary>
        /// <param name="_sourceIndex">Source index.</param>
        /// <param name="_destinationIndex">Destination index.</param>
        private void MoveDataSourceItem(int _sourceIndex, int _destinationIndex)
        {
            // Verify parameters
            if(_sourceIndex < 0 || _destinationIndex < 0)
            {
                return;
            }
            
            var item = cm_refInputAreaBindingSource[_sourceIndex];
            // Removing before inserting works for adjacent moves. For example, moving index 3 down
            // removes it and inserts it at 4, after the item that was at 4.
            cm_refInputAreaBindingSource.RemoveAt(_sourceIndex);
            cm_refInputAreaBindingSource.Insert(_destinationIndex, item);
            // Setting Position keeps focus on the moved item, so repeated clicks keep moving the
            // same row.
            cm_refInputAreaBindingSource.Position = _destinationIndex;
        }

        /// <summary>
        /// Update the enabled state of the Move Up/Down tool bar items based on the group column sorting.
        /// </summary>
        /// <param name="_sender">The sender.</param>
        /// <param name="_e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void m_gridView_Layout(object _sender, System.EventArgs _e)
        {
            // Moves work on data source indices, which match the on-screen order only when no
            // column is sorted. So Move Up and Move Down are enabled only without sorting, and
            // Clear Sorting only with it.
            push.Enabled = pull.Enabled = !m_gridView.SortedColumns.Any();
            clearSorting.Enabled = m_gridView.SortedColumns.Any();
        }

        /// <summary>
        /// Clears all grid column sorting.
        /// </summary>
        /// <param name="_sender">The sender.</param>
        /// <param name="_e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs" /> instance containing the event data.</param>
        private void btnClearSorting_ItemClick(object _sender, DevExpress.XtraBars.ItemClickEventArgs _e)
        {
            m_gridView.ClearSorting();
        }
    }
}
