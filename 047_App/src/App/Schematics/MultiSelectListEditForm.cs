/*
 * Edits several list entities that share one item type as a single merged list. LoadLists builds
 * one grid row per distinct entity ID. Each row records which of the lists hold that entity. Rows
 * removed from the grid are kept aside until Save. Save then writes the removals, swaps and
 * additions into each list's Items, saves the objects from the Advanced tab, and saves the lists
 * on a background thread behind a modal progress dialog. When that finishes, it reloads from the
 * lists. Closing the form asks to save if grid changes are pending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data.Extensions;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.Util.Translation;
using TS = IXLAVO.Util.TS;

namespace App.Schematics {
    public class MultiSelectListEditForm : XtraForm {
        /// <summary>
        /// Set while CellValueChanged copies a value to the other selected rows, so the
        /// SetRowCellValue calls it makes do not re-enter the copy.
        /// </summary>
        private bool m_ignoreCellChange;
        /// <summary>
        /// The lists passed to LoadLists. AddEntity puts every picked entity into all of them.
        /// </summary>
        private IEnumerable<IListEntity> m_refList;
        /// <summary>
        /// Item type taken from the first list. The add and replace pickers search for this type,
        /// and AddEntity rejects any other.
        /// </summary>
        private Type m_refedType;
        private EntityDisplayNameAttribute m_entityAttr;

        private IContainer components;
        private BarManager m_barManager;
        private Bar m_barTools;
        private BarButtonItem m_btnAdd;
        private BarButtonItem m_btnRemove;
        private BarButtonItem m_btnChangeProcessGroup;
        private BarStaticItem m_barStaticEntityCount;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private GridControl m_grid;
        private GridView m_gridView;
        private GridColumn colEntity;
        private RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private GridColumn colTrash;
        private RepositoryItemHyperLinkEdit m_editRemoveItem;
        private BindingSource m_listBindingSource;
        private GridColumn colCount;
        private Bar m_barSave;
        private BarButtonItem m_btnSave;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private TabbedControlGroup tabbedControlGroup1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlGroup layoutControlGroup2;
        private MultiSelectEditControl m_multiSelectEdit;
        private LayoutControlItem layoutControlItem2;
        private PanelControl panelControl1;
        private LabelControl labelControl3;
        private LabelControl lblUnsavedChanges;
        private LabelControl labelControl2;
        private LabelControl lblDifferentValues;
        private LayoutControlItem layoutControlItem3;

        /// <summary>
        /// One wrapper per distinct entity, bound to the grid through m_listBindingSource.
        /// </summary>
        private BindingList<RefListItemWrapper> m_refListItems = new BindingList<RefListItemWrapper>();
        /// <summary>
        /// Rows removed from the grid that were loaded from the lists. Removed new rows are not
        /// kept, since no list holds them yet.
        /// </summary>
        private List<RefListItemWrapper> m_deletedRefListItems = new List<RefListItemWrapper>();

        public MultiSelectListEditForm() {
            InitializeComponent();
            m_listBindingSource.DataSource = m_refListItems;

            // Colours the two legend swatches on the Advanced tab.
            lblDifferentValues.BackColor = RowColors.SameValueColour;
            lblUnsavedChanges.BackColor = RowColors.DifferentValueColour;
        }

        /// <summary>
        /// Rebuilds all rows from the given lists. A null or empty argument returns at once and
        /// leaves the current rows in place.
        /// </summary>
        public void LoadLists( IEnumerable<IListEntity> entities ) {
            if ( entities == null || entities.Count() == 0 ) {
                return;
            }

            m_refListItems.Clear();

            m_deletedRefListItems.Clear();

            // Binding is suspended so the grid does not refresh on every Add. The finally block
            // resumes it even if a type mismatch throws.
            m_listBindingSource.SuspendBinding();
            m_refedType = entities.First().ItemType;
            m_entityAttr = m_refedType.GetCustomAttribute<EntityDisplayNameAttribute>();
            try {
                // Merges by ID. For example, if list A holds entities 5 and 7 and list B holds 5,
                // this gives a row for 5 with Lists {A, B} (Count 2) and a row for 7 with Lists
                // {A}.
                Dictionary<long, RefListItemWrapper> lookup = new Dictionary<long, RefListItemWrapper>();
                foreach ( var list in entities) {
                    if ( list.ItemType != m_refedType ) {
                        throw new ArgumentException( "Cannot edit different types of lists." );
                    }

                    var items = list.Items;
                    foreach ( Entity entity in items ) {
                        if ( lookup.ContainsKey( entity.ID) ) {
                            lookup[entity.ID].Lists.Add( list );
                        }
                        else {
                            // isNew is false, so the wrapper keeps this entity as OriginalEntity,
                            // which Save later removes if the row's entity is replaced.
                            var wrapper = new RefListItemWrapper( entity, false );
                            wrapper.Lists.Add( list );
                            lookup[entity.ID] = wrapper;
                        }
                    }
                }
                foreach ( var listItems in lookup.Values ) {
                    m_refListItems.Add( listItems );
                }
                m_refList = entities;
                // With three lists, the title shows 3 followed by the type's display name, or the
                // type name when it has no such attribute.
                Text = string.Format( TS.Translate( "Editing {0} {1} Lists" ), entities.Count(), m_entityAttr?.DisplayName ?? m_refedType.Name );

                IconOptions.SvgImage = ImageResources.DBEdit_Area;
            }
            finally {
                // Ensure that the binding source is resumed
                m_listBindingSource.ResumeBinding();
                m_listBindingSource.ResetBindings( false );
            }

            // Hands the lists to the Advanced tab control. Save reads its SelectedDbObjects for
            // the type info and the first save call.
            m_multiSelectEdit.SelectedDbObjects = entities.Cast<DBObject>();
        }

        public static void ShowForLists( IEnumerable<IListEntity> list ) {
            var frm = new MultiSelectListEditForm();
            frm.LoadLists( list );
            frm.ShowDialog();
        }

        /// <summary>
        /// Cancels the close when PromptAndSave reports that the user chose Cancel.
        /// </summary>
        private void frmMultiSelectListEdit_FormClosing( object sender, FormClosingEventArgs e ) {
            if ( !PromptAndSave() ) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true when closing may go on. It only prompts when a row was deleted, changed or
        /// added. Save runs before true is returned.
        /// </summary>
        private bool PromptAndSave() {
            if ( m_deletedRefListItems.Count == 0) {
                if ( !m_refListItems.Any( c => c.ChangesMade || c.IsNew ) ) {
                    return true;
                }
            }

            using ( var frm = new UnsavedChangesDialog() ) {
                frm.ShowDialog();
                switch ( frm.Result ) {
                    case SaveChoice.Cancel:
                        return false;
                    case SaveChoice.Discard:
                        return true;
                    case SaveChoice.Save:
                        Save();
                        return true;
                }
            }

            return true;
        }

        private void m_btnAdd_ButtonClick( object sender, ItemClickEventArgs e ) {
            // A null result means nothing was picked. Each picked object is then added with
            // AddEntity.
            var editors = FindEntityForm.SelectObjects( m_refedType, null, FindEntityForm.CategoryLoadMode.Combined, null, 0 );
            if ( editors == null ) {
                return;
            }

            foreach ( Entity entity in editors.Cast<Entity>() ) {
                AddEntity( entity );
            }
        }

        /// <summary>
        /// Requires the exact type of the lists, so a subclass instance is rejected too. An entity
        /// already shown is not duplicated. Instead, its row is set to belong to every edited list
        /// and flagged as changed, so Save puts it into all of them. ResetItem redraws that row.
        /// </summary>
        private void AddEntity( Entity entity ) {
            if ( entity.GetType() != m_refedType ) {
                throw new ArgumentException( "Cannot add an entity of type " + entity.GetType().Name + "; expected " + m_refedType.Name + "." );
            }

            // ToList gives FindIndex. The index is valid for m_refListItems because the copy keeps
            // the same order.
            int existingIndex = m_refListItems.ToList().FindIndex( c => c.Entity.ID == entity.ID );
            if ( existingIndex >= 0 ) {
                var existing = m_refListItems[existingIndex];
                existing.Lists.Clear();
                existing.Lists.AddRange( m_refList );
                existing.SetListsChanged();
                m_refListItems.ResetItem( existingIndex );
            }
            else {
                var refListItem = new RefListItemWrapper( entity, true );
                refListItem.Lists.AddRange( m_refList );
                m_refListItems.Add( refListItem );
            }
        }

        private void m_btnDeleteRow_ButtonClick( object sender, ItemClickEventArgs e ) {

            // Handles are visited from last to first, so removing a row does not shift the rows
            // still to be read.
            foreach ( int selectedRowHandle in m_gridView.GetSelectedRows().AsEnumerable().Reverse() ) {
                if ( m_gridView.GetRow( selectedRowHandle ) is RefListItemWrapper refListItem ) {
                    m_refListItems.Remove( refListItem );
                    // New rows are in no list yet, so there is nothing to remove from the lists on
                    // save.
                    if ( !refListItem.IsNew ) {
                        m_deletedRefListItems.Add( refListItem );
                    }
                }
            }

            m_grid.RefreshDataSource();
            // Finish editing so when we open again it's not in edit mode anymore
            m_gridView.CloseEditor();
        }

        private void m_btnSave_ButtonClick( object sender, ItemClickEventArgs e ) {
            Save();
        }

        /// <summary>
        /// Steps run in order: commit the Advanced grid edit, apply removals, swap changed
        /// entities, add new ones, save the Advanced objects, then save the lists asynchronously.
        /// </summary>
        private void Save() {
            m_multiSelectEdit.CloseGridEditor();
            ORMTypeInfo type = ORMTypeInfo.Get( m_multiSelectEdit.SelectedDbObjects.First().GetType() );

            // Do the actual removals
            foreach ( var removedItem in m_deletedRefListItems ) {
                if ( !removedItem.IsNew ) {
                    foreach ( IListEntity refList in removedItem.Lists ) {
                        refList.Items.Remove( removedItem.Entity );
                    }
                }
            }

            // Okay, now tackle items being modified
            // We'll tackle this in a dumb way.
            // First we'll remove the original entity. then we'll add the new one.
            var changedItems = m_refListItems.Where( c => c.ChangesMade );
            // For a row re-added by AddEntity, Entity and OriginalEntity are the same object, so
            // it is removed and put back in every edited list. New rows are never ChangesMade, so
            // they skip this loop.
            foreach ( var edittedItem in changedItems ) {
                foreach ( IListEntity refList in edittedItem.Lists ) {
                    refList.Items.Remove( edittedItem.OriginalEntity );
                    refList.Items.Add( edittedItem.Entity );
                }
            }

            // Tackle newly added items
            foreach ( var newItem in m_refListItems.Where( c => c.IsNew ) ) {
                // For example, if entity 9 is new and list A already holds ID 9 but list B does
                // not, only B receives it.
                foreach ( IListEntity refList in newItem.Lists ) {
                    // Check whether the item already exists in the list - we need to be careful here not to add
                    // it twice.
                    if ( !refList.Items.Cast<Entity>().Any( c => c.ID == newItem.Entity.ID ) ) {
                        refList.Items.Add( newItem.Entity );
                    }
                }
            }

            // Shown only after the worker thread starts. ShowDialog blocks until ThreadedSave
            // closes it.
            var progressDlg = new EntityDialogOwner();
            progressDlg.SetCaption( TS.Translate( "Saving Changes" ) );
            progressDlg.SetDescription( TS.Translate( "This may take some time with a large number of items" ) );

            // We need to handle composition associations.
            var associations = type.Associations.Where( c => c.IsComposition );

            // Each composition association is passed to MultiSelectEditForm.PropagateValue
            // together with the selected objects, before those objects are saved.
            foreach ( var association in associations ) {
                MultiSelectEditForm.PropagateValue( association, m_multiSelectEdit.SelectedDbObjects );
            }

            ClientContext.ClientSession.DataServices.SaveObjects( m_multiSelectEdit.SelectedDbObjects.OfType<DBObject>(), true );

            m_multiSelectEdit.ClearChangedFieldsAndRefresh();

            // The list save runs on this thread while the UI thread sits in the progress dialog.
            Thread thrd = new Thread( () => ThreadedSave( m_refList, progressDlg ) );
            thrd.Start();

            progressDlg.ShowDialog();
        }

        /// <summary>
        /// Saves the lists off the UI thread. It then uses Invoke to go back to the UI thread,
        /// where it reloads the rows (clearing the deleted and new state) and closes the dialog.
        /// </summary>
        private void ThreadedSave( IEnumerable<IListEntity> refLists, EntityDialogOwner progressDlg ) {
            ClientContext.ClientSession.DataServices.SaveObjects( refLists.Cast<DBObject>(), true );

            Invoke( new MethodInvoker( () => {
                LoadLists( refLists );
                progressDlg.Close();
            } ) );
        }

        /// <summary>
        /// Wired to the trash column's m_editRemoveItem.OpenLink. It removes the focused row the
        /// same way the Remove button does.
        /// </summary>
        private void m_editEntityLink_OpenLink( object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e ) {
            var item = m_gridView.GetFocusedRow() as RefListItemWrapper;
            if ( item != null ) {
                m_refListItems.Remove( item );
                if ( !item.IsNew ) {
                    m_deletedRefListItems.Add( item );
                }
            }
            m_grid.RefreshDataSource();

            // Marks the link click as handled, so the editor does no further link processing.
            e.Handled = true;
        }

        /// <summary>
        /// Wired to the entity column's m_editEntityLink.ButtonPressed. It picks one replacement
        /// entity for the cell. For a loaded row, a different ID makes ChangesMade true, so Save
        /// swaps it in each list.
        /// </summary>
        private void m_repositoryRemoveItem_ButtonPressed( object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e ) {
            HyperLinkEdit linkEdit = (HyperLinkEdit)sender;
            // Set editor value
            var entity = FindEntityForm.SelectObject( m_refedType, null, FindEntityForm.CategoryLoadMode.Combined, null, 0 );
            if ( entity is Entity ) {
                linkEdit.EditValue = entity;
                // Finish editing so when we open again it's not in edit mode anymore
                m_gridView.CloseEditor();
            }
        }

        /// <summary>
        /// With two or more rows selected, an edited cell value is copied to the same column of
        /// every selected row.
        /// </summary>
        private void m_gridView_CellValueChanged( object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e ) {
            if ( m_ignoreCellChange ) {
                return;
            }

            var selection = m_gridView.GetSelectedRows();
            if ( selection.Length < 2 ) {
                return;
            }
            m_ignoreCellChange = true;
            foreach ( var rowHandle in selection ) {
                m_gridView.SetRowCellValue( rowHandle, e.Column, e.Value );
            }

            m_ignoreCellChange = false;
        }

        private void m_gridView_SelectionChanged( object sender, DevExpress.Data.SelectionChangedEventArgs e ) {
            if (!m_gridView.IsEditing) {
                m_gridView.ShowEditor();
            }
            UpdateEntityCount();
        }

        /// <summary>
        /// For example, 3 selected out of 10 rows gives "3 of 10 &lt;plural name&gt; Selected".
        /// With at most one row selected it shows only the row count and the singular or plural
        /// name.
        /// </summary>
        private void UpdateEntityCount() {
            int selectedCount = m_gridView.SelectedRowsCount;
            if (selectedCount > 1) {
                m_barStaticEntityCount.Caption = TS.TranslateFS( "{0} of {1} {2} Selected", new object[] {
                    selectedCount, m_gridView.RowCount, m_gridView.RowCount == 1 ? m_entityAttr.DisplayName : m_entityAttr.PluralName
                } );
                return;
            }

            m_barStaticEntityCount.Caption = $"{m_gridView.RowCount} {( m_gridView.RowCount == 1 ? m_entityAttr.DisplayName : m_entityAttr.PluralName )}";
        }

        private void m_gridView_RowCountChanged( object sender, EventArgs e ) {
            UpdateEntityCount();
        }

        protected override void Dispose( bool disposing ) {
            if ( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. Note that the trash editor's OpenLink is handled by
        /// m_editEntityLink_OpenLink, and the entity editor's ButtonPressed is handled by
        /// m_repositoryRemoveItem_ButtonPressed.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            m_barManager = new BarManager( components );
            m_barTools = new Bar();
            m_btnAdd = new BarButtonItem();
            m_btnRemove = new BarButtonItem();
            m_barStaticEntityCount = new BarStaticItem();
            m_barSave = new Bar();
            m_btnSave = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            m_btnChangeProcessGroup = new BarButtonItem();
            m_grid = new GridControl();
            m_listBindingSource = new BindingSource( components );
            m_gridView = new GridView();
            colEntity = new GridColumn();
            m_editEntityLink = new RepositoryItemIRHyperlinkEdit();
            colTrash = new GridColumn();
            m_editRemoveItem = new RepositoryItemHyperLinkEdit();
            colCount = new GridColumn();
            layoutControl1 = new LayoutControl();
            m_multiSelectEdit = new MultiSelectEditControl();
            Root = new LayoutControlGroup();
            tabbedControlGroup1 = new TabbedControlGroup();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlGroup2 = new LayoutControlGroup();
            layoutControlItem2 = new LayoutControlItem();
            panelControl1 = new PanelControl();
            labelControl3 = new LabelControl();
            lblUnsavedChanges = new LabelControl();
            labelControl2 = new LabelControl();
            lblDifferentValues = new LabelControl();
            layoutControlItem3 = new LayoutControlItem();
            ( (ISupportInitialize)m_barManager ).BeginInit();
            ( (ISupportInitialize)m_grid ).BeginInit();
            ( (ISupportInitialize)m_listBindingSource ).BeginInit();
            ( (ISupportInitialize)m_gridView ).BeginInit();
            ( (ISupportInitialize)m_editEntityLink ).BeginInit();
            ( (ISupportInitialize)m_editRemoveItem ).BeginInit();
            ( (ISupportInitialize)layoutControl1 ).BeginInit();
            layoutControl1.SuspendLayout();
            ( (ISupportInitialize)Root ).BeginInit();
            ( (ISupportInitialize)tabbedControlGroup1 ).BeginInit();
            ( (ISupportInitialize)layoutControlGroup1 ).BeginInit();
            ( (ISupportInitialize)layoutControlItem1 ).BeginInit();
            ( (ISupportInitialize)layoutControlGroup2 ).BeginInit();
            ( (ISupportInitialize)layoutControlItem2 ).BeginInit();
            ( (ISupportInitialize)panelControl1 ).BeginInit();
            panelControl1.SuspendLayout();
            ( (ISupportInitialize)layoutControlItem3 ).BeginInit();
            SuspendLayout();
            // 
            // m_barManager
            // 
            m_barManager.Bars.AddRange( new Bar[] { m_barTools, m_barSave } );
            m_barManager.DockControls.Add( barDockControlTop );
            m_barManager.DockControls.Add( barDockControlBottom );
            m_barManager.DockControls.Add( barDockControlLeft );
            m_barManager.DockControls.Add( barDockControlRight );
            m_barManager.Form = this;
            m_barManager.Items.AddRange( new BarItem[] { m_btnAdd, m_btnRemove, m_btnChangeProcessGroup, m_barStaticEntityCount, m_btnSave } );
            m_barManager.MaxItemId = 6;
            // 
            // m_barTools
            // 
            m_barTools.BarName = "Tools";
            m_barTools.DockCol = 0;
            m_barTools.DockRow = 1;
            m_barTools.DockStyle = BarDockStyle.Top;
            m_barTools.FloatLocation = new Point( 78, 135 );
            m_barTools.LinksPersistInfo.AddRange( new LinkPersistInfo[] {
                new LinkPersistInfo( m_btnAdd ),
                new LinkPersistInfo( m_btnRemove ),
                new LinkPersistInfo( m_barStaticEntityCount ) } );
            m_barTools.OptionsBar.AllowQuickCustomization = false;
            m_barTools.OptionsBar.DrawDragBorder = false;
            m_barTools.OptionsBar.UseWholeRow = true;
            m_barTools.Text = TS.Translate( "Tools" );
            // 
            // m_btnAdd
            // 
            m_btnAdd.Caption = TS.Translate( "Add" );
            m_btnAdd.Id = 0;
            m_btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            m_btnAdd.ImageOptions.SvgImageSize = new Size( 16, 16 );
            m_btnAdd.Name = "btnAdd";
            m_btnAdd.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            m_btnAdd.ItemClick += new ItemClickEventHandler( m_btnAdd_ButtonClick );
            // 
            // m_btnRemove
            // 
            m_btnRemove.Caption = TS.Translate( "Remove" );
            m_btnRemove.Id = 1;
            m_btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            m_btnRemove.ImageOptions.SvgImageSize = new Size( 16, 16 );
            m_btnRemove.Name = "btnRemove";
            m_btnRemove.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            m_btnRemove.ItemClick += new ItemClickEventHandler( m_btnDeleteRow_ButtonClick );
            // 
            // m_barStaticEntityCount
            // 
            m_barStaticEntityCount.Alignment = BarItemLinkAlignment.Right;
            m_barStaticEntityCount.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            m_barStaticEntityCount.Caption = TS.Translate( "<Count>" );
            m_barStaticEntityCount.Id = 3;
            m_barStaticEntityCount.Name = "lblEntityCount";
            // 
            // m_barSave
            // 
            m_barSave.BarName = "Custom 3";
            m_barSave.DockCol = 0;
            m_barSave.DockRow = 0;
            m_barSave.DockStyle = BarDockStyle.Top;
            m_barSave.LinksPersistInfo.AddRange( new LinkPersistInfo[] {
                new LinkPersistInfo( m_btnSave ) } );
            m_barSave.OptionsBar.AllowQuickCustomization = false;
            m_barSave.OptionsBar.DrawDragBorder = false;
            m_barSave.OptionsBar.UseWholeRow = true;
            m_barSave.Text = TS.Translate( "Custom 3" );
            // 
            // m_btnSave
            // 
            m_btnSave.Caption = TS.Translate( "Save Changes" );
            m_btnSave.Id = 5;
            m_btnSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
            m_btnSave.Name = "btnSave";
            m_btnSave.ItemClick += new ItemClickEventHandler( m_btnSave_ButtonClick );
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point( 0, 0 );
            barDockControlTop.Manager = m_barManager;
            barDockControlTop.Size = new Size( 783, 49 );
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point( 0, 483 );
            barDockControlBottom.Manager = m_barManager;
            barDockControlBottom.Size = new Size( 783, 0 );
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point( 0, 49 );
            barDockControlLeft.Manager = m_barManager;
            barDockControlLeft.Size = new Size( 0, 434 );
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point( 783, 49 );
            barDockControlRight.Manager = m_barManager;
            barDockControlRight.Size = new Size( 0, 434 );
            // 
            // m_btnChangeProcessGroup
            // 
            m_btnChangeProcessGroup.Caption = TS.Translate( "Change Process Group" );
            m_btnChangeProcessGroup.Id = 2;
            m_btnChangeProcessGroup.ImageOptions.Image = ImageResources.DBEdit_Generic_16x16;
            m_btnChangeProcessGroup.Name = "btnChangeProcessGroup";
            m_btnChangeProcessGroup.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // m_grid
            // 
            m_grid.DataSource = m_listBindingSource;
            m_grid.EmbeddedNavigator.Margin = new Padding( 1 );
            m_grid.Location = new Point( 24, 47 );
            m_grid.MainView = m_gridView;
            m_grid.Name = "m_grid";
            m_grid.RepositoryItems.AddRange( new RepositoryItem[] { m_editEntityLink, m_editRemoveItem } );
            m_grid.Size = new Size( 735, 363 );
            m_grid.TabIndex = 0;
            m_grid.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] { m_gridView } );
            // 
            // m_gridView
            // 
            m_gridView.ColumnPanelRowHeight = 0;
            m_gridView.Columns.AddRange( new GridColumn[] { colEntity, colTrash, colCount } );
            m_gridView.FooterPanelHeight = 0;
            m_gridView.GridControl = m_grid;
            m_gridView.GroupRowHeight = 0;
            m_gridView.LevelIndent = 0;
            m_gridView.Name = "m_gridView";
            m_gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
            m_gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
            m_gridView.OptionsCustomization.AllowColumnMoving = false;
            m_gridView.OptionsCustomization.AllowGroup = false;
            m_gridView.OptionsDetail.EnableMasterViewMode = false;
            m_gridView.OptionsSelection.MultiSelect = true;
            m_gridView.OptionsView.ShowAutoFilterRow = true;
            m_gridView.OptionsView.ShowGroupPanel = false;
            m_gridView.PreviewIndent = 0;
            m_gridView.RowHeight = 0;
            m_gridView.ViewCaptionHeight = 0;
            m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler( m_gridView_SelectionChanged );
            m_gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler( m_gridView_CellValueChanged );
            m_gridView.RowCountChanged += new EventHandler( m_gridView_RowCountChanged );
            // 
            // colEntity
            // 
            colEntity.ColumnEdit = m_editEntityLink;
            colEntity.FieldName = "Entity";
            colEntity.Name = "colEntity";
            colEntity.Visible = true;
            colEntity.VisibleIndex = 1;
            colEntity.Width = 254;
            // 
            // m_editEntityLink
            // 
            m_editEntityLink.AutoHeight = false;
            m_editEntityLink.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton() } );
            m_editEntityLink.Name = "m_editEntityLink";
            m_editEntityLink.ReadOnly = false;
            m_editEntityLink.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( m_repositoryRemoveItem_ButtonPressed );
            // 
            // colTrash
            // 
            colTrash.ColumnEdit = m_editRemoveItem;
            colTrash.Name = "colTrash";
            colTrash.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            colTrash.Visible = true;
            colTrash.VisibleIndex = 2;
            colTrash.Width = 29;
            // 
            // m_editRemoveItem
            // 
            m_editRemoveItem.AutoHeight = false;
            m_editRemoveItem.Image = ImageResources.DBEdit_Trashcan_16x16;
            m_editRemoveItem.ImageAlignment = HorzAlignment.Center;
            m_editRemoveItem.Name = "m_editRemoveItem";
            m_editRemoveItem.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler( m_editEntityLink_OpenLink );
            // 
            // colCount
            // 
            colCount.Caption = TS.Translate( "Count" );
            colCount.FieldName = "Count";
            colCount.Name = "colCount";
            colCount.OptionsColumn.AllowEdit = false;
            colCount.OptionsColumn.ReadOnly = true;
            colCount.ToolTip = "The number of selected Areas that have this input ";
            colCount.Visible = true;
            colCount.VisibleIndex = 0;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add( panelControl1 );
            layoutControl1.Controls.Add( m_multiSelectEdit );
            layoutControl1.Controls.Add( m_grid );
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point( 0, 49 );
            layoutControl1.Margin = new Padding( 1 );
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle( 4719, -170, 1625, 1000 );
            layoutControl1.Root = Root;
            layoutControl1.Size = new Size( 783, 434 );
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = TS.Translate( "layoutControl1" );
            // 
            // m_multiSelectEdit
            // 
            m_multiSelectEdit.Location = new Point( 24, 47 );
            m_multiSelectEdit.Margin = new Padding( 2, 2, 2, 2 );
            m_multiSelectEdit.Name = "MultiSelectEdit";
            m_multiSelectEdit.Size = new Size( 735, 298 );
            m_multiSelectEdit.TabIndex = 1;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange( new BaseLayoutItem[] { tabbedControlGroup1 } );
            Root.Name = "Root";
            Root.Size = new Size( 783, 434 );
            Root.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            tabbedControlGroup1.Location = new Point( 0, 0 );
            tabbedControlGroup1.Name = "tabbedControlGroup1";
            tabbedControlGroup1.SelectedTabPage = layoutControlGroup1;
            tabbedControlGroup1.Size = new Size( 763, 414 );
            tabbedControlGroup1.TabPages.AddRange( new BaseLayoutItem[] { layoutControlGroup1, layoutControlGroup2 } );
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.Items.AddRange( new BaseLayoutItem[] { layoutControlItem1 } );
            layoutControlGroup1.Location = new Point( 0, 0 );
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new Size( 739, 367 );
            layoutControlGroup1.Text = TS.Translate( "List Items" );
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = m_grid;
            layoutControlItem1.Location = new Point( 0, 0 );
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size( 739, 367 );
            layoutControlItem1.TextSize = new Size( 0, 0 );
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange( new BaseLayoutItem[] { layoutControlItem2, layoutControlItem3 } );
            layoutControlGroup2.Location = new Point( 0, 0 );
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new Size( 739, 367 );
            layoutControlGroup2.Text = TS.Translate( "Advanced" );
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = m_multiSelectEdit;
            layoutControlItem2.Location = new Point( 0, 0 );
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size( 739, 302 );
            layoutControlItem2.TextSize = new Size( 0, 0 );
            layoutControlItem2.TextVisible = false;
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add( labelControl3 );
            panelControl1.Controls.Add( lblUnsavedChanges );
            panelControl1.Controls.Add( labelControl2 );
            panelControl1.Controls.Add( lblDifferentValues );
            panelControl1.Location = new Point( 24, 349 );
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size( 735, 61 );
            panelControl1.TabIndex = 6;
            // 
            // labelControl3
            // 
            labelControl3.Location = new Point( 33, 36 );
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size( 135, 13 );
            labelControl3.TabIndex = 3;
            labelControl3.Text = TS.Translate( "Indicates un-saved changes" );
            // 
            // lblUnsavedChanges
            // 
            lblUnsavedChanges.AutoSizeMode = LabelAutoSizeMode.None;
            lblUnsavedChanges.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            lblUnsavedChanges.Location = new Point( 12, 36 );
            lblUnsavedChanges.Name = "lblUnsavedChanges";
            lblUnsavedChanges.Size = new Size( 15, 13 );
            lblUnsavedChanges.TabIndex = 2;
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point( 33, 11 );
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size( 233, 13 );
            labelControl2.TabIndex = 1;
            labelControl2.Text = TS.Translate( "Indicates values differ between selected objects" );
            // 
            // lblDifferentValues
            // 
            lblDifferentValues.AutoSizeMode = LabelAutoSizeMode.None;
            lblDifferentValues.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            lblDifferentValues.Location = new Point( 12, 11 );
            lblDifferentValues.Name = "lblDifferentValues";
            lblDifferentValues.Size = new Size( 15, 13 );
            lblDifferentValues.TabIndex = 0;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = panelControl1;
            layoutControlItem3.Location = new Point( 0, 302 );
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size( 739, 65 );
            layoutControlItem3.TextSize = new Size( 0, 0 );
            layoutControlItem3.TextVisible = false;
            // 
            // MultiSelectListEditForm
            // 
            AutoScaleDimensions = new SizeF( 6F, 13F );
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size( 783, 483 );
            Controls.Add( layoutControl1 );
            Controls.Add( barDockControlLeft );
            Controls.Add( barDockControlRight );
            Controls.Add( barDockControlBottom );
            Controls.Add( barDockControlTop );
            IconOptions.ShowIcon = false;
            Name = "frmMultiSelectListEdit";
            StartPosition = FormStartPosition.CenterParent;
            Text = TS.Translate( "frmMultiSelectListEdit" );
            FormClosing += new FormClosingEventHandler( frmMultiSelectListEdit_FormClosing );
            ( (ISupportInitialize)m_barManager ).EndInit();
            ( (ISupportInitialize)m_grid ).EndInit();
            ( (ISupportInitialize)m_listBindingSource ).EndInit();
            ( (ISupportInitialize)m_gridView ).EndInit();
            ( (ISupportInitialize)m_editEntityLink ).EndInit();
            ( (ISupportInitialize)m_editRemoveItem ).EndInit();
            ( (ISupportInitialize)layoutControl1 ).EndInit();
            layoutControl1.ResumeLayout( false );
            ( (ISupportInitialize)Root ).EndInit();
            ( (ISupportInitialize)tabbedControlGroup1 ).EndInit();
            ( (ISupportInitialize)layoutControlGroup1 ).EndInit();
            ( (ISupportInitialize)layoutControlItem1 ).EndInit();
            ( (ISupportInitialize)layoutControlGroup2 ).EndInit();
            ( (ISupportInitialize)layoutControlItem2 ).EndInit();
            ( (ISupportInitialize)panelControl1 ).EndInit();
            panelControl1.ResumeLayout( false );
            panelControl1.PerformLayout();
            ( (ISupportInitialize)layoutControlItem3 ).EndInit();
            ResumeLayout( false );
            PerformLayout();
        }

        /// <summary>
        /// One grid row: an entity, plus the edited lists that hold it or should receive it.
        /// </summary>
        private class RefListItemWrapper {

            public List<IListEntity> Lists { get; } = new List<IListEntity>();

            private bool m_listsChanged;

            public RefListItemWrapper( Entity entity, bool isNew ) {
                // A null OriginalEntity is what marks a row as new.
                OriginalEntity = isNew ? null : entity;
                Entity = entity;
            }

            public Entity OriginalEntity { get; }

            public Entity Entity { get; set; }

            public bool IsNew { get { return OriginalEntity == null; } }

            /// <summary>
            /// True when AddEntity reset the row's lists, or when a loaded row's entity now has a
            /// different ID. New rows are never ChangesMade.
            /// </summary>
            public bool ChangesMade { get { return m_listsChanged || (OriginalEntity != null && Entity.ID != OriginalEntity.ID); } }

            /// <summary>
            /// Shown in the read-only Count column as the number of edited lists that hold the
            /// entity.
            /// </summary>
            public int Count { get { return Lists.Count; } }

            public void SetListsChanged() {
                m_listsChanged = true;
            }
        }
    }
}
