/*
 * Lets one dialog edit the permission lists of several users, or of several permission groups, at
 * the same time. Loading merges permissions that a content comparer treats as equal into one
 * wrapper row, and each row remembers every owner and original permission it stands for. Grid
 * edits mark rows as changed, added rows are flagged as new, and removed rows move into m_new.
 * Save writes these three kinds of change back onto the original objects, then runs the
 * data-service update on a worker thread behind a modal wait dialog and reloads the rows on the UI
 * thread. Closing asks whether to save, discard or cancel while anything is pending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    public class MultiSelectPermissionForm : XtraForm
    {
        /// <summary>
        /// Only the first element's type decides the mode: users or permission groups. OfType then
        /// drops any elements of the other type. A null or empty input returns before anything is
        /// cleared, so the previous rows and pending removals stay. update also calls this after a
        /// successful save to rebuild the rows from the saved objects.
        /// </summary>
        public void LoadObjects(IEnumerable<DBObject> objects)
        {
            if(objects == null || objects.Count() == 0)
            {
                return; // No data
            }

            // Clearing m_new here drops the pending removals, so a reload after a save also resets
            // them. If the first element is neither a User nor a PermissionGroup, the lists are
            // still cleared but nothing is loaded.
            m_shown.Clear();
            m_new.Clear();
                        
            // Binding stays suspended while rows are added, so the grid is not refreshed once per
            // row. ResetBindings(false) then refreshes values only, without re-reading the schema.
            m_bindingSource.SuspendBinding(); // Prevent repeated refreshes
            try
            {
                 if(objects.First() is User)
                {
                    LoadUsers(objects.OfType<User>());
                }
                else if(objects.First() is PermissionGroup)
                {
                     LoadPermissionGroups(objects.OfType<PermissionGroup>());
                }
            }
            finally                
            {
                m_bindingSource.ResumeBinding();
                m_bindingSource.ResetBindings(false);
            }
        }

        private enum PermissionTargetKind
        {
            None,
            User,
            Group,
        }

        /// <summary>
        /// Records which loader ran. Save uses it to choose the casts and which permission type to
        /// create. It stays None until a load succeeds, and with None, Save neither removes nor
        /// adds permissions.
        /// </summary>
        private PermissionTargetKind m_data_m_type;

        private void LoadUsers(IEnumerable<User> users)
        {
            m_data_m_type = PermissionTargetKind.User;

            // Gather Qpairs
            Dictionary<PermissionQPair, PermissionQPairWrapper> qpairs = new Dictionary<PermissionQPair, PermissionQPairWrapper>(new QPairContentComparer());
            bool first = true;
            // Becomes true once any user's primary group is a different reference from the
            // previous user's. It then selects the "differs" message rather than showing a group.
            bool allPrimGroupSame = false;
            PermissionGroup last = null;
            foreach(User item in users)
            {
                foreach(UserPermission up in item.Permissions)
                {
                    // If we already have this QPair, make a new mapping and just increment..
                    if(qpairs.ContainsKey(up))
                    {
                        qpairs[up].AddNewObjectPair(up, item);
                    }
                    else
                    {
                        PermissionQPairWrapper pWrap = new PermissionQPairWrapper();
                        pWrap.InitializeValues(up);
                        pWrap.AddNewObjectPair(up, item);
                        qpairs.Add(up, pWrap);
                    }
                }

                // The first user is skipped because last is still null. Example: groups G, G, H.
                // The second user matches, and at the third user last is G while the new value is
                // H, so the flag is set.
                if (last != item.PrimaryPermissionGroup && !first)
                {
                    allPrimGroupSame = true;
                }
                first = false;
                last = item.PrimaryPermissionGroup;
            }

            foreach (PermissionQPairWrapper item in qpairs.Values)
            {
                m_shown.Add(item);
            }

            if (allPrimGroupSame)
            {
                m_irhyperlinkedit.Text = TS.Translate("Primary Permission Group differs between selected Users");
            }
            else
            {
                // No difference was found, so last equals every user's primary group.
                m_irhyperlinkedit.EditValue = last;
            }

            // This keeps the deferred OfType sequence, not a copy. Save, AddNewQPair and Count()
            // each enumerate the caller's collection again.
            m_sourceUpdate = users;
            Text = String.Format(TS.Translate("Editing {0} User's Permissions"), users.Count());
            IconOptions.SvgImage = ImageResources.DBEdit_User;
        }

        /// <summary>
        /// Merges permissions the same way as LoadUsers. There is no primary-group tracking,
        /// because only users have a primary group.
        /// </summary>
        private void LoadPermissionGroups(IEnumerable<PermissionGroup> groups)
        {
            m_data_m_type = PermissionTargetKind.Group;
            // Gather Qpairs
            Dictionary<PermissionQPair, PermissionQPairWrapper> qpairs = new Dictionary<PermissionQPair, PermissionQPairWrapper>(new QPairContentComparer());
            foreach (PermissionGroup item in groups)
            {
                foreach (PermissionGroupPermission pqp in item.Permissions)
                {
                    // If we already have this QPair, make a new mapping and just increment..
                    if (qpairs.ContainsKey(pqp))
                    {
                        qpairs[pqp].AddNewObjectPair(pqp, item);
                    }
                    else
                    {
                        PermissionQPairWrapper pWrap = new PermissionQPairWrapper();
                        pWrap.InitializeValues(pqp);
                        pWrap.AddNewObjectPair(pqp, item);
                        qpairs.Add(pqp, pWrap);
                    }
                }
            }

            foreach (PermissionQPairWrapper item in qpairs.Values)
            {
                m_shown.Add(item);
            }
            
            m_sourceUpdate = groups;
            Text = String.Format(TS.Translate("Editing {0} Permission Group's Permissions"), groups.Count());
            IconOptions.SvgImage = ImageResources.DBEdit_PermissionGroup;
            // Hides the primary-group picker, which applies only to users.
            m_panel.Hide();
        }

       
        // Set the List up with permissions to edit
        public static void ShowEditor3(IEnumerable<DBObject> objects)
        {
            // Loading happens before ShowDialog so the grid and title are filled when the dialog
            // first appears.
            var form = new MultiSelectPermissionForm();
            form.LoadObjects(objects);
            form.ShowDialog();
        }

        private void btnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Save();
        }

        private void Save()
        {
            // Commits the value in any open cell editor into its wrapper. Without this, the last
            // edit would be missed by the loops below.
            m_gridView.PostEditor();

            // Remove stuff that obviously shouldn't be there
            foreach (PermissionQPairWrapper item in m_new)
            {
                if (item.NewQPair)
                    continue;

                foreach (QPairObjectPair objects in item.MappedPermissions)
                {
                    if (m_data_m_type == PermissionTargetKind.User)
                    {
                        // Remove it if the grant is being removed
                        ((User)objects.Object).Permissions.Remove(objects.Permission as UserPermission);
                    }
                    else if (m_data_m_type == PermissionTargetKind.Group)
                    {
                        // Remove it if the grant is being removed
                        ((PermissionGroup)objects.Object).Permissions.Remove(objects.Permission as PermissionGroupPermission);
                    }

                }
            }

            // Update all changed items
            foreach (PermissionQPairWrapper item in from p in m_shown where p.ChangesMade select p)
            {
                // New rows map to null permissions; the next loop handles them.
                if (item.NewQPair)
                    continue;

                foreach (QPairObjectPair objects in item.MappedPermissions)
                {
                    // The `as` check also skips the null permissions that AddNewQPair stores.
                    PermissionQPair pair = objects.Permission as PermissionQPair;
                    if (pair != null)
                    {
                        pair.What = item.What;
                        pair.Deny = item.Deny;
                        pair.Invert = item.Invert;
                        pair.When = item.When;
                        pair.Arm = item.Arm;
                        pair.Disarm = item.Disarm;
                        pair.GrantAccess = item.GrantAccess;
                        pair.DoorEntryPermitted = item.DoorEntryPermitted;
                        pair.DoorExitPermitted = item.DoorExitPermitted;
                        pair.TwoBadgeControl = item.TwoBadgeControl;
                    }
                }   
            }

            //Add all new items
            foreach (PermissionQPairWrapper item in from p in m_shown where p.NewQPair select p)
            {
                PermissionQPair np = null;
                if (m_data_m_type == PermissionTargetKind.User)
                {
                    np = new UserPermission();
                }
                else if (m_data_m_type == PermissionTargetKind.Group)
                {
                    np = new PermissionGroupPermission();
                }

                if (np != null)
                {
                    np.What = item.What;
                    np.Deny = item.Deny;
                    np.Invert = item.Invert;
                    np.When = item.When;
                    np.Arm = item.Arm;
                    np.Disarm = item.Disarm;
                    np.GrantAccess = item.GrantAccess;
                    np.DoorEntryPermitted = item.DoorEntryPermitted;
                    np.DoorExitPermitted = item.DoorExitPermitted;
                    np.TwoBadgeControl = item.TwoBadgeControl;
                    foreach (DBObject obj in m_sourceUpdate)
                    {
                        if (m_data_m_type == PermissionTargetKind.User)
                        {
                            UserPermission toAdd = np.Clone() as UserPermission;
                            if(toAdd != null)
                                ((User)obj).Permissions.Add(toAdd);
                        }
                        else if (m_data_m_type == PermissionTargetKind.Group)
                        {
                            PermissionGroupPermission toAdd = np.Clone() as PermissionGroupPermission;
                            if (toAdd != null)
                                ((PermissionGroup)obj).Permissions.Add(toAdd);
                        }
                        
                    }
                }
            }

            // If we're touching users, check if we should update the primary permission group.
            if (m_data_m_type == PermissionTargetKind.User && m_primaryPermissionPickerChanged)
            {
                foreach (DBObject obj in m_sourceUpdate)
                {
                    ((User)obj).PrimaryPermissionGroup = m_irhyperlinkedit.EditValue as PermissionGroup;
                }
            }
            // Cleared before the background save, so a close prompt afterwards does not count the
            // already-applied picker change.
            m_primaryPermissionPickerChanged = false;

            // Do the work in a separate thread
            DefaultWaitForm splash = new DefaultWaitForm();
            splash.SetCaption(TS.Translate("Saving Changes"));
            splash.SetDescription(TS.Translate("This may take some time with a large number of items"));

            Thread splashThread = new Thread(delegate()
            {
                try
                {
                    // Exceptions are caught here and not left to escape the worker thread. On
                    // failure there is no reload, so the removed rows and changed flags stay
                    // pending for another attempt.
                    update(m_sourceUpdate, splash);
                }
                catch (Exception ex)
                {
                    // Close the wait dialog on the UI thread so Save returns, and report the error.
                    Invoke((MethodInvoker)delegate
                    {
                        splash.Close();
                        XtraMessageBox.Show(this, ex.Message, TS.Translate("Saving Changes"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    });
                }
            });

            splashThread.Start();
            splash.ShowDialog();

            return;
        }

        /// <summary>
        /// Runs on the worker thread. After the data-service update, it marshals onto the UI thread
        /// to rebuild the rows from the saved objects and then close the wait dialog. The rebuild
        /// clears m_new and produces wrappers whose ChangesMade is false.
        /// </summary>
        void update(IEnumerable<DBObject> objects, DefaultWaitForm splash)
        {
            // Save Data
            global::ClientContext.ClientSession.DataServices.Update(objects, true);
            Invoke((MethodInvoker)delegate
            {
                LoadObjects(objects);
                splash.Close();
            });
             
        }

        /// <summary>
        /// Cancelling the event keeps the form open when the user cancels the save prompt.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {            
            if (!CanClose())
            {
                // Cancel the close
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The prompt is skipped only when nothing was removed, no row is changed or new, and the
        /// primary group picker was not touched. Choosing Save runs Save and then lets the close go
        /// ahead, whatever Save's outcome.
        /// </summary>
        private bool CanClose()
        {
            if (m_new.Count == 0)
            {
                if (!m_shown.Any(p => p.ChangesMade || p.NewQPair) && !m_primaryPermissionPickerChanged)
                {
                    return true; // No changes have been made so we don't need to ask
                }
            }
            using (var dialog = new UnsavedChangesDialog())
            {
                dialog.ShowDialog();

                switch (dialog.Result)
                {
                    case SaveChoice.Cancel:
                        return false;
                    case SaveChoice.Discard:
                        return true;
                    case SaveChoice.Save:
                        Save();
                        break;
                }

            }
            return true;
        }

        /// <summary>
        /// One grid row stands for every matching permission across the selected objects. Each
        /// property setter sets ChangesMade, and Save uses that flag to decide what to write back.
        /// </summary>
        class PermissionQPairWrapper
        {
            public PermissionQPairWrapper()
            {
                MappedPermissions = new List<QPairObjectPair>();
            }

            public bool NewQPair { get; set; }
            public bool ChangesMade { get; set; }

            /// <summary>
            /// Gives the number of selected objects holding this permission. For an added row, it
            /// is the number of selected objects, because AddNewQPair maps every one of them.
            /// </summary>
            public int Count
            {
                get { return MappedPermissions.Count; }
            }

            Entity m_what;
            
            public Entity What
            {
                get { return m_what; }
                // OnWhatEntityChanged runs before the field is assigned, so it still sees the old
                // entity. Its side-effect setters also mark the row changed.
                set { OnWhatEntityChanged(m_what, value); m_what = value; ChangesMade = true; }
            }
            Entity m_when;
            
            public Entity When
            {
                get { return m_when; }
                set { m_when = value; ChangesMade = true; }
            }
            bool m_deny;

            public bool Deny
            {
                get { return m_deny; }
                set { m_deny = value; ChangesMade = true; }
            }

            bool m_invert;

            public bool Invert
            {
                get { return m_invert; }
                set { m_invert = value; ChangesMade = true; }
            }

            bool m_arm;

            public bool Arm
            {
                get { return m_arm; }
                set { m_arm = value; ChangesMade = true; }
            }

            bool m_disarm;

            public bool Disarm
            {
                get { return m_disarm; }
                set { m_disarm = value; ChangesMade = true; }
            }


            bool m_grantAccess;

            public bool GrantAccess
            {
                get { return m_grantAccess; }
                set { m_grantAccess = value; ChangesMade = true; }
            }


            bool m_doorEntryPermitted;

            public bool DoorEntryPermitted
            {
                get { return m_doorEntryPermitted; }
                set { m_doorEntryPermitted = value; ChangesMade = true; }
            }


            bool m_doorExitPermitted;

            public bool DoorExitPermitted
            {
                get { return m_doorExitPermitted; }
                set { m_doorExitPermitted = value; ChangesMade = true; }
            }

            bool m_2BadgeControl;

            public bool TwoBadgeControl
            {
                get { return m_2BadgeControl; }
                set { m_2BadgeControl = value; ChangesMade = true; }
            }

            /// <summary>
            /// Each entry pairs an owner with its original permission. For added rows, the
            /// permission is null.
            /// </summary>
            public List<QPairObjectPair> MappedPermissions { get; set; }

            // Add a new Qpair object to an existing wrapper
            public void AddNewObjectPair(QPair permission, DBObject obj)
            {
                MappedPermissions.Add(new QPairObjectPair(permission, obj));
            }

            /// <summary>
            /// What is assigned first, so the default flags its setter imposes are then overwritten
            /// by the real values. ChangesMade is reset last because every setter above sets it.
            /// </summary>
            public void InitializeValues(PermissionQPair permission)
            {
                What = permission.What;
                Arm = permission.Arm;
                Deny = permission.Deny;
                Disarm = permission.Disarm;
                GrantAccess = permission.GrantAccess;
                DoorEntryPermitted = permission.DoorEntryPermitted;
                DoorExitPermitted = permission.DoorExitPermitted;
                TwoBadgeControl = permission.TwoBadgeControl;
                Invert = permission.Invert;
                When = permission.When;
                ChangesMade = false;
            }

            public bool HasAreaOptions()
            {
                return HasAreaQpairOptions(What);
            }

            public bool HasDoorOptions()
            {
                return HasDoorQpairOptions(What);
            }

            public static bool HasAreaQpairOptions(Entity entity)
            {
                return (entity != null && (entity is Area || entity is AreaList));
            }

            public static bool HasDoorQpairOptions(Entity entity)
            {
                return (entity != null && (entity is Door || entity is DoorList));
            }

            /// <summary>
            /// Sets option defaults by entity kind. A target that is neither an area nor a door
            /// clears the flags for that kind. Moving onto an area from something else turns on Arm
            /// and Disarm. Moving onto a door turns on entry, exit and two-badge control. Example:
            /// changing from a door to an area turns on Arm and Disarm, leaves GrantAccess as it
            /// was, and turns the three door flags off. Area to area keeps all flags.
            /// </summary>
            void OnWhatEntityChanged(Entity oldValue, Entity newValue)
            {
                if(!HasAreaQpairOptions(newValue))
                {
                    Arm = false;
                    Disarm = false;
                    GrantAccess = false;
                }
                else if (!HasAreaQpairOptions(oldValue) && HasAreaQpairOptions(newValue))
                {
                    Arm = true; // These are two-way, so just arm and disarm as default
                    Disarm = true;
                }

                if (!HasDoorQpairOptions(newValue))
                {
                    DoorEntryPermitted = false;
                    DoorExitPermitted = false;
                    TwoBadgeControl = false;
                }
                else if (!HasDoorQpairOptions(oldValue) && HasDoorQpairOptions(newValue))
                {
                    DoorEntryPermitted = true; // These are two-way, so just entry and exit as default
                    DoorExitPermitted = true;
                    TwoBadgeControl = true;
                }
            }
        }
        /// <summary>
        /// Links one owner object to its permission inside a wrapper. Permission is null for rows
        /// added in this dialog.
        /// </summary>
        class QPairObjectPair
        {
            public QPairObjectPair(QPair permission, DBObject obj)
            {
                Permission = permission;
                Object = obj;
            }

            public QPair Permission { get; set; }
            public DBObject Object { get; set; }
        }
        private void btnAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AddQPairs();
        }

        /// <summary>
        /// Because What is set in the initializer, ChangesMade becomes true and the default options
        /// for the entity kind are applied. One null-permission pair is added per selected object,
        /// so Count matches the selection.
        /// </summary>
        private void AddNewQPair(object entity)
        {
            PermissionQPairWrapper wrapper = new PermissionQPairWrapper
            {
                What = (Entity)entity,
                NewQPair = true 
            };

            // Add the Qpair to all objects we're expecting
            foreach (DBObject obj in m_sourceUpdate)
            {
                wrapper.AddNewObjectPair(null, obj);
            }

            m_shown.Add(wrapper);
        }

        private void AddQPairs()
        {
             object[] selected;

            // The picker is given the PermissionQPair property named by the What column's field
            // name. Each selected object becomes its own new row.
            if (FindEntityForm.SelectObjects(TypeDescriptor.GetProperties(typeof(PermissionQPair))[m_colWhat.FieldName], out selected, null, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                foreach (object obj in selected)
                {                   
                    AddNewQPair(obj);
                }
                Focus();
                // New rows are appended to m_shown, so moving to the last row brings the most
                // recent addition into view.
                m_gridView.MoveLast();
            }
        }

        private void btnRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Works from the highest row handle down. Each removal then only shifts rows that have
            // already been visited, so the lower handles still to be read stay valid.
            foreach (int rowIndex in m_gridView.GetSelectedRows().AsEnumerable().Reverse())
            {
                PermissionQPairWrapper row = m_gridView.GetRow(rowIndex) as PermissionQPairWrapper;
                
                if (row != null)
                {
                    // Moving the row into m_new makes Save delete the original permissions it
                    // stood for. A non-empty m_new also forces the close prompt.
                    m_new.Add(row);
                    m_shown.Remove(row);
                }
            }

            // RefreshDataSource redraws the grid after the removals; CloseEditor closes any editor
            // still open on the focused cell.
            m_grid.RefreshDataSource();
            m_gridView.CloseEditor();
        }

        /// <summary>
        /// Both the What and When editors share this handler. The focused column's field name
        /// selects the PermissionQPair property the picker works for. CloseEditor commits the
        /// picked value into the row straight away. For When, Delete leaves null, which the editor
        /// shows as its null text.
        /// </summary>
        private void editLink_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit edit = (ButtonEdit)sender;

            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                object selected;

                if (FindEntityForm.SelectObject(TypeDescriptor.GetProperties(typeof(PermissionQPair))[m_gridView.FocusedColumn.FieldName], out selected, null, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
                {
                    edit.EditValue = selected;
                    m_gridView.CloseEditor();
                }
            }
            else if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
            }
        }

        /// <summary>
        /// The trash link removes only the focused row, whereas the toolbar button removes every
        /// selected row.
        /// </summary>
        private void editRemoveItem_OpenLink(object sender, OpenLinkEventArgs e)
        {
            PermissionQPairWrapper row = m_gridView.GetFocusedRow() as PermissionQPairWrapper;

            if (row != null)
            {
                m_new.Add(row);
                m_shown.Remove(row);
            }

            m_grid.RefreshDataSource();
            e.Handled = true;
        }
        
        /// <summary>
        /// Runs when the area popup closes. It copies the checkboxes straight into the focused
        /// wrapper, and those setters mark the row changed. QueryPopUp fills the checkboxes from
        /// the row first, so unchanged boxes write back the same values.
        /// </summary>
        private void editAreaOptions_QueryResultValue(object sender, QueryResultValueEventArgs e)
        {
            // Gather and apply the values we've selected.
            PermissionQPairWrapper current = m_gridView.GetRow(m_gridView.FocusedRowHandle) as PermissionQPairWrapper;
            if (current == null)
                return;

            current.Arm = m_chkArm.Checked;
            current.Disarm = m_chkDisarm.Checked;
            current.GrantAccess = m_chkCanAccessArea.Checked;
        }

        /// <summary>
        /// Loads the focused row's area flags into the popup's checkboxes before it opens.
        /// </summary>
        private void editAreaOptions_QueryPopUp(object sender, CancelEventArgs e)
        {
            PermissionQPairWrapper current = m_gridView.GetRow(m_gridView.FocusedRowHandle) as PermissionQPairWrapper;
            if (current == null)
                return;

            // Set the checkboxes appropriately
            m_chkArm.Checked = current.Arm;
            m_chkDisarm.Checked = current.Disarm;
            m_chkCanAccessArea.Checked = current.GrantAccess;
        }

        /// <summary>
        /// Same round trip as the area popup, for the three door flags.
        /// </summary>
        private void editDoorOptions_QueryResultValue(object sender, QueryResultValueEventArgs e)
        {
            PermissionQPairWrapper current = m_gridView.GetRow(m_gridView.FocusedRowHandle) as PermissionQPairWrapper;
            if (current == null)
                return;

            current.DoorEntryPermitted = m_chkDoorEntry.Checked;
            current.DoorExitPermitted = m_chkDoorExit.Checked;
            current.TwoBadgeControl = m_chkTwoBadgeControl.Checked;
        }

        /// <summary>
        /// Loads the focused row's door flags into the popup's checkboxes before it opens.
        /// </summary>
        private void editDoorOptions_QueryPopUp(object sender, CancelEventArgs e)
        {
            PermissionQPairWrapper current = m_gridView.GetRow(m_gridView.FocusedRowHandle) as PermissionQPairWrapper;
            if (current == null)
                return;

            // Set the checkboxes appropriately
            m_chkDoorEntry.Checked = current.DoorEntryPermitted;
            m_chkDoorExit.Checked = current.DoorExitPermitted;
            m_chkTwoBadgeControl.Checked = current.TwoBadgeControl;
        }

        /// <summary>
        /// Copies an edited cell value to every other selected row. SetRowCellValue raises this
        /// event again, and the flag stops that inner call from starting another spread. A
        /// selection of fewer than two rows needs no copying.
        /// </summary>
        private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (m_isUpdatingMultiple)
                return;

            // Update multiple selected rows
            int[] selected = m_gridView.GetSelectedRows();
            if (selected.Length < 2)
                return;

            m_isUpdatingMultiple = true;
            foreach (int rowIndex in selected)
            {
                m_gridView.SetRowCellValue(rowIndex, e.Column, e.Value);
            }
            m_isUpdatingMultiple = false;

        }

        private void gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Opens the editor on the focused cell as soon as the selection moves.
            if (!m_gridView.IsEditing)
                m_gridView.ShowEditor();
        }

        /// <summary>
        /// These null-safe helpers are for RowCellStyle, which can be asked about handles that have
        /// no wrapper.
        /// </summary>
        bool HasAreaOptions(PermissionQPairWrapper item)
        {
            return item != null && item.HasAreaOptions();
        }

        bool HasDoorOptions(PermissionQPairWrapper item)
        {
            return item != null && item.HasDoorOptions();
        }

        /// <summary>
        /// Chooses an editor per cell. In the Options column, area targets get the area popup and
        /// door targets get the door popup. In the What column, a PermissionGroup target gets the
        /// empty m_locked item, so its picker button is not offered. In the Is column, a row with a
        /// When target gets a combo labelled with that entity type's state names. Rows without one
        /// fall back to Valid/Invalid.
        /// </summary>
        private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Cast to our wrapper type
            PermissionQPairWrapper item = m_gridView.GetRow(e.RowHandle) as PermissionQPairWrapper;

            if (item == null)
                return;

            if (m_colOptions == e.Column)
            {
                if(item.HasAreaOptions())
{
                    // Special Options
                    e.RepositoryItem = m_editAreaOptions;
                }
                else if (item.HasDoorOptions())
                {
                    // Special Options
                    e.RepositoryItem = m_popupDoorQPairParams;
                }
            }
            else if (m_colWhat == e.Column)
            {
                // Override to custom type to not allow user to change it
                if (item.What is PermissionGroup)
                {
                    e.RepositoryItem = m_locked;
                    return;
                } 
            }
            else if (m_colInvert == e.Column)
            {
                if (item.When != null)
                {
                    EntityType type = item.When.getEntityType();
                    RepositoryItemImageComboBox when;

                    // One combo per entity type is built on first use and cached in
                    // m_entityStateEditMap for the form's lifetime. Value false uses image 3 and
                    // true uses image 2, matching the default Valid/Invalid editor.
                    if (!m_entityStateEditMap.TryGetValue(type, out when))
                    {
                        // We need to set it up
                        when = new RepositoryItemImageComboBox();
                        when.SmallImages = m_images;
                        // Always added first
                        when.Items.Add(new ImageComboBoxItem(EntityStateMap.GetStateName(type, true), false, 3));
                        // Always added second
                        when.Items.Add(new ImageComboBoxItem(EntityStateMap.GetStateName(type, false), true, 2));

                        // Add
                        m_entityStateEditMap.Add(type, when);
                    }
                    e.RepositoryItem = when;
                    return;
                }
                e.RepositoryItem = m_editEntityState;
            }
        }

        /// <summary>
        /// Builds the text of the unbound Options column. Example: Arm on, Disarm off and
        /// GrantAccess on gives "Arm, Door-Access". Arm and Disarm both on give "Control". All
        /// three off give "None Selected". Door text comes from QPairEditor.FormatDoorAccess, and
        /// any other kind of row leaves the value unset.
        /// </summary>
        private void gridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column != m_colOptions)
                return;

            // Cast to our wrapper type
            PermissionQPairWrapper item = e.Row as PermissionQPairWrapper;

            if (item == null)
                return;

            if(item.HasAreaOptions())
            {
                // Special Options
                string options = "";

                if (item.Arm && item.Disarm)
                {
                    options = TS.Translate("Control");
                }
                else if (item.Arm)
                {
                    options = TS.Translate("Arm");
                }
                else if (item.Disarm)
                {
                    options = TS.Translate("Disarm");
                }

                if(item.GrantAccess)
                {
                    if (options.Length > 0)
                        options += ", ";
                    options += TS.Translate("Door-Access");
                }

                if (options.Length > 0)
                {
                    e.Value = options;
                }
                else
                {
                     e.Value = TS.Translate("None Selected");
                }
            }
            else if(item.HasDoorOptions())
            {
                e.Value = QPairEditor.FormatDoorAccess(item.DoorEntryPermitted, item.DoorExitPermitted, item.TwoBadgeControl);
            }
        }

        /// <summary>
        /// Highlights only the Options cell of rows that select nothing. For doors, this is when
        /// entry and exit are both off, even if two-badge control is on. For areas, it is when Arm,
        /// Disarm and GrantAccess are all off.
        /// </summary>
        private void gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Shortcuts
            if (m_colTrash == e.Column)
                return;

            PermissionQPairWrapper item = m_gridView.GetRow(e.RowHandle) as PermissionQPairWrapper;

            if (item == null)
                return;

            // Only highlight the options column
            if (m_colOptions != e.Column)
                return;

            bool nothingSelected = false;
            if(HasDoorOptions(item))
            {
                if(!item.DoorEntryPermitted && !item.DoorExitPermitted)
                {
                    nothingSelected = true;
                }
            }
            if (HasAreaOptions(item))
            {
                if(!item.Arm && !item.Disarm && !item.GrantAccess)
                {
                    nothingSelected = true;
                }
            }
                
            if(nothingSelected)
            {
                // The rows have nothing set, highlight to stand out
                e.Appearance.BackColor = Color.LightYellow;
                e.Appearance.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Delete only sets the flag, so Save will write the current picker value to every user.
        /// Ellipsis opens a picker for User.PrimaryPermissionGroup, and the flag is set only when a
        /// group is actually chosen.
        /// </summary>
        private void irHyperlinkEdit_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                m_primaryPermissionPickerChanged = true;
                return;
            }

            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                PropertyDescriptor hm = TypeDescriptor.GetProperties(typeof(User))["PrimaryPermissionGroup"];

                if (hm == null)
                    return;

                object h;

                if (FindEntityForm.SelectObject(hm, out h, null, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
                {
                    m_irhyperlinkedit.EditValue = h;
                    m_primaryPermissionPickerChanged = true;
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the grid, the columns and their editors, the toolbars, the two option
        /// popups and the primary-group panel. The constructor relies on the controls created here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MultiSelectPermissionForm));
            splashScreenManager1 = new SplashScreenManager(this, typeof(DefaultWaitForm), true, true);
            m_grid = new GridControl();
            m_bindingSource = new BindingSource(components);
            m_gridView = new GridView();
            m_colAllowDeny = new GridColumn();
            m_editAllowDeny = new RepositoryItemImageComboBox();
            m_images = new ImageCollection(components);
            m_colWhat = new GridColumn();
            m_editEntityLink = new RepositoryItemIRHyperlinkEdit();
            m_colOptions = new GridColumn();
            m_colWhen = new GridColumn();
            m_editQualifierLink = new RepositoryItemIRHyperlinkEdit();
            m_colInvert = new GridColumn();
            m_editEntityState = new RepositoryItemImageComboBox();
            m_colTrash = new GridColumn();
            m_editRemoveItem = new RepositoryItemHyperLinkEdit();
            m_colCount = new GridColumn();
            m_editAreaOptions = new RepositoryItemPopupContainerEdit();
            m_popupAreaQPairParams = new PopupContainerControl();
            m_chkDisarm = new CheckEdit();
            m_barManager = new BarManager(components);
            m_barTools = new Bar();
            m_barBtnAdd = new BarButtonItem();
            m_barBtnRemove = new BarButtonItem();
            standaloneBarDockControl1 = new StandaloneBarDockControl();
            m_barSave = new Bar();
            m_barBtnSave = new BarButtonItem();
            m_barDockControlTop = new BarDockControl();
            m_barDockControlBottom = new BarDockControl();
            m_barDockControlLeft = new BarDockControl();
            m_barDockControlRight = new BarDockControl();
            m_barBtnMoveToNewPermG = new BarButtonItem();
            m_chkArm = new CheckEdit();
            m_chkCanAccessArea = new CheckEdit();
            m_lblAccessControl = new LabelControl();
            m_lblArmingOptions = new LabelControl();
            m_popupDoorQPairParams = new RepositoryItemPopupContainerEdit();
            m_popupDoorQPairParameters = new PopupContainerControl();
            m_chkTwoBadgeControl = new CheckEdit();
            m_chkDoorExit = new CheckEdit();
            m_chkDoorEntry = new CheckEdit();
            m_panel = new PanelControl();
            layoutControl1 = new LayoutControl();
            m_irhyperlinkedit = new IRHyperlinkEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)m_grid).BeginInit();
            ((ISupportInitialize)m_bindingSource).BeginInit();
            ((ISupportInitialize)m_gridView).BeginInit();
            ((ISupportInitialize)m_editAllowDeny).BeginInit();
            ((ISupportInitialize)m_images).BeginInit();
            ((ISupportInitialize)m_editEntityLink).BeginInit();
            ((ISupportInitialize)m_editQualifierLink).BeginInit();
            ((ISupportInitialize)m_editEntityState).BeginInit();
            ((ISupportInitialize)m_editRemoveItem).BeginInit();
            ((ISupportInitialize)m_editAreaOptions).BeginInit();
            ((ISupportInitialize)m_popupAreaQPairParams).BeginInit();
            m_popupAreaQPairParams.SuspendLayout();
            ((ISupportInitialize)m_chkDisarm.Properties).BeginInit();
            ((ISupportInitialize)m_barManager).BeginInit();
            ((ISupportInitialize)m_chkArm.Properties).BeginInit();
            ((ISupportInitialize)m_chkCanAccessArea.Properties).BeginInit();
            ((ISupportInitialize)m_popupDoorQPairParams).BeginInit();
            ((ISupportInitialize)m_popupDoorQPairParameters).BeginInit();
            m_popupDoorQPairParameters.SuspendLayout();
            ((ISupportInitialize)m_chkTwoBadgeControl.Properties).BeginInit();
            ((ISupportInitialize)m_chkDoorExit.Properties).BeginInit();
            ((ISupportInitialize)m_chkDoorEntry.Properties).BeginInit();
            ((ISupportInitialize)m_panel).BeginInit();
            m_panel.SuspendLayout();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)m_irhyperlinkedit.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // m_grid
            // 
            m_grid.AllowDrop = true;
            m_grid.DataSource = m_bindingSource;
            m_grid.Dock = DockStyle.Fill;
            m_grid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            m_grid.Location = new Point(0, 125);
            m_grid.MainView = m_gridView;
            m_grid.Margin = new System.Windows.Forms.Padding(4);
            m_grid.Name = "m_grid";
            m_grid.RepositoryItems.AddRange(new RepositoryItem[] {
                m_editEntityLink,
                m_editAllowDeny,
                m_editEntityState,
                m_editRemoveItem,
                m_editQualifierLink,
                m_editAreaOptions,
                m_popupDoorQPairParams});
            m_grid.Size = new Size(1222, 482);
            m_grid.TabIndex = 4;
            m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                m_gridView});
            // 
            // m_gridView
            // 
            m_gridView.Columns.AddRange(new GridColumn[] {
                m_colAllowDeny,
                m_colWhat,
                m_colOptions,
                m_colWhen,
                m_colInvert,
                m_colTrash,
                m_colCount});
            m_gridView.GridControl = m_grid;
            m_gridView.Name = "m_gridView";
            m_gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
            m_gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
            m_gridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
            m_gridView.OptionsCustomization.AllowColumnMoving = false;
            m_gridView.OptionsCustomization.AllowGroup = false;
            m_gridView.OptionsDetail.EnableMasterViewMode = false;
            m_gridView.OptionsSelection.MultiSelect = true;
            m_gridView.OptionsView.ShowAutoFilterRow = true;
            m_gridView.OptionsView.ShowGroupPanel = false;
            m_gridView.RowCellStyle += new RowCellStyleEventHandler(gridView_RowCellStyle);
            m_gridView.CustomRowCellEdit += new CustomRowCellEditEventHandler(gridView_CustomRowCellEdit);
            m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView_SelectionChanged);
            m_gridView.CellValueChanged += new CellValueChangedEventHandler(gridView_CellValueChanged);
            m_gridView.CustomUnboundColumnData += new CustomColumnDataEventHandler(gridView_CustomUnboundColumnData);
            // 
            // m_colAllowDeny
            // 
            m_colAllowDeny.Caption = TS.Translate(" ");
            m_colAllowDeny.ColumnEdit = m_editAllowDeny;
            m_colAllowDeny.FieldName = "Deny";
            m_colAllowDeny.Name = "colAllowDeny";
            m_colAllowDeny.OptionsColumn.AllowSort = DefaultBoolean.True;
            m_colAllowDeny.OptionsColumn.FixedWidth = true;
            m_colAllowDeny.SortMode = ColumnSortMode.DisplayText;
            m_colAllowDeny.Visible = true;
            m_colAllowDeny.VisibleIndex = 1;
            m_colAllowDeny.Width = 65;
            // 
            // m_editAllowDeny
            // 
            m_editAllowDeny.AutoHeight = false;
            m_editAllowDeny.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            m_editAllowDeny.Name = "m_editAllowDeny";
            m_editAllowDeny.SmallImages = m_images;
            // 
            // m_images
            // 
            m_images.ImageStream = (ImageCollectionStreamer)resources.GetObject("m_images.ImageStream");
            m_images.Images.SetKeyName(0, "DBEdit_QPair_Deny_16x16.png");
            m_images.Images.SetKeyName(1, "DBEdit_QPair_Allow_16x16.png");
            m_images.Images.SetKeyName(2, "DBEdit_Connection_Disconnected_16x16.png");
            m_images.Images.SetKeyName(3, "DBEdit_Connection_OK_16x16.png");
            // 
            // m_colWhat
            // 
            m_colWhat.Caption = TS.Translate("What");
            m_colWhat.ColumnEdit = m_editEntityLink;
            m_colWhat.FieldName = "What";
            m_colWhat.FilterMode = ColumnFilterMode.DisplayText;
            m_colWhat.Name = "colWhat";
            m_colWhat.OptionsColumn.AllowSort = DefaultBoolean.True;
            m_colWhat.SortMode = ColumnSortMode.DisplayText;
            m_colWhat.Visible = true;
            m_colWhat.VisibleIndex = 2;
            m_colWhat.Width = 344;
            // 
            // m_editEntityLink
            // 
            m_editEntityLink.AutoHeight = false;
            m_editEntityLink.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            m_editEntityLink.Name = "m_editEntityLink";
            m_editEntityLink.ReadOnly = false;
            m_editEntityLink.ButtonPressed += new ButtonPressedEventHandler(editLink_ButtonPressed);
            // 
            // m_colOptions
            // 
            m_colOptions.Caption = TS.Translate("Options");
            m_colOptions.FieldName = "colOptions";
            m_colOptions.Name = "colOptions";
            m_colOptions.OptionsColumn.AllowSort = DefaultBoolean.True;
            m_colOptions.SortMode = ColumnSortMode.DisplayText;
            m_colOptions.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            m_colOptions.Visible = true;
            m_colOptions.VisibleIndex = 3;
            m_colOptions.Width = 211;
            // 
            // m_colWhen
            // 
            m_colWhen.Caption = TS.Translate("When");
            m_colWhen.ColumnEdit = m_editQualifierLink;
            m_colWhen.FieldName = "When";
            m_colWhen.FilterMode = ColumnFilterMode.DisplayText;
            m_colWhen.Name = "colWhen";
            m_colWhen.OptionsColumn.AllowSort = DefaultBoolean.True;
            m_colWhen.SortMode = ColumnSortMode.DisplayText;
            m_colWhen.Visible = true;
            m_colWhen.VisibleIndex = 4;
            m_colWhen.Width = 243;
            // 
            // m_editQualifierLink
            // 
            m_editQualifierLink.AutoHeight = false;
            m_editQualifierLink.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Delete),
                new EditorButton()});
            m_editQualifierLink.Name = "m_editQualifierLink";
            m_editQualifierLink.NullText = "Always";
            m_editQualifierLink.ReadOnly = false;
            m_editQualifierLink.ButtonPressed += new ButtonPressedEventHandler(editLink_ButtonPressed);
            // 
            // m_colInvert
            // 
            m_colInvert.Caption = TS.Translate("Is");
            m_colInvert.ColumnEdit = m_editEntityState;
            m_colInvert.FieldName = "Invert";
            m_colInvert.Name = "colInvert";
            m_colInvert.OptionsColumn.AllowSort = DefaultBoolean.True;
            m_colInvert.OptionsColumn.FixedWidth = true;
            m_colInvert.SortMode = ColumnSortMode.DisplayText;
            m_colInvert.Visible = true;
            m_colInvert.VisibleIndex = 5;
            m_colInvert.Width = 64;
            // 
            // m_editEntityState
            // 
            m_editEntityState.AutoHeight = false;
            m_editEntityState.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            m_editEntityState.Name = "m_editEntityState";
            m_editEntityState.SmallImages = m_images;
            // 
            // m_colTrash
            // 
            m_colTrash.Caption = TS.Translate(" ");
            m_colTrash.ColumnEdit = m_editRemoveItem;
            m_colTrash.FieldName = "colTrash";
            m_colTrash.Name = "colTrash";
            m_colTrash.OptionsColumn.AllowGroup = DefaultBoolean.False;
            m_colTrash.OptionsColumn.AllowIncrementalSearch = false;
            m_colTrash.OptionsColumn.AllowMove = false;
            m_colTrash.OptionsColumn.AllowShowHide = false;
            m_colTrash.OptionsColumn.AllowSize = false;
            m_colTrash.OptionsColumn.AllowSort = DefaultBoolean.False;
            m_colTrash.OptionsColumn.FixedWidth = true;
            m_colTrash.OptionsFilter.AllowAutoFilter = false;
            m_colTrash.OptionsFilter.AllowFilter = false;
            m_colTrash.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            m_colTrash.Visible = true;
            m_colTrash.VisibleIndex = 6;
            m_colTrash.Width = 20;
            // 
            // m_editRemoveItem
            // 
            m_editRemoveItem.AutoHeight = false;
            m_editRemoveItem.Image = ImageResources.DBEdit_Trashcan_16x16;
            m_editRemoveItem.ImageAlignment = HorzAlignment.Center;
            m_editRemoveItem.Name = "m_editRemoveItem";
            m_editRemoveItem.OpenLink += new OpenLinkEventHandler(editRemoveItem_OpenLink);
            // 
            // m_colCount
            // 
            m_colCount.Caption = TS.Translate("Count");
            m_colCount.FieldName = "Count";
            m_colCount.Name = "colCount";
            m_colCount.OptionsColumn.AllowEdit = false;
            m_colCount.OptionsColumn.ReadOnly = true;
            m_colCount.ToolTip = "The number of selected items that have this permission";
            m_colCount.Visible = true;
            m_colCount.VisibleIndex = 0;
            m_colCount.Width = 66;
            // 
            // m_editAreaOptions
            // 
            m_editAreaOptions.AutoHeight = false;
            m_editAreaOptions.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            m_editAreaOptions.Name = "m_editAreaOptions";
            m_editAreaOptions.PopupControl = m_popupAreaQPairParams;
            m_editAreaOptions.QueryResultValue += new QueryResultValueEventHandler(editAreaOptions_QueryResultValue);
            m_editAreaOptions.QueryPopUp += new CancelEventHandler(editAreaOptions_QueryPopUp);
            // 
            // m_popupAreaQPairParams
            // 
            m_popupAreaQPairParams.Controls.Add(m_chkDisarm);
            m_popupAreaQPairParams.Controls.Add(m_chkArm);
            m_popupAreaQPairParams.Controls.Add(m_chkCanAccessArea);
            m_popupAreaQPairParams.Controls.Add(m_lblAccessControl);
            m_popupAreaQPairParams.Controls.Add(m_lblArmingOptions);
            m_popupAreaQPairParams.Location = new Point(0, 522);
            m_popupAreaQPairParams.Margin = new System.Windows.Forms.Padding(4);
            m_popupAreaQPairParams.Name = "m_popupAreaQPairParameters";
            m_popupAreaQPairParams.Size = new Size(400, 85);
            m_popupAreaQPairParams.TabIndex = 9;
            // 
            // m_chkDisarm
            // 
            m_chkDisarm.Location = new Point(255, 6);
            m_chkDisarm.Margin = new System.Windows.Forms.Padding(4);
            m_chkDisarm.MenuManager = m_barManager;
            m_chkDisarm.Name = "m_chkDisarm";
            m_chkDisarm.Properties.Caption = TS.Translate("Disarm");
            m_chkDisarm.Size = new Size(112, 29);
            m_chkDisarm.TabIndex = 2;
            // 
            // m_barManager
            // 
            m_barManager.Bars.AddRange(new Bar[] {
                m_barTools,
                m_barSave});
            m_barManager.DockControls.Add(m_barDockControlTop);
            m_barManager.DockControls.Add(m_barDockControlBottom);
            m_barManager.DockControls.Add(m_barDockControlLeft);
            m_barManager.DockControls.Add(m_barDockControlRight);
            m_barManager.DockControls.Add(standaloneBarDockControl1);
            m_barManager.Form = this;
            m_barManager.Items.AddRange(new BarItem[] {
                m_barBtnAdd,
                m_barBtnRemove,
                m_barBtnMoveToNewPermG,
                m_barBtnSave});
            m_barManager.MaxItemId = 4;
            // 
            // m_barTools
            // 
            m_barTools.BarName = "Tools";
            m_barTools.DockCol = 0;
            m_barTools.DockRow = 0;
            m_barTools.DockStyle = BarDockStyle.Standalone;
            m_barTools.FloatLocation = new Point(55, 282);
            m_barTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(m_barBtnAdd),
                new LinkPersistInfo(m_barBtnRemove)});
            m_barTools.OptionsBar.AllowQuickCustomization = false;
            m_barTools.OptionsBar.DrawDragBorder = false;
            m_barTools.OptionsBar.UseWholeRow = true;
            m_barTools.StandaloneBarDockControl = standaloneBarDockControl1;
            m_barTools.Text = TS.Translate("Tools");
            // 
            // m_barBtnAdd
            // 
            m_barBtnAdd.Caption = TS.Translate("Add");
            m_barBtnAdd.Id = 0;
            m_barBtnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            m_barBtnAdd.ImageOptions.SvgImageSize = new Size(16, 16);
            m_barBtnAdd.Name = "btnAdd";
            m_barBtnAdd.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            m_barBtnAdd.ItemClick += new ItemClickEventHandler(btnAdd_ItemClick);
            // 
            // m_barBtnRemove
            // 
            m_barBtnRemove.Caption = TS.Translate("Remove");
            m_barBtnRemove.Id = 1;
            m_barBtnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            m_barBtnRemove.ImageOptions.SvgImageSize = new Size(16, 16);
            m_barBtnRemove.Name = "btnRemove";
            m_barBtnRemove.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            m_barBtnRemove.ItemClick += new ItemClickEventHandler(btnRemove_ItemClick);
            // 
            // standaloneBarDockControl1
            // 
            standaloneBarDockControl1.CausesValidation = false;
            standaloneBarDockControl1.Dock = DockStyle.Top;
            standaloneBarDockControl1.Location = new Point(0, 87);
            standaloneBarDockControl1.Manager = m_barManager;
            standaloneBarDockControl1.Margin = new System.Windows.Forms.Padding(4);
            standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            standaloneBarDockControl1.Size = new Size(1222, 38);
            standaloneBarDockControl1.Text = TS.Translate("standaloneBarDockControl1");
            // 
            // m_barSave
            // 
            m_barSave.BarName = "Custom 3";
            m_barSave.DockCol = 0;
            m_barSave.DockRow = 0;
            m_barSave.DockStyle = BarDockStyle.Top;
            m_barSave.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(m_barBtnSave)});
            m_barSave.OptionsBar.AllowQuickCustomization = false;
            m_barSave.OptionsBar.DrawDragBorder = false;
            m_barSave.OptionsBar.UseWholeRow = true;
            m_barSave.Text = TS.Translate("Custom 3");
            // 
            // m_barBtnSave
            // 
            m_barBtnSave.Caption = TS.Translate("Save Changes");
            m_barBtnSave.Id = 3;
            m_barBtnSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
            m_barBtnSave.Name = "barButtonItem1";
            m_barBtnSave.ItemClick += new ItemClickEventHandler(btnSave_ItemClick);
            // 
            // m_barDockControlTop
            // 
            m_barDockControlTop.CausesValidation = false;
            m_barDockControlTop.Dock = DockStyle.Top;
            m_barDockControlTop.Location = new Point(0, 0);
            m_barDockControlTop.Manager = m_barManager;
            m_barDockControlTop.Margin = new System.Windows.Forms.Padding(4);
            m_barDockControlTop.Size = new Size(1222, 34);
            // 
            // m_barDockControlBottom
            // 
            m_barDockControlBottom.CausesValidation = false;
            m_barDockControlBottom.Dock = DockStyle.Bottom;
            m_barDockControlBottom.Location = new Point(0, 607);
            m_barDockControlBottom.Manager = m_barManager;
            m_barDockControlBottom.Margin = new System.Windows.Forms.Padding(4);
            m_barDockControlBottom.Size = new Size(1222, 0);
            // 
            // m_barDockControlLeft
            // 
            m_barDockControlLeft.CausesValidation = false;
            m_barDockControlLeft.Dock = DockStyle.Left;
            m_barDockControlLeft.Location = new Point(0, 34);
            m_barDockControlLeft.Manager = m_barManager;
            m_barDockControlLeft.Margin = new System.Windows.Forms.Padding(4);
            m_barDockControlLeft.Size = new Size(0, 573);
            // 
            // m_barDockControlRight
            // 
            m_barDockControlRight.CausesValidation = false;
            m_barDockControlRight.Dock = DockStyle.Right;
            m_barDockControlRight.Location = new Point(1222, 34);
            m_barDockControlRight.Manager = m_barManager;
            m_barDockControlRight.Margin = new System.Windows.Forms.Padding(4);
            m_barDockControlRight.Size = new Size(0, 573);
            // 
            // m_barBtnMoveToNewPermG
            // 
            m_barBtnMoveToNewPermG.Caption = TS.Translate("Move To New Permission Group");
            m_barBtnMoveToNewPermG.Id = 2;
            m_barBtnMoveToNewPermG.ImageOptions.SvgImage = ImageResources.DBEdit_PermissionGroup;
            m_barBtnMoveToNewPermG.ImageOptions.SvgImageSize = new Size(16, 16);
            m_barBtnMoveToNewPermG.Name = "btnExtractPermissionGroup";
            m_barBtnMoveToNewPermG.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // m_chkArm
            // 
            m_chkArm.Location = new Point(134, 6);
            m_chkArm.Margin = new System.Windows.Forms.Padding(4);
            m_chkArm.MenuManager = m_barManager;
            m_chkArm.Name = "m_chkArm";
            m_chkArm.Properties.Caption = TS.Translate("Arm");
            m_chkArm.Size = new Size(112, 29);
            m_chkArm.TabIndex = 1;
            // 
            // m_chkCanAccessArea
            // 
            m_chkCanAccessArea.Location = new Point(134, 42);
            m_chkCanAccessArea.Margin = new System.Windows.Forms.Padding(4);
            m_chkCanAccessArea.MenuManager = m_barManager;
            m_chkCanAccessArea.Name = "m_chkCanAccessArea";
            m_chkCanAccessArea.Properties.Caption = TS.Translate("Grant Access to Area");
            m_chkCanAccessArea.Size = new Size(196, 29);
            m_chkCanAccessArea.TabIndex = 4;
            // 
            // m_lblAccessControl
            // 
            m_lblAccessControl.Location = new Point(4, 47);
            m_lblAccessControl.Margin = new System.Windows.Forms.Padding(4);
            m_lblAccessControl.Name = "lblAccessControl";
            m_lblAccessControl.Size = new Size(115, 19);
            m_lblAccessControl.TabIndex = 3;
            m_lblAccessControl.Text = TS.Translate("Access Control: ");
            // 
            // m_lblArmingOptions
            // 
            m_lblArmingOptions.Location = new Point(4, 9);
            m_lblArmingOptions.Margin = new System.Windows.Forms.Padding(4);
            m_lblArmingOptions.Name = "lblArmingOptions";
            m_lblArmingOptions.Size = new Size(64, 19);
            m_lblArmingOptions.TabIndex = 0;
            m_lblArmingOptions.Text = TS.Translate("Arming: ");
            // 
            // m_popupDoorQPairParams
            // 
            m_popupDoorQPairParams.AutoHeight = false;
            m_popupDoorQPairParams.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            m_popupDoorQPairParams.Name = "m_editDoorOptions";
            m_popupDoorQPairParams.PopupControl = m_popupDoorQPairParameters;
            m_popupDoorQPairParams.QueryResultValue += new QueryResultValueEventHandler(editDoorOptions_QueryResultValue);
            m_popupDoorQPairParams.QueryPopUp += new CancelEventHandler(editDoorOptions_QueryPopUp);
            // 
            // m_popupDoorQPairParameters
            // 
            m_popupDoorQPairParameters.Controls.Add(m_chkTwoBadgeControl);
            m_popupDoorQPairParameters.Controls.Add(m_chkDoorExit);
            m_popupDoorQPairParameters.Controls.Add(m_chkDoorEntry);
            m_popupDoorQPairParameters.Location = new Point(4, 389);
            m_popupDoorQPairParameters.Margin = new System.Windows.Forms.Padding(4);
            m_popupDoorQPairParameters.Name = "m_popupDoorQPairParameters";
            m_popupDoorQPairParameters.Size = new Size(242, 124);
            m_popupDoorQPairParameters.TabIndex = 19;
            // 
            // m_chkTwoBadgeControl
            // 
            m_chkTwoBadgeControl.Location = new Point(20, 76);
            m_chkTwoBadgeControl.Margin = new System.Windows.Forms.Padding(4);
            m_chkTwoBadgeControl.MenuManager = m_barManager;
            m_chkTwoBadgeControl.Name = "m_chkTwoBadgeControl";
            m_chkTwoBadgeControl.Properties.Caption = TS.Translate("2 Badge Control");
            m_chkTwoBadgeControl.Size = new Size(218, 29);
            m_chkTwoBadgeControl.TabIndex = 3;
            // 
            // m_chkDoorExit
            // 
            m_chkDoorExit.Location = new Point(20, 45);
            m_chkDoorExit.Margin = new System.Windows.Forms.Padding(4);
            m_chkDoorExit.MenuManager = m_barManager;
            m_chkDoorExit.Name = "m_chkDoorExit";
            m_chkDoorExit.Properties.Caption = TS.Translate("Permit Exit");
            m_chkDoorExit.Size = new Size(218, 29);
            m_chkDoorExit.TabIndex = 2;
            // 
            // m_chkDoorEntry
            // 
            m_chkDoorEntry.Location = new Point(20, 15);
            m_chkDoorEntry.Margin = new System.Windows.Forms.Padding(4);
            m_chkDoorEntry.MenuManager = m_barManager;
            m_chkDoorEntry.Name = "m_chkDoorEntry";
            m_chkDoorEntry.Properties.Caption = TS.Translate("Permit Entry");
            m_chkDoorEntry.Size = new Size(218, 29);
            m_chkDoorEntry.TabIndex = 1;
            // 
            // m_panel
            // 
            m_panel.Controls.Add(layoutControl1);
            m_panel.Dock = DockStyle.Top;
            m_panel.Location = new Point(0, 34);
            m_panel.Margin = new System.Windows.Forms.Padding(4);
            m_panel.Name = "pnlPrimPermissionGroup";
            m_panel.Size = new Size(1222, 53);
            m_panel.TabIndex = 14;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(m_irhyperlinkedit);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(2, 2);
            layoutControl1.Margin = new System.Windows.Forms.Padding(4);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(1218, 49);
            layoutControl1.TabIndex = 1;
            layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // m_irhyperlinkedit
            // 
            m_irhyperlinkedit.Location = new Point(196, 7);
            m_irhyperlinkedit.Margin = new System.Windows.Forms.Padding(4);
            m_irhyperlinkedit.MenuManager = m_barManager;
            m_irhyperlinkedit.Name = "irHyperlinkEdit1";
            m_irhyperlinkedit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Delete),
                new EditorButton()});
            m_irhyperlinkedit.Properties.ReadOnly = false;
            m_irhyperlinkedit.Properties.ButtonPressed += new ButtonPressedEventHandler(irHyperlinkEdit_ButtonPressed);
            m_irhyperlinkedit.Size = new Size(1015, 28);
            m_irhyperlinkedit.StyleController = layoutControl1;
            m_irhyperlinkedit.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem1});
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(1218, 49);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = m_irhyperlinkedit;
            layoutControlItem1.ControlAlignment = ContentAlignment.MiddleCenter;
            layoutControlItem1.CustomizationFormText = TS.Translate("Primary Permission Group");
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(1218, 49);
            layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 0);
            layoutControlItem1.Text = TS.Translate("Primary Permission Group");
            layoutControlItem1.TextSize = new Size(186, 19);
            // 
            // MultiSelectPermissionForm
            // 
            AutoScaleDimensions = new SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1222, 607);
            Controls.Add(m_popupDoorQPairParameters);
            Controls.Add(m_popupAreaQPairParams);
            Controls.Add(m_grid);
            Controls.Add(standaloneBarDockControl1);
            Controls.Add(m_panel);
            Controls.Add(m_barDockControlLeft);
            Controls.Add(m_barDockControlRight);
            Controls.Add(m_barDockControlBottom);
            Controls.Add(m_barDockControlTop);
            IconOptions.ShowIcon = false;
            Margin = new System.Windows.Forms.Padding(4);
            Name = "frmMultiSelectPermissionEdit";
            StartPosition = FormStartPosition.CenterParent;
            Text = TS.Translate("Editing Permissions for Multiple Items");
            FormClosing += new FormClosingEventHandler(Form_FormClosing);
            ((ISupportInitialize)m_grid).EndInit();
            ((ISupportInitialize)m_bindingSource).EndInit();
            ((ISupportInitialize)m_gridView).EndInit();
            ((ISupportInitialize)m_editAllowDeny).EndInit();
            ((ISupportInitialize)m_images).EndInit();
            ((ISupportInitialize)m_editEntityLink).EndInit();
            ((ISupportInitialize)m_editQualifierLink).EndInit();
            ((ISupportInitialize)m_editEntityState).EndInit();
            ((ISupportInitialize)m_editRemoveItem).EndInit();
            ((ISupportInitialize)m_editAreaOptions).EndInit();
            ((ISupportInitialize)m_popupAreaQPairParams).EndInit();
            m_popupAreaQPairParams.ResumeLayout(false);
            m_popupAreaQPairParams.PerformLayout();
            ((ISupportInitialize)m_chkDisarm.Properties).EndInit();
            ((ISupportInitialize)m_barManager).EndInit();
            ((ISupportInitialize)m_chkArm.Properties).EndInit();
            ((ISupportInitialize)m_chkCanAccessArea.Properties).EndInit();
            ((ISupportInitialize)m_popupDoorQPairParams).EndInit();
            ((ISupportInitialize)m_popupDoorQPairParameters).EndInit();
            m_popupDoorQPairParameters.ResumeLayout(false);
            ((ISupportInitialize)m_chkTwoBadgeControl.Properties).EndInit();
            ((ISupportInitialize)m_chkDoorExit.Properties).EndInit();
            ((ISupportInitialize)m_chkDoorEntry.Properties).EndInit();
            ((ISupportInitialize)m_panel).EndInit();
            m_panel.ResumeLayout(false);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)m_irhyperlinkedit.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The objects being edited. Save and AddNewQPair enumerate it again for every write and
        /// every added row.
        /// </summary>
        IEnumerable<DBObject> m_sourceUpdate;

        /// <summary>
        /// Caches the Is-column combo per entity type so each one is built only once.
        /// </summary>
        System.Collections.Generic.Dictionary<EntityType, RepositoryItemImageComboBox> m_entityStateEditMap = new Dictionary<EntityType, RepositoryItemImageComboBox>();

        // Gride Editors
        RepositoryItem m_locked = new RepositoryItem(); // Empty edit for locked
        /// <summary>
        /// The grid rows, bound through m_bindingSource. Rows leave it when they are removed and
        /// are rebuilt by LoadObjects.
        /// </summary>
        private BindingList<PermissionQPairWrapper> m_shown = new BindingList<PermissionQPairWrapper>();
        /// <summary>
        /// Rows removed from the grid. Their original permissions are deleted on the next Save.
        /// </summary>
        List<PermissionQPairWrapper> m_new = new List<PermissionQPairWrapper>();

        /// <summary>
        /// Set only while gridView_CellValueChanged spreads a value across the selection.
        /// </summary>
        bool m_isUpdatingMultiple = false;      

        private IContainer components;

        private GridControl m_grid;
        private GridView m_gridView;
        private GridColumn m_colAllowDeny;
        private RepositoryItemImageComboBox m_editAllowDeny;
        private GridColumn m_colWhat;
        private RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private GridColumn m_colOptions;
        private GridColumn m_colWhen;
        private RepositoryItemIRHyperlinkEdit m_editQualifierLink;
        private GridColumn m_colInvert;
        private RepositoryItemImageComboBox m_editEntityState;
        private GridColumn m_colTrash;
        private RepositoryItemHyperLinkEdit m_editRemoveItem;
        private RepositoryItemPopupContainerEdit m_editAreaOptions;
        private BarManager m_barManager;
        private Bar m_barTools;
        private BarButtonItem m_barBtnAdd;
        private BarButtonItem m_barBtnRemove;
        private Bar m_barSave;
        private BarButtonItem m_barBtnSave;
        private BarDockControl m_barDockControlTop;
        private BarDockControl m_barDockControlBottom;
        private BarDockControl m_barDockControlLeft;
        private BarDockControl m_barDockControlRight;
        private BarButtonItem m_barBtnMoveToNewPermG;
        private PopupContainerControl m_popupAreaQPairParams;
        private CheckEdit m_chkDisarm;
        private CheckEdit m_chkArm;
        private CheckEdit m_chkCanAccessArea;
        private LabelControl m_lblAccessControl;
        private LabelControl m_lblArmingOptions;
        private ImageCollection m_images;
        private GridColumn m_colCount;
        private BindingSource m_bindingSource;
        private PanelControl m_panel;
        

        // Primary Permission Group Stuff
        private StandaloneBarDockControl standaloneBarDockControl1;
        private LayoutControl layoutControl1;
        private IRHyperlinkEdit m_irhyperlinkedit;

        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;

        private RepositoryItemPopupContainerEdit m_popupDoorQPairParams;
        private PopupContainerControl m_popupDoorQPairParameters;
        private CheckEdit m_chkTwoBadgeControl;
        private CheckEdit m_chkDoorExit;
        private CheckEdit m_chkDoorEntry;
        /// <summary>
        /// True once the primary group picker has been used. It makes Save write the group and
        /// makes closing prompt.
        /// </summary>
        private bool m_primaryPermissionPickerChanged;
        private SplashScreenManager splashScreenManager1;

        // Constructor is at the buttom for ease :)
        public MultiSelectPermissionForm()
        {            
            // The combo items are added after InitializeComponent because the editors must exist
            // first.
            InitializeComponent();

            // Populate the edit lists
            m_editAllowDeny.Items.Add(new ImageComboBoxItem(TS.Translate("Allow"), false, 1));
            // Deny false shows Allow with image 1; true shows Deny with image 0.
            m_editAllowDeny.Items.Add(new ImageComboBoxItem(TS.Translate("Deny"), true, 0));

            // This is the Is-column editor for rows with no When target. False shows Valid and
            // true shows Invalid.
            m_editEntityState.Items.Add(new ImageComboBoxItem(TS.Translate("Valid"), false, 3));
            m_editEntityState.Items.Add(new ImageComboBoxItem(TS.Translate("Invalid"), true, 2));

            // Binding to m_shown makes later additions and removals on that list show up in the
            // grid.
            m_bindingSource.DataSource = m_shown;
        }
    }
}
