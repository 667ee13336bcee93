/*
 * Edits a bound list of QPair rows in a grid. Each row pairs a What entity with an optional When
 * qualifier, an Allow/Deny flag and an Is (Invert) state, and PermissionQPair rows also carry area
 * or door options that are edited in popup panels. Rows arrive through the DataSource property,
 * the Add button, or by drag and drop from entity collections or from another instance of this
 * control. Every new row is created from QpairType by reflection, so QpairType must be set before
 * any add. Grid events choose the editor for each row, build the Options and When text, colour
 * cells, and copy an edit to every selected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Collections;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.SharedTypes;
using System.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using DevExpress.XtraGrid.Columns;
namespace App.Schematics
{
    [System.ComponentModel.ComplexBindingPropertiesAttribute("DataSource")]
    public partial class QPairEditor : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// After InitializeComponent, fills the two default image combos. Allow maps to false and
        /// Deny to true because the column is bound to the Deny field. The image indices follow the
        /// key names set on m_images: 1 is the allow icon, 0 the deny icon, 3 the connected icon
        /// and 2 the disconnected icon. Valid and Invalid map Invert false and true in the same
        /// way.
        /// </summary>
        public QPairEditor()
        {
            InitializeComponent();
            m_editAllowDeny.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(TS.Translate("Allow"), false, 1));
            m_editAllowDeny.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(TS.Translate("Deny"), true, 0));
            m_editEntityState.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(TS.Translate("Valid"), false, 3));
            m_editEntityState.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(TS.Translate("Invalid"), true, 2));
        }
        
        /// <summary>
        /// Raised while OnValueChanged copies a value to the other selected rows, so that the
        /// CellValueChanged events caused by those writes return at once and do not start the copy
        /// again.
        /// </summary>
        private bool suppressEvents;
        /// <summary>
        /// Set by MouseDown only for a plain left click on a data row. MouseMove starts a drag only
        /// while this is non-null, and clears it once the drag has run.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo dragHitInfo; // Stores the hit info for drag-and-drop operations
        /// <summary>
        /// Passed as context to every FindEntityForm picker. Its Site, when it has one, seeds the
        /// site lookup for a new permission group.
        /// </summary>
        private DBObject parent;
        /// <summary>
        /// Concrete QPair subtype that Activator creates for each new row. It needs a public
        /// parameterless constructor, and drops from another grid also cast it to PermissionQPair.
        /// </summary>
        private Type qPairType;

        /// <summary>
        /// Optional; when it is set, OnMainViewRowCellStyle colours What cells by entity name.
        /// </summary>
        private IControlHighlighter highLighting;

        // Empty editor for the allow/deny cell of permission group rows
        private RepositoryItem m_editPermissionGroup = new RepositoryItem();

        // Instead of a single m_editEntityState, we build a dictionary:
        //    EntityType -> repositoryItemImageComboBox
        private Dictionary<EntityType, RepositoryItemImageComboBox> _entityStateRepositories = new Dictionary<EntityType, RepositoryItemImageComboBox>();

        public DBObject ParentEntity
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Must be set before rows are added through any path; a null type makes
        /// Activator.CreateInstance throw.
        /// </summary>
        public Type QpairType
        {
            get { return qPairType; }
            set { qPairType = value; }
        }

        /// <summary>
        /// The setter binds the list, then shows the start/end date menu items only when the list's
        /// first generic argument is ExpiringPermissionQpair or a subtype. The value must be
        /// non-null because GetType is called on it. A non-generic source such as an array has no
        /// generic arguments, so FirstOrDefault yields null, IsAssignableFrom(null) returns false,
        /// and the items are hidden.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         RefreshProperties(RefreshProperties.All), IRCategory("Data")]
        public object DataSource
        {
            get { return m_binding.DataSource; }
            set
            {
                m_binding.DataSource = value;

                m_gridView.BestFitColumns();

                if (typeof(ExpiringPermissionQpair).IsAssignableFrom((value.GetType().GetGenericArguments().FirstOrDefault())))
                {
                    btnSetStartEndDate.Visibility = BarItemVisibility.Always;
                    btnRemoveStartEndDate.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    btnSetStartEndDate.Visibility = BarItemVisibility.Never;
                    btnRemoveStartEndDate.Visibility = BarItemVisibility.Never;
                }
            }
        }

        #region


        /// <summary>
        /// Handles buttons on the What hyperlink editor. Plus opens a single-object picker for the
        /// property behind the focused column, and Delete clears the value. CloseEditor posts the
        /// new value into the row, and the columns are then refitted for the changed text.
        /// </summary>
        private void dropEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var editor = (DevExpress.XtraEditors.ButtonEdit)sender;

            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
            {
                // The property descriptor of the focused column tells the picker which kind of
                // object to offer.
                var prop = m_gridView.DataController.Columns[m_gridView.FocusedColumn.FieldName].PropertyDescriptor;
                ControllerBase controller = null;

                if (m_gridView.FocusedColumn == colWhen)
                {
                    // When the When column is focused and the current row's What belongs to a
                    // controller, the picker is narrowed to that controller; otherwise it gets
                    // null.
                    if ((m_binding.Current as QPair).What is IControllerEntity ice)
                    {
                        controller = ice.Controller;
                    }
                }

                if (FindEntityForm.SelectObject(prop, out object result, ParentEntity, controller, 0, null, FindEntityForm.CategoryLoadMode.Combined))
                {
                    editor.EditValue = result;
                    m_gridView.CloseEditor();
                }
            }

            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                editor.EditValue = null;
                m_gridView.CloseEditor();
            }

            m_gridView.BestFitColumns();
        }

        /// <summary>
        /// Deletes the focused row, which is the row whose trash cell was clicked. Handled stops
        /// the hyperlink editor from running its own open-link action.
        /// </summary>
        private void OnTrashCan(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            m_gridView.DeleteRow(m_gridView.FocusedRowHandle);

            e.Handled = true;
        }

        /// <summary>
        /// Bulk edit: with two or more rows selected, the changed value is written into the same
        /// column of every selected row, the edited row included. For example, with three rows
        /// selected, switching one row to Deny sets Deny to true on all three. With a single
        /// selected row nothing extra happens.
        /// </summary>
        private void OnValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }

            var selected = m_gridView.GetSelectedRows();

            if (selected.Length < 2)
            {
                return;
            }

            suppressEvents = true;
            foreach (var row in selected)
            {
                m_gridView.SetRowCellValue(row, e.Column, e.Value);
            }
            suppressEvents = false;
        }

        /// <summary>
        /// The entity must be an Entity, or the cast throws. validateqpair runs before the Add, so
        /// the row enters the list with its default options already set.
        /// </summary>
        private void AddNewQpair(object entity)
        {
            var newQpair = (QPair)Activator.CreateInstance(QpairType);
            newQpair.What = (Entity)entity;
            validateqpair(newQpair);
            m_binding.Add(newQpair);
        }

        /// <summary>
        /// Opens a multi-select picker typed by the What column's property and adds one row per
        /// chosen entity. If the picker is cancelled, no row is added and the layout is left
        /// unchanged.
        /// </summary>
        private void AddNewQpairs()
        {
            object[] selectedEntities;
            var prop = m_gridView.DataController.Columns[colWhat.FieldName].PropertyDescriptor;

            if (FindEntityForm.SelectObjects(prop, out selectedEntities, ParentEntity, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                foreach (var entity in selectedEntities)
                {
                    AddNewQpair(entity);
                }

                Focus();
                m_gridView.BestFitColumns();
            }
        }

        /// <summary>
        /// Rows created by the grid's own new-row handling get the same concrete QpairType as rows
        /// made by AddNewQpair, not the QPair type bound in InitializeComponent.
        /// </summary>
        private void m_binding_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = Activator.CreateInstance(QpairType);
        }

        /// <summary>
        /// Opens the editor of the focused cell after each selection change, unless one is already
        /// open.
        /// </summary>
        private void m_gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (!m_gridView.IsEditing)
            {
                m_gridView.ShowEditor();
            }
        }

        private void onAdd(object sender, ItemClickEventArgs e)
        {
            AddNewQpairs();
        }

        /// <summary>
        /// Deletes all selected rows, then closes any cell editor that is still open.
        /// </summary>
        private void onRemove(object sender, ItemClickEventArgs e)
        {
            m_gridView.DeleteSelectedRows();
            m_gridView.CloseEditor();
        }


        /// <summary>
        /// Sets defaults for a new PermissionQPair. Entities with area options get Arm and Disarm
        /// on, and entities with door options get entry, exit and two-badge control on. GrantAccess
        /// is left as the type sets it, and rows that are not permission pairs are not changed.
        /// </summary>
        private void validateqpair(QPair newQpair)
        {
            if (!(newQpair is PermissionQPair permQpair))
            {
                return;
            }

            // If AreaOptions is flagged -> set Arm/Disarm to true
            if (CheckIfQpairHasAreaOptions(permQpair))
            {
                permQpair.Arm = true;
                permQpair.Disarm = true;
            }

            // If DoorOptions is flagged -> set DoorEntryPermitted / DoorExitPermitted / TwoBadgeControl to true
            if (CheckIfQpairHasDoorOptions(permQpair))
            {
                permQpair.DoorEntryPermitted = true;
                permQpair.DoorExitPermitted = true;
                permQpair.TwoBadgeControl = true;
            }
        }

        /// <summary>
        /// Uses an as-cast, so a row that is not a PermissionQPair returns false instead of
        /// throwing.
        /// </summary>
        private bool CheckIfQpairHasAreaOptions(QPair newQpair)
        {
            PermissionQPair permQpair = newQpair as PermissionQPair;
            return permQpair != null && permQpair.HasAreaOptions();
        }

        private bool CheckIfQpairHasDoorOptions(QPair newQpair)
        {
            PermissionQPair permQpair = newQpair as PermissionQPair;
            return permQpair != null && permQpair.HasDoorOptions();
        }

        /// <summary>
        /// Assign the correct repository item for the custom cell edit.
        /// </summary>
        private void ctlEditQPair_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Only PermissionQPair rows get per-cell editors; other rows keep the editors set on
            // the columns.
            var qpair = m_gridView.GetRow(e.RowHandle) as PermissionQPair;
            if (qpair == null) { return; }

            // A row with area options gets the area popup even if it also has door options. A row
            // with neither keeps the Options column's default editor.
            if (colOptions == e.Column)
            {
                if (qpair.HasAreaOptions())
                {
                    e.RepositoryItem = m_editAreaOptions;
                }
                else if (qpair.HasDoorOptions())
                {
                    e.RepositoryItem = m_editDoorOptions;
                }
            }
            else if (colAllowDeny == e.Column && qpair.What is PermissionGroup)
            {
                // Permission group rows get an empty RepositoryItem, so no Allow/Deny combo
                // appears for them.
                e.RepositoryItem = m_editPermissionGroup;
            }

            else if (colInvert == e.Column)
            {
                // For the Is column, a combo is built for each EntityType of When and cached, so
                // every row with the same type shares one editor. Rows without a When use the
                // Valid/Invalid editor from the constructor.
                if (qpair.When != null)
                {
                    // The EntityType of this row's When
                    EntityType entityType = qpair.When.getEntityType();

                    // Check if we already built a repository item for that EntityType
                    RepositoryItemImageComboBox foundRepo;
                    if (!_entityStateRepositories.TryGetValue(entityType, out foundRepo))
                    {
                        // If not found, build a new repository item for that entity type
                        foundRepo = new RepositoryItemImageComboBox
                        {
                            SmallImages = m_images
                        };
                        // Invert false shows the state name for true with the connected image, and
                        // Invert true shows the name for false with the disconnected image,
                        // matching Valid and Invalid in the constructor.
                        foundRepo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EntityStateMap.GetStateName(entityType, true), false, 3));
                        foundRepo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EntityStateMap.GetStateName(entityType, false), true, 2));

                        // Store it in the dictionary so we can reuse it for other rows with the same EntityType
                        _entityStateRepositories.Add(entityType, foundRepo);
                    }

                    // Assign it to the cell’s repository
                    e.RepositoryItem = foundRepo;
                }
                else
                {
                    // Without a When, fall back to the default valid/invalid editor
                    e.RepositoryItem = m_editEntityState;
                }
            }


        }

        /// <summary>
        /// Handles the "QueryResultValue" event of the <see cref="m_editAreaOptions"/> control.
        /// </summary>
        private void m_editAreaOptions_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            // The three checkboxes belong to one panel shared by all rows. When the popup closes,
            // their state is written straight onto the focused row object, and e.Value is not set.
            // The Options text is rebuilt by OnMainViewCustomUnboundColumnData, and the columns
            // are refitted because its length can change.
            var qpair = m_gridView.GetRow(m_gridView.FocusedRowHandle) as PermissionQPair;
            if (qpair == null)
            {
                return;
            }

            qpair.Arm = m_chkArm.Checked;
            qpair.Disarm = m_chkDisarm.Checked;
            qpair.GrantAccess = m_chkCanAccessArea.Checked;

            m_gridView.BestFitColumns();
        }

        /// <summary>
        /// Loads the focused row's flags into the shared checkboxes before the popup opens. Without
        /// this, the panel would still show the last row that was edited.
        /// </summary>
        private void m_editAreaOptions_QueryPopUp(object sender, CancelEventArgs e)
        {
            var qpair = m_gridView.GetRow(m_gridView.FocusedRowHandle) as PermissionQPair;
            if (qpair == null)
            {
                return;
            }

            m_chkArm.Checked = qpair.Arm;
            m_chkDisarm.Checked = qpair.Disarm;
            m_chkCanAccessArea.Checked = qpair.GrantAccess;
        }

        /// <summary>
        /// Door version of the area write-back: entry, exit and two-badge go onto the focused row
        /// when the popup closes.
        /// </summary>
        private void m_editDoorOptions_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            var qpair = m_gridView.GetRow(m_gridView.FocusedRowHandle) as PermissionQPair;
            if (qpair == null)
            {
                return;
            }

            qpair.DoorEntryPermitted = m_chkDoorEntry.Checked;
            qpair.DoorExitPermitted = m_chkDoorExit.Checked;
            qpair.TwoBadgeControl = m_chk2BadgeControl.Checked;
        }

        /// <summary>
        /// Loads the focused row's door flags into the shared door checkboxes before that popup
        /// opens.
        /// </summary>
        private void m_editDoorOptions_QueryPopUp(object sender, CancelEventArgs e)
        {
            var qpair = m_gridView.GetRow(m_gridView.FocusedRowHandle) as PermissionQPair;
            if (qpair == null)
            {
                return;
            }

            m_chkDoorEntry.Checked = qpair.DoorEntryPermitted;
            m_chkDoorExit.Checked = qpair.DoorExitPermitted;
            m_chk2BadgeControl.Checked = qpair.TwoBadgeControl;
        }

        /// <summary>
        /// Supplies the text of the unbound Options column. Area options are checked before door
        /// options, and a row with neither gets no value. For example, Arm on, Disarm off and
        /// GrantAccess on gives "Arm, Door-Access", both arming flags on gives "Control", and all
        /// three off gives "None Selected".
        /// </summary>
        private void OnMainViewCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column != colOptions)
            {
                return;
            }

            var qpair = e.Row as PermissionQPair;
            if (qpair == null) return;

            if (CheckIfQpairHasAreaOptions(qpair))
            {
                string str = "";

                if (qpair.Arm && qpair.Disarm)
                {
                    str = TS.Translate("Control");
                }
                else if (qpair.Arm)
                {
                    str = TS.Translate("Arm");
                }
                else if (qpair.Disarm)
                {
                    str = TS.Translate("Disarm");
                }

                if (qpair.GrantAccess)
                {
                    if (str.Length > 0)
                    {
                        str = str + ", ";
                    }
                    str = str + TS.Translate("Door-Access");
                }

                if (str.Length > 0)
                {
                    e.Value = str;
                }
                else
                {
                    e.Value = TS.Translate("None Selected");
                }
            }
            else if (CheckIfQpairHasDoorOptions(qpair))
            {
                e.Value = FormatDoorAccess(qpair.DoorEntryPermitted, qpair.DoorExitPermitted, qpair.TwoBadgeControl);
            }
        }

        /// <summary>
        /// Equal entry and exit flags give "Entry / Exit" or "No Access"; unequal flags give "Entry
        /// only" or "Exit only". The two-badge suffix is appended only when twoBadge is false. For
        /// example, (true, false, false) gives "Entry only No 2-Badge control", since the suffix
        /// text starts with its own space.
        /// </summary>
        public static string FormatDoorAccess(bool entry, bool exit, bool twoBadge)
        {
            string str;

            if (entry == exit)
            {
                str = entry ? TS.Translate("Entry / Exit") : TS.Translate("No Access");
            }
            else
            {
                str = entry ? TS.Translate("Entry only") : TS.Translate("Exit only");
            }

            if (!twoBadge)
            {
                str = str + TS.Translate(" No 2-Badge control");
            }

            return str;
        }

        private void m_gridView_RowStyle(object sender, RowStyleEventArgs e) { }

        public IControlHighlighter HighLighting
        {
            get
            {
                return highLighting;
            }
            set
            {
                highLighting = value;
            }
        }

        /// <summary>
        /// Handles row cell styling (e.g. background color, bold text) for the grid.
        /// </summary>
        private void OnMainViewRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Do nothing for the trash can column
            if (colTrash == e.Column) { return; }

            // Get the underlying data row as a QPair
            var qpair = m_gridView.GetRow(e.RowHandle) as QPair;
            // Rows that are not QPair objects keep the grid's default appearance.
            if (qpair == null) { return; }

            // If this is the ENTITY column
            if (colWhat == e.Column)
            {
                // The same colour goes into BackColor and BackColor2, so any gradient is drawn
                // flat. An exception from GetColorPair or from a row whose What is null leaves the
                // cell in its default colours.
                if (HighLighting != null)
                {
                    try
                    {
                        var newColors = HighLighting.GetColorPair(qpair.What.Name);
                        if (newColors != null)
                        {
                            e.Appearance.BackColor = newColors.Item1;
                            e.Appearance.BackColor2 = newColors.Item1;
                        }
                    }
                    catch (Exception ex)
                    {
                        var x = ex.Message;
                    }
                }
            }

            // If this is the WHEN (qualifier) column
            else if (colWhen == e.Column)
            {
                // We are dealing with ExpiringPermissionQpair objects
                var expiringQpair = qpair as ExpiringPermissionQpair;
                // Only expiring pairs with a start or end time are coloured. Red means the range
                // has expired or has not started yet, and orange means the range is currently in
                // effect. A null status colour falls back to Transparent.
                if (expiringQpair == null || !expiringQpair.HasStartOrEndTime())
                {
                    // No expiring qpair, or no start or end defined -> no highlight
                    e.Appearance.BackColor = Color.Transparent;
                    return;
                }

                if (expiringQpair.IsExpiredOrNotStarted())
                {
                    e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Red, e.Appearance.ForeColor) ?? Color.Transparent;
                }
                else
                {
                    e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Orange, e.Appearance.ForeColor) ?? Color.Transparent;
                }
            }
            // If this is the OPTIONS column
            else if (colOptions == e.Column && qpair is PermissionQPair)
            {
                var permQpair = qpair as PermissionQPair;
                var showAsInvalid = false;

                // The Options cell is drawn as invalid, with red text on light yellow, when an
                // area row has none of Arm, Disarm or GrantAccess set, or a door row has neither
                // entry nor exit set. Two-badge control alone does not count as access.
                if (CheckIfQpairHasAreaOptions(permQpair) && !permQpair.Arm
                                                         && !permQpair.Disarm
                                                         && !permQpair.GrantAccess)
                {
                    showAsInvalid = true;
                }

                if (CheckIfQpairHasDoorOptions(permQpair)
                    && !permQpair.DoorEntryPermitted
                    && !permQpair.DoorExitPermitted)
                {
                    showAsInvalid = true;
                }

                if (showAsInvalid)
                {
                    e.Appearance.BackColor = Color.LightYellow;
                    e.Appearance.ForeColor = Color.Red;
                }
            }
            else if (e.Column == colAllowDeny && qpair is UserPermission)
            {
                // User permissions with ManagedByActiveDirectory set get the Fuscia status colour
                // in the Allow/Deny cell; all other user permissions are cleared to Transparent.
                if (((UserPermission)qpair).ManagedByActiveDirectory == true)
                {

                    e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Fuscia, e.Appearance.ForeColor) ?? Color.Transparent;

                }
                else
                {
                    e.Appearance.BackColor = Color.Transparent;
                }

            }
        }

        /// <summary>
        /// Records the press as a possible drag start, but only for a plain left click on a data
        /// row; negative handles exclude special rows. Any held modifier key returns early, so Ctrl
        /// and Shift clicks only change the selection.
        /// </summary>
        private void m_gridView_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            dragHitInfo = null;

            GridHitInfo hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));

            // If CTRL or SHIFT is being held, do not handle the event
            if (Control.ModifierKeys != Keys.None)
            {
                return;
            }

            // If we have clicked a row and is a left mouse button being held
            if (e.Button == MouseButtons.Left && hitInfo.RowHandle >= 0)
            {
                dragHitInfo = hitInfo;
            }
        }

        /// <summary>
        /// A drag starts only once the pointer leaves the system drag rectangle centred on the
        /// press point. For example, with a 4 by 4 drag size and a press at (100, 50), the
        /// rectangle covers x 98 to 101, so a move to (103, 50) starts the drag. DoDragDrop blocks
        /// until the drop ends, after which the hit info is cleared.
        /// </summary>
        private void m_gridView_MouseMove(object sender, MouseEventArgs e)
        {
            GridView view = (GridView)sender;

            if (dragHitInfo == null || e.Button != MouseButtons.Left)
            {
                return;
            }

            Size dragSize = SystemInformation.DragSize;
            Rectangle dragRect = new Rectangle(
                new Point(dragHitInfo.HitPoint.X - (dragSize.Width / 2), dragHitInfo.HitPoint.Y - (dragSize.Height / 2)),
                dragSize);

            if (dragRect.Contains(new Point(e.X, e.Y)))
            {
                return;
            }

            // The payload carries the selected pairs and this grid, so OnDragOver and OnDragDrop
            // can refuse a drop back onto the same grid.
            var dragItem = new PermissionPairView(getSelectedQpairs(), this.m_grid);
            // Perform the DragDrop operation with all the allowed effects
            view.GridControl.DoDragDrop(dragItem, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);

            dragHitInfo = null; // Reset after drag
            // Marks the mouse event as handled so the grid does not also process this move after
            // the drag.
            DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
        }

        private List<PermissionQPair> getSelectedQpairs()
        {
            // A selected row that is not a PermissionQPair becomes a null entry, which OnDragDrop
            // skips.
            return m_gridView.GetSelectedRows().Select(i => m_gridView.GetRow(i) as PermissionQPair).ToList();
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // A drop is allowed only as Copy, in two cases. The first is an entity collection drag
            // with at least one item type that is not a User. The second is a pair drag that comes
            // from a different grid.
            e.Effect = DragDropEffects.None; // Default: no drop allowed

            if (e.Data.GetData(typeof(IXLAVO.Integriti.Client.DBObjectCollectionDragObject)) is IXLAVO.Integriti.Client.DBObjectCollectionDragObject dragData)
            {
                // Allow dropping if any dragged item is not a user
                if (dragData.ItemTypes.Any(t => !typeof(IXLAVO.Integriti.DbObjects.User).IsAssignableFrom(t)))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }

            // If this is a drag between our two grids, allow the add operation to happen
            if (e.Data.GetData(typeof(PermissionPairView)) is PermissionPairView otherGridDragData && otherGridDragData.SourceGrid != this.m_grid)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// The two branches are independent. Dropped entities go through AddNewQpair, with Users
        /// skipped, so they get the default options. Pairs from another grid are cloned into the
        /// QpairType type and keep their source options; the source rows are left where they are.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(IXLAVO.Integriti.Client.DBObjectCollectionDragObject)) is IXLAVO.Integriti.Client.DBObjectCollectionDragObject egoitem)
            {
                foreach (var x in egoitem.Items.OfType<Entity>())
                {
                    if (!(x is User))
                    {
                        AddNewQpair(x);
                    }
                }

                Focus();

            }

            if (e.Data.GetData(typeof(PermissionPairView)) is PermissionPairView otherGridDragData && otherGridDragData.SourceGrid != this.m_grid)
            {


                foreach (var qpair in otherGridDragData.QPairs)
                {
                    if (qpair != null)
                    {
                        var newQpair = this.GetCorrectQpairCopy<PermissionQPair>(qpair, QpairType);
                        m_binding.Add(newQpair);

                    }
                }
                Focus();

            }
        }

        /// <summary>
        /// Creates an instance of the target type and copies the original's values into it with
        /// CloneFrom. The cast throws if qPairType2 does not derive from TQPair.
        /// </summary>
        private TQPair GetCorrectQpairCopy<TQPair>(PermissionQPair originalQpair, Type qPairType2) where TQPair : PermissionQPair
        {
            var newQpair = (TQPair)Activator.CreateInstance(qPairType2);
            newQpair.CloneFrom(originalQpair);
            return newQpair;
        }

        /// <summary>
        /// Moves the selected pairs into a new permission group. An empty or cancelled name leaves
        /// everything unchanged. The group is saved before the selected rows are deleted, so an
        /// exception from SaveEntity leaves the grid as it was. The removed rows are then replaced
        /// by a single row whose What is the new group.
        /// </summary>
        private void onContextMenu_MoveToNewPermissionGroup(object sender, ItemClickEventArgs e)
        {
            List<PermissionQPair> selectedQPairs = this.getSelectedQpairs();

            if (selectedQPairs.Count == 0) { return; }

            string name = TextEntryDialog.Prompt("New Permission Group Name", "Permission Group Name", null);

            if (!string.IsNullOrEmpty(name))
            {
                var group = new PermissionGroup();
                group.Site = ClientContext.ClientSession.Services.UtilityServices
                                .GetHighestSiteWithCreatePermissions(typeof(PermissionGroup), (ParentEntity as AbstractIntegritiObject)?.Site?.ID ?? 1, group.ID);
                // The group number keeps the low 32 bits of the key returned for the site's
                // partition.
                group.Number = (int)((long)ClientContext.ClientSession.DataServices.GetObjectByKey((ushort)group.Site.PartitionID, typeof(PermissionGroup)) & 0xFFFFFFFF);
                group.Name = name;

                foreach (var origQPair in selectedQPairs)
                {
                    group.Permissions.Add(this.GetCorrectQpairCopy<PermissionGroupPermission>(origQPair, typeof(PermissionGroupPermission)));
                }

                ClientContext.ClientSession.DataServices.SaveEntity(group);
                m_gridView.DeleteSelectedRows();

                this.AddNewQpair(group);

            }
        }


        /// <summary>
        /// A right click on a data cell opens the context menu at the cursor. Clicks on headers or
        /// empty space open nothing.
        /// </summary>
        private void OnMainViewMouseUp(object sender, MouseEventArgs e)
        {
            GridHitInfo info;
            info = m_gridView.CalcHitInfo(e.Location);

            if (e.Button == MouseButtons.Right && info.InRowCell && info.RowHandle >= 0)
            {
                m_contextMenu.ShowPopup(Control.MousePosition);
            }
        }

        /// <summary>
        /// Hides best-fit, column chooser and remove-column entries from the column header menu;
        /// other menu types are left alone.
        /// </summary>
        private void OnMainViewPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
            {
                DevExpress.XtraGrid.Menu.GridViewColumnMenu menu = e.Menu as DevExpress.XtraGrid.Menu.GridViewColumnMenu;
                for (int i = 0; i < menu.Items.Count; i++)
                {
                    DevExpress.Utils.Menu.DXMenuItem it = menu.Items[i];
                    if (it.Tag.Equals(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit) ||
                        it.Tag.Equals(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFitAllColumns) ||
                        it.Tag.Equals(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnColumnCustomization) ||
                        it.Tag.Equals(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnRemoveColumn))
                        it.Visible = false;
                }
            }
        }

        /// <summary>
        /// Shows the When text for the When column.
        /// </summary>
        private void OnMainViewCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (colWhen == e.Column)
            {
                // The list-source index is turned into a row handle to fetch the row object. The
                // text comes from CreateWhenText and not from the cell value, because it also
                // shows the date range.
                QPair qpair = (this.m_gridView.GetRow(m_gridView.GetRowHandle(e.ListSourceRowIndex)) as QPair);

                e.DisplayText = CreateWhenText(qpair);
            }
        }

        /// <summary>
        /// Shows the When text of the focused row in the When editor.
        /// </summary>
        private void m_editQualifierLink_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // The editor only appears in the focused cell, so the focused row is the one it shows.
            QPair qpair = (this.m_gridView.GetRow(m_gridView.FocusedRowHandle) as QPair);

            e.DisplayText = CreateWhenText(qpair);
        }

        /// <summary>
        /// Builds the When text. With no When and no dates the text is "Always". With a When and no
        /// dates it is the name followed by "(Always)". When dates are set, the suffix is the
        /// description of the range kind, worked out from the start, expiry and site default hours.
        /// For example, When "X" with no dates gives "X (Always)".
        /// </summary>
        private string CreateWhenText(QPair qpair)
        {

            ExpiringPermissionQpair expiringQpair = qpair as ExpiringPermissionQpair;
            string descr = TS.Translate("Always");
            if (expiringQpair != null && expiringQpair.HasStartOrEndTime())
            {
                var siteDefaults = ActionHelpers.GetSiteDefaults();
                descr = EnumDescriptionTypeConverter.GetEnumDescription(DateTimeRangeForm.GetRangeKind(expiringQpair.StartDateTime, expiringQpair.ExpiryDateTime,
                    siteDefaults.SiteStartTime, siteDefaults.SiteEndTime));
            }

            return qpair?.When != null ? qpair.When.Name + (string.IsNullOrWhiteSpace(descr) ? "" : $" ({descr})") : descr;
        }


        /// <summary>
        /// Refreshes the checked state of the dropdown items for the focused row, then opens the
        /// dropdown just below the When editor.
        /// </summary>
        private void whenSelect_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var editor = sender as IRHyperlinkEdit;

            object focusedRow = m_gridView.GetFocusedRow();
            QPair qpair = focusedRow as QPair;

            // show options
            UpdateCurrentWhenDropDown(qpair);

            // show below editor
            var clickPoint = editor.PointToScreen(Point.Empty);
            m_whenDropdown.ShowPopup(new Point(clickPoint.X, clickPoint.Y + editor.Size.Height));
        }

        private void UpdateCurrentWhenDropDown(QPair qgp)
        {
            ExpiringPermissionQpair expiringQpair = qgp as ExpiringPermissionQpair;
            // Always is checked only when there is neither a When nor a range; the other two items
            // are checked independently. For example, a row with both a When and a range has
            // Choose When and Set Start/End checked, and Always unchecked.
            btnAlways.Down = !(qgp?.When != null || (expiringQpair != null && expiringQpair.HasStartOrEndTime()));
            btnSetQualifier.Down = qgp?.When != null;
            btnSetStartEndDate.Down = expiringQpair != null && expiringQpair.HasStartOrEndTime();
        }

        /// <summary>
        /// Clears both the When and any start/end range. DateTimeOffset.MinValue is the value
        /// OnRemoveStartEndTime also writes to clear a range. The cell is refreshed because the row
        /// object was changed directly, not through the grid.
        /// </summary>
        private void onContextMenu_DoubleClickSetWhenAlways(object sender, ItemClickEventArgs e)
        {
            var focusedRow = m_gridView.GetFocusedRow() as QPair;
            focusedRow.When = null;
            var startEndQpair = m_gridView.GetFocusedRow() as ExpiringPermissionQpair;
            if (startEndQpair != null)
            {
                startEndQpair.StartDateTime = DateTimeOffset.MinValue;
                startEndQpair.ExpiryDateTime = DateTimeOffset.MinValue;
            }

            m_gridView.CloseEditor();
            m_gridView.RefreshRowCell(m_gridView.FocusedRowHandle, colWhen);
        }

        private void onContextMenu_DoubleClickSetWhen(object sender, ItemClickEventArgs e)
        {
            QPair focusedRow = m_gridView.GetFocusedRow() as QPair;

            // The dropdown is opened from the When editor, so the focused column is normally When.
            // That gives the picker the When property and, as in dropEdit_ButtonPressed, the
            // controller of the row's What.
            var prop = m_gridView.DataController.Columns[m_gridView.FocusedColumn.FieldName].PropertyDescriptor;

            ControllerBase controller = null;
            if (m_gridView.FocusedColumn == colWhen)
            {
                if ((m_binding.Current as QPair).What is IControllerEntity ice)
                {
                    controller = ice.Controller;
                }
            }

            if (FindEntityForm.SelectObject(prop, out object result, ParentEntity, controller, 0, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                // A picked object that is not an Entity is stored as null.
                focusedRow.When = result as Entity;
                m_gridView.CloseEditor();
            }

            m_gridView.RefreshRowCell(m_gridView.FocusedRowHandle, colWhen);
        }

        /// <summary>
        /// Removes only the qualifier; any start/end range stays in place.
        /// </summary>
        private void onContextMenu_DoubleClickRemoveWhen(object sender, ItemClickEventArgs e)
        {
            QPair focusedRow = m_gridView.GetFocusedRow() as QPair;
            focusedRow.When = null;
            m_gridView.CloseEditor();
            m_gridView.RefreshRowCell(m_gridView.FocusedRowHandle, colWhen);
        }

        /// <summary>
        /// Event <see cref="OnEditStartEndTime"/> triggered by clicking the OnEditStartEndTime Button
        /// </summary>
        private void OnEditStartEndTime(object sender, ItemClickEventArgs e)
        {
            // Only expiring pairs have a range. The dialog is modal, owned by this control's form,
            // and only an OK result writes the new start and end.
            var qpair = m_gridView.GetFocusedRow() as ExpiringPermissionQpair;
            if (qpair == null)
            {
                return;
            }

            using (var frm = new DateTimeRangeForm(qpair.StartDateTime, qpair.ExpiryDateTime))
            {
                if (frm.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    qpair.StartDateTime = frm.SelectedStart;
                    qpair.ExpiryDateTime = frm.SelectedEnd;
                }
            }

            m_gridView.CloseEditor();


        }

        private void OnRemoveStartEndTime(object sender, ItemClickEventArgs e)
        {
            var qpair = m_gridView.GetFocusedRow() as ExpiringPermissionQpair;
            if (qpair == null)
            {
                return;
            }


            // MinValue in both fields clears the range, and the When text then shows the
            // range-free description.
            qpair.StartDateTime = DateTimeOffset.MinValue;
            qpair.ExpiryDateTime = DateTimeOffset.MinValue;

            m_gridView.CloseEditor();
        }
        #endregion

        #region Sorting

        /// <summary>
        /// Called when the user sorts a column, based on <see cref="colWhat"/>
        /// </summary>
        private void OnMainViewCustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            // Custom comparison for the What column only. Same-type entities compare by ToString,
            // and different types compare by EntityType; two null Whats count as the same type and
            // compare equal. The operands are passed as row2, row1. If an exception occurs,
            // Handled stays false, so the grid uses its default comparison.
            try
            {
                // ONLY customize the sort for this column; do not interfere in the others
                if (e.Column != colWhat)
                {
                    return;
                }

                // Each row is a QPair; the 'What' property is an Entity
                QPair row1 = e.RowObject1 as QPair;
                QPair row2 = e.RowObject2 as QPair;

                if (row1 == null || row2 == null)
                {
                    return;
                }

                // Entities of the same type are sorted by their string
                if (row1.What?.getEntityType() == row2.What?.getEntityType())
                {
                    e.Result = Comparer.Default.Compare(row2.What?.ToString(), row1.What?.ToString());
                }
                else
                {
                    // Entities of different types are sorted by their EntityType
                    e.Result = Comparer.Default.Compare(row2.What?.getEntityType(), row1.What?.getEntityType());
                }

                // Mark handled so the grid does NOT do its default sorting logic
                e.Handled = true;
            }
            catch { }
        }

        private void MoveUp(object sender, EventArgs e)
        {
            // Uses the data-source index, so the move follows the order of the bound list, not the
            // display order.
            var index = m_gridView.GetFocusedDataSourceRowIndex();
            if (index > 0) // Ensure it's not the first item
            {
                MoveItem(index, index - 1);
            }
        }

        private void MoveDown(object sender, EventArgs e)
        {
            var index = m_gridView.GetFocusedDataSourceRowIndex();
            // With no focused row the index is -1, which passes this check; MoveItem then rejects
            // the -1 index.
            if (index < m_binding.Count - 1)
            {
                MoveItem(index, index + 1);
            }
        }

        private void MoveItem(int oldIndex, int newIndex)
        {
            // Negative indices are rejected, which covers having no focused row.
            if (oldIndex < 0 || newIndex < 0)
            {
                return;
            }

            // Removing the item and inserting it again reorders the bound list. For example,
            // moving index 1 up in [A, B, C] gives [A, C] and then [B, A, C]. Moving index 1 down
            // gives [A, C] and then [A, C, B].
            var selectedItem = m_binding[oldIndex];

            // Remove and reinsert at the new position
            this.m_binding.RemoveAt(oldIndex);
            this.m_binding.Insert(newIndex, selectedItem);

            // Keep the binding position in sync with the row shown in the grid.
            m_binding.Position = newIndex;
        }

        #endregion
    }


}
