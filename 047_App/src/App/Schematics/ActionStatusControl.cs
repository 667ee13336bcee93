/*
 * Displays the live progress of control actions in a master-detail grid. At runtime the
 * constructor subscribes to the session's ControlContext.ActionStatus event. Each event either
 * creates a row for a new command ID at the top of the list or updates the existing row with one
 * controller's result, which appears in the detail view. The binding list and the command
 * dictionary hold the same ActionStatus objects and are changed together. Row colours follow each
 * action's status, detail column widths are derived from master column widths, and a right-click
 * menu edits or locates the affected entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using DevExpress.XtraBars;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Client.UI.Modules.Actions;
using IXLAVO.Util;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.LookAndFeel;

namespace App.Schematics
{
    public partial class ActionStatusControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Rows shown by the grid, newest first because new actions are inserted at index 0.
        /// </summary>
        private BindingList<ActionStatus> actions = new BindingList<ActionStatus>();
        /// <summary>
        /// Lets later events for the same command ID update their existing row instead of adding a
        /// duplicate.
        /// </summary>
        private Dictionary<Guid, ActionStatus> commandMapping = new Dictionary<Guid, ActionStatus>();

        public ActionStatusControl()
        {
            InitializeComponent();

            // Subscribes only at runtime and only when session services exist, so the designer
            // never touches the client session.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime && ClientContext.ClientSession.Services != null)
            {
                ClientContext.ClientSession.Services.ControlContext.ActionStatus += new EventHandler<EntityControlStatusEventArgs>(ControlContext_ActionStatus);
            }

            // Replaces the designer's type-only data source with the live list.
            m_actionsBindingSource.DataSource = actions;

            // Create an imagelist for Status column
            ImageCollection imageCollection = new ImageCollection();
            // Image order must match the ActionStatus.State integer values, because each combo
            // item below uses (int)value as its image index; a new state needs an image at the
            // matching position.
            imageCollection.AddImage(ImageResources.DBEdit_Generic_16x16);
            imageCollection.AddImage(ImageResources.DBEdit_Run_16x16);
            imageCollection.AddImage(ImageResources.DBEdit_OK_16x16);
            // The warning icon is rendered from SVG at 16x16 using the current skin palette, so it
            // matches the bitmap icons in size.
            imageCollection.AddImage(
                new SvgBitmap(ImageResources.DBEdit_Warning).Render(new System.Drawing.Size(16, 16), SvgPaletteHelper.GetSvgPalette(UserLookAndFeel.Default, DevExpress.Utils.Drawing.ObjectState.Normal), DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default)
            );
            imageCollection.AddImage(ImageResources.DBEdit_Error_16x16);
            m_editActionStatus.SmallImages = imageCollection;

            // One combo item per state, shown with its enum description; for example, a state
            // whose value is 2 shows the third image added above.
            foreach (ActionStatus.State value in Enum.GetValues(typeof(ActionStatus.State)))
            {
                m_editActionStatus.Items.Add(new ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(value), value, (int)value));
            }
        }

        void ControlContext_ActionStatus(object sender, EntityControlStatusEventArgs e)
        {
            // Events can arrive off the UI thread; BeginInvoke requeues this handler
            // asynchronously on the UI thread, then this call returns.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<EntityControlStatusEventArgs>(ControlContext_ActionStatus), sender, e);
                return;
            }

            // Binding is suspended while the list changes; the finally block resumes it and resets
            // bindings so the grid refreshes even if an update throws.
            m_actionsBindingSource.SuspendBinding();
            try
            {
                ActionStatus actionStatus;
                // The first event for a command creates its row and registers it in both
                // collections.
                if (!commandMapping.TryGetValue(e.CommandID, out actionStatus))
                {
                    actionStatus = new ActionStatus(e.CommandID, e.Action, e.Edge);
                    actions.Insert(0, actionStatus);
                    commandMapping.Add(e.CommandID, actionStatus);
                }

                actionStatus.UpdateActionStatusDetail(e.ControllerId, e.Description, e.State);

                // Rows for failed actions are expanded so the per-controller details are visible
                // without a click; the row handle is found from the item's position in the binding
                // source.
                if (actionStatus.Status == ActionStatus.State.DoneAllFail || actionStatus.Status == ActionStatus.State.DoneSomeFail)
                {
                    m_gridView.ExpandMasterRow(m_gridView.GetRowHandle(m_actionsBindingSource.IndexOf(actionStatus)));
                }
            }
            finally
            {
                m_actionsBindingSource.ResumeBinding();
                m_actionsBindingSource.ResetBindings(false);
            }
        }

        #region Events

        void m_gridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Negative handles are not data rows, so they have no ActionStatus to colour.
            if (e.RowHandle < 0)
                return;

            ActionStatus actionStatus = m_gridView.GetRow(e.RowHandle) as ActionStatus;
            if (actionStatus == null)
                return;

            switch (actionStatus.Status)
            {
                case ActionStatus.State.InProgress:
                    e.Appearance.BackColor = Color.LightBlue;
                    break;

                case ActionStatus.State.SearchingForController:
                    e.Appearance.BackColor = Color.LightGoldenrodYellow;
                    break;

                case ActionStatus.State.DoneAllOK:
                    e.Appearance.BackColor = Color.PaleGreen;
                    break;

                case ActionStatus.State.DoneSomeFail:
                    e.Appearance.BackColor = Color.LightCoral;
                    break;

                case ActionStatus.State.DoneAllFail:
                    e.Appearance.ForeColor = Color.Red;
                    break;
            }

            // Selected rows keep only the status colours set above.
            if (!m_gridView.IsRowSelected(e.RowHandle))
            {
                RowColors.ApplyAppearance(e.Appearance);
            }
        }

        void m_gridView_Layout(object sender, EventArgs e)
        {
            RefreshColumnSizes();
        }

        private void ctlActionStatus_Layout(object sender, LayoutEventArgs e)
        {
            RefreshColumnSizes();
        }

        private void RefreshColumnSizes()
        {
            // Aligns detail columns under master columns: with the designer widths, 96 - 16 = 80
            // for the description and 95 for the controller.
            colDetailDescription.Width = colStatus.Width - m_gridView.LevelIndent;
            colDetailController.Width = colActionPerformed.Width;
        }

        #region ContextMenu Events

        private void m_gridView_MouseUp(object sender, MouseEventArgs e)
        {
            GridHitInfo info = m_gridView.CalcHitInfo(e.Location);

            // Opens the menu only for a right-click on a data cell.
            if (e.Button != MouseButtons.Right || !info.InRowCell || info.RowHandle < 0)
                return;

            // MousePosition is in screen coordinates, which is where the popup is placed.
            m_contextMenu.ShowPopup(MousePosition);
        }

        private void btnEditSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionStatus actionStatus = m_gridView.GetFocusedRow() as ActionStatus;
            if (actionStatus == null || actionStatus.EntityAffected == null)
                return;
            
            ClientMetadataHolder.Instance.EditEntityItem(actionStatus.EntityAffected.GetType(), actionStatus.EntityAffected.GetIdentity(), true);
        }

        private void btnFindSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionStatus actionStatus = m_gridView.GetFocusedRow() as ActionStatus;
            if (actionStatus == null || actionStatus.EntityAffected == null)
                return;

            ClientMetadataHolder.Instance.FocusEntity(actionStatus.EntityAffected.GetType(), actionStatus.EntityAffected.GetIdentity());
        }

        private void m_contextMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            ActionStatus actionStatus = m_gridView.GetFocusedRow() as ActionStatus;
            // Without an affected entity neither menu command can act, so the menu is cancelled.
            if (actionStatus == null || actionStatus.EntityAffected == null)
            {
                e.Cancel = true;
                return;
            }

            object entityType = actionStatus.EntityAffected;

            // Captions name the entity through its ToString text, e.g. "Edit " followed by that
            // text.
            btnEditSelected.Caption = TS.TranslateFS("Edit {0}", entityType.ToString());
            btnFindSelected.Caption = TS.TranslateFS("Find {0}", entityType.ToString());
        }

        #endregion

        #endregion
    }
}
