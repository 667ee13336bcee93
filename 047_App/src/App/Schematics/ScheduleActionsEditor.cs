/*
 * Edits a list of task actions as one parent action, shown in a read-only grid that is bound
 * through bindingSource1 to _actions. Reading ParentAction builds a new ParallelTaskAction or
 * SequentialTaskAction, chosen by the check item, and fills it with the wrapped actions ordered by
 * Index. Writing ParentAction clears the list and wraps each child again. DataSource carries that
 * parent as a serialized string, and the ITaskActionEditor part passes it as a TaskAction. The
 * toolbar, move buttons and double-click change the list or the Index values, then raise
 * PropertyChanged for DataSource so a binder reads the new value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Design;
using System.IO.Compression;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.Integriti.Scheduler.Actions;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace App.Schematics
{
    public partial class ScheduleActionsEditor : DevExpress.XtraEditors.XtraUserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Rows shown in the grid. Their position in this list does not matter: the grid sorts by
        /// the Index column and ParentAction orders by Index.
        /// </summary>
        private BindingList<ActionWrapper> _actions = new BindingList<ActionWrapper>();
        private Type _contextType;
        /// <summary>
        /// Counter that hands out Index values. It only grows and is not reset when ParentAction
        /// clears the list, so only the relative order of indexes matters. For example, loading
        /// three actions gives 0, 1 and 2, and the next add gets 3.
        /// </summary>
        int _index = 0;

        public ScheduleActionsEditor()
        {
            InitializeComponent();
            bindingSource1.DataSource = _actions;
        }

        public Type ContextType
        {
            get { return _contextType; }
            set { _contextType = value; }
        }
        private class ActionWrapper
        {
            public ActionWrapper(TaskAction action, int index)
            {
                Action = action;
                Index = index;
            }

            public TaskAction Action { get; set; }
            public string ActionType
            {
                get
                {
                    return Action.ActionTypeName();
                }
            }
            public string Details
            {
                get { return Action.ToString(); }
            }
            public int Index { get; set; }
        }

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        #region DataSource

        [IRCategory("Data")]
        [Bindable(true), RefreshProperties(RefreshProperties.All),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DataSource
        {
            get
            {
                // Each read builds and serializes a new parent from the current rows.
                return SerializeHelper.SerializeItem(ParentAction);
            }
            set
            {
                ParentAction = SerializeHelper.DeserializeItem<TaskAction>(value);
            }
        }

        private TaskAction ParentAction
        {
            get
            {
                TaskAction action = null;
                if (barCheckItemExecuteParallel.Checked)
                {
                    action = new ParallelTaskAction();
                }
                else
                {
                    action = new SequentialTaskAction();
                }

                // Children are added only when the chosen type derives from ListTaskAction.
                var list = action as ListTaskAction;
                if (list != null)
                {
                    // Order comes from Index, because the move buttons swap Index values and never
                    // move items within _actions.
                    foreach (var a in this._actions.OrderBy(x => x.Index))
                    {
                        ((ListTaskAction)list).Actions.Add(a.Action);
                    }
                }

                return action;
            }
            set
            {
                // Binding stays suspended while the list is cleared and refilled. The finally
                // block resumes and resets it even on the null early return.
                this.bindingSource1.SuspendBinding();
                try
                {
                    TaskAction action = value;

                    
                    _actions.Clear();
                    if(action == null)
                    {
                        // A null value leaves the grid empty and the check item unchanged.
                        return;
                    }
                    if (action is ListTaskAction)
                    {
                        foreach (
                            var a in ((ListTaskAction)action).Actions)
                        {
                            ActionWrapper wrapper = new ActionWrapper(a, _index++);
                            _actions.Add(wrapper);
                        }
                    }

                    // A non-list action leaves the grid empty, and any non-parallel action clears
                    // the check item.
                    barCheckItemExecuteParallel.Checked = action is ParallelTaskAction;
                }
                finally
                {
                    bindingSource1.ResumeBinding();
                    bindingSource1.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Opens a modal form, preloaded with the wrapper's action if it has one. Any result other
        /// than OK returns false and leaves the wrapper untouched. OK replaces the wrapper's action
        /// with the form's result.
        /// </summary>
        private bool EditAction(ActionWrapper action)
        {
            using (var newAction = new EditActionForm())
            {
                newAction.ContextType = ContextType;

                if (action.Action != null)
                    newAction.DataSource = action.Action;

                if (newAction.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                action.Action = newAction.DataSource;
            }

            return true;
        }

        private void btnAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActionWrapper action = new ActionWrapper(null, _index++);
            if (!EditAction(action))
                return;

            // Adding through bindingSource1 notifies the grid. A cancelled dialog still uses up an
            // index number.
            bindingSource1.Add(action);
            OnPropertyChanged("DataSource");
        }

        private void btnDuplicate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Clones the focused row's action. With no focused row the clone is null, so this
            // behaves like Add.
            ActionWrapper action = new ActionWrapper(((this.m_gridView.GetRow(this.m_gridView.FocusedRowHandle) as ActionWrapper)?.Action)?.Clone(), _index++);
            if (!EditAction(action))
                return;

            bindingSource1.Add(action);
            OnPropertyChanged("DataSource");

        }

        private void btnRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Deleting through the grid removes the row from the bound list. The gaps this leaves
            // in Index values are harmless.
            m_gridView.DeleteSelectedRows();
            m_gridView.CloseEditor();
            OnPropertyChanged("DataSource");
        }


        #endregion

        private void m_gridView_DoubleClick(object sender, EventArgs e)
        {
            Point pt = m_gridView.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo hitinfo = m_gridView.CalcHitInfo(pt);
            // A negative handle means the click was not on a data row.
            if (hitinfo.RowHandle < 0)
                return;
            // PropertyChanged is raised even when the dialog was cancelled.
            EditAction(m_gridView.GetRow(hitinfo.RowHandle) as ActionWrapper);
            OnPropertyChanged("DataSource");
        }

        private void barCheckItemExecuteParallel_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnPropertyChanged("DataSource");
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {          
            this.gridControl1.Focus();
            int index = m_gridView.FocusedRowHandle;
            // Handle 0 is the top row, so there is nothing above it. A negative handle means no
            // row is focused.
            if (index <= 0)
            {
                return;
            }
            
            ActionWrapper current = m_gridView.GetRow(index) as ActionWrapper;
            ActionWrapper prev = m_gridView.GetRow(index - 1) as ActionWrapper;
            if (current == null || prev == null)
                return;

            // Rows at handles 1 and 2 with Index 4 and 7 swap values, so the moved row gets 4.
            // RefreshDataSource re-sorts the grid, and focus follows the row up.
            var temp = current.Index;
            current.Index = prev.Index;
            prev.Index = temp;

            OnPropertyChanged("DataSource");

            m_gridView.GridControl.RefreshDataSource();
            m_gridView.FocusedRowHandle = index - 1;
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            this.gridControl1.Focus();
            int index = m_gridView.FocusedRowHandle;
            // DataRowCount-1 is the last data row, which cannot move down.
            if (index >= m_gridView.DataRowCount-1 || index < 0)
            {
                return;
            }


            ActionWrapper current = m_gridView.GetRow(index) as ActionWrapper;
            ActionWrapper next = m_gridView.GetRow(index + 1) as ActionWrapper;
            if (current == null || next == null)
                return;

            var temp = current.Index;
            current.Index = next.Index;
            next.Index = temp;

            OnPropertyChanged("DataSource");

            m_gridView.GridControl.RefreshDataSource();
            m_gridView.FocusedRowHandle = index +1;
        }
    }

    #region ITaskActionEditor

    public partial class ScheduleActionsEditor : ITaskActionEditor
    {
        #region ITaskActionEditor Members

        /// <summary>
        /// The interface passes the TaskAction directly, without the string serialization that
        /// DataSource uses.
        /// </summary>
        TaskAction ITaskActionEditor.DataSource
        {
            get
            {
                return ParentAction;
            }
            set
            {
                ParentAction = value;
            }
        }
        /// <summary>
        /// No input check is made, so validation always succeeds.
        /// </summary>
        public bool ValidateInput()
        {
            return true;
        }

        #endregion
    }

    #endregion
}
