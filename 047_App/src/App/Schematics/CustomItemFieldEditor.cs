/*
 * A user control for editing a list of CustomItemField objects in a DevExpress grid, which is
 * bound through a BindingSource. Toolbar buttons add and remove rows and move the focused row up
 * or down. Moves act on the BindingSource itself, so the data order changes. Editing a cell while
 * several rows are selected copies the new value to each selected row.
 */
#region Usings

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

#endregion

namespace App.Schematics
{
    public class CustomItemFieldEditor : XtraUserControl
    {
        /// <summary>
        /// True while CellValueChanged copies a value to the selected rows. Each SetRowCellValue
        /// raises CellValueChanged again, and this flag makes those nested calls return at once.
        /// </summary>
        private bool dataSetting;

        private IContainer components;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private BindingSource bindingSource;
        private GridColumn colID;
        private GridColumn colDisplayName;
        private GridColumn colKeyName;
        private GridColumn colCategory;
        private GridColumn colFieldType;
        private BarManager barManager;
        private Bar barTools;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem btnAdd;
        private BarButtonItem btnRemove;
        private GridColumn colQueryName;
        private RepositoryItemImageComboBox m_editFieldType;
        private BarButtonItem btnMoveUp;
        private BarButtonItem btnMoveDown;
        private GridColumn colAutoExpandCategory;

        public CustomItemFieldEditor()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because that call creates m_editFieldType.
            ActionHelpers.PopulateEnumItems(m_editFieldType, typeof(CustomItemFieldType));
        }

        [IRCategory("Data")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public object DataSource
        {
            get { return bindingSource.DataSource; }
            set
            {
                bindingSource.DataSource = value;
                // Resizes the columns to fit the newly bound data.
                m_gridView.BestFitColumns();
            }
        }

        private void On_btnAdd_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            // Closes any open cell editor before the list changes.
            m_gridView.CloseEditor();
            CustomItemField item = new CustomItemField();
            bindingSource.Add( item );
            Focus();
            m_gridView.BestFitColumns();
        }

        private void On_btnRemove_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            // Deletes every selected row, not just the focused one.
            m_gridView.DeleteSelectedRows();
            m_gridView.CloseEditor();
        }

        private void On_gridView_CellValueChanged( object sender, CellValueChangedEventArgs e )
        {
            if (dataSetting) {
                return;
            }

            // Editing the display name fills in the key name with the same value when no key
            // name has been set yet. The cast assumes the column holds a string.
            if (e.Column == colDisplayName) {
                object rowObj = m_gridView.GetRow( e.RowHandle );
                if (rowObj != null && rowObj is CustomItemField) {
                    CustomItemField cust = (CustomItemField)rowObj;
                    if (string.IsNullOrEmpty( cust.KeyName )) {
                        cust.KeyName = (string)e.Value;
                    }
                }
            }

            // For example, with three rows selected, setting Category to "A" in one of them sets
            // "A" in all three. The edited row is set again too. With fewer than two rows
            // selected, nothing more happens.
            int[] selectedRows = m_gridView.GetSelectedRows();
            if (selectedRows.Length < 2) {
                return;
            }

            dataSetting = true;
            foreach (int handle in selectedRows) {
                m_gridView.SetRowCellValue( handle, e.Column, e.Value );
            }
            dataSetting = false;
        }

        private void On_gridView_AddingNewRow( object sender, AddingNewEventArgs e )
        {
            // Used when the BindingSource creates a row itself, as from the grid's new-item row.
            // On_btnAdd_ItemClick adds its own object instead.
            e.NewObject = new CustomItemField();
        }
        
        private void On_m_gridView_SelectionChanged( object sender, DevExpress.Data.SelectionChangedEventArgs e )
        {
            // Opens a cell editor after each selection change, unless one is already open.
            if (!m_gridView.IsEditing) {
                m_gridView.ShowEditor();
            }
        }

        private void On_btnMoveUp_ItemClick( object sender, EventArgs e )
        {
            //Find the selected row
            int currentPos = m_gridView.GetFocusedDataSourceRowIndex();
            // The first row cannot move up.
            if (currentPos > 0) {
                Move( currentPos, currentPos - 1 );
            }
        }

        private void On_btnMoveDown_ItemClick( object sender, EventArgs e )
        {
            int currentPos = m_gridView.GetFocusedDataSourceRowIndex();
            // With five rows, index 4 is the last and cannot move down.
            if (currentPos < bindingSource.Count - 1) {
                Move( currentPos, currentPos + 1 );
            }
        }

        private void Move( int origPos, int newPos )
        {
            // A negative index means there is no row to move. For example, moving down from -1
            // gives newPos 0 and stops here.
            if (origPos < 0 || newPos < 0) {
                return;
            }

            // Get the object and remove it from the datasource
            Object toBeMoved = bindingSource[origPos];
            // Moving index 2 up removes the item at 2 and inserts it at 1. Setting Position then
            // keeps the moved item current.
            bindingSource.RemoveAt( origPos );
            bindingSource.Insert( newPos, toBeMoved );
            bindingSource.Position = newPos;
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Binds the grid to bindingSource, typed to CustomItemField, and sets the visible column
        /// order: field type, display name, category, key name, then auto-expand. It also builds
        /// the four-button toolbar and attaches every event handler above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_grid = new DevExpress.XtraGrid.GridControl();
            bindingSource = new BindingSource( components );
            m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colID = new GridColumn();
            colDisplayName = new GridColumn();
            colCategory = new GridColumn();
            colFieldType = new GridColumn();
            m_editFieldType = new RepositoryItemImageComboBox();
            colKeyName = new GridColumn();
            barManager = new BarManager( components );
            barTools = new Bar();
            btnAdd = new BarButtonItem();
            btnRemove = new BarButtonItem();
            btnMoveUp = new BarButtonItem();
            btnMoveDown = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            colQueryName = new GridColumn();
            colAutoExpandCategory = new GridColumn();
            ((ISupportInitialize)m_grid).BeginInit();
            ((ISupportInitialize)bindingSource).BeginInit();
            ((ISupportInitialize)m_gridView).BeginInit();
            ((ISupportInitialize)m_editFieldType).BeginInit();
            ((ISupportInitialize)barManager).BeginInit();
            SuspendLayout();
            // 
            // m_grid
            // 
            m_grid.DataSource = bindingSource;
            m_grid.Dock = DockStyle.Fill;
            m_grid.EmbeddedNavigator.Margin = new Padding( 3, 4, 3, 4 );
            m_grid.Location = new System.Drawing.Point( 0, 30 );
            m_grid.MainView = m_gridView;
            m_grid.Margin = new Padding( 3, 4, 3, 4 );
            m_grid.Name = "m_grid";
            m_grid.RepositoryItems.AddRange( new RepositoryItem[] { m_editFieldType } );
            m_grid.Size = new System.Drawing.Size( 612, 434 );
            m_grid.TabIndex = 0;
            m_grid.ViewCollection.AddRange( new BaseView[] { m_gridView } );
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof( CustomItemField );
            bindingSource.AddingNew += new AddingNewEventHandler( On_gridView_AddingNewRow );
            // 
            // m_gridView
            // 
            m_gridView.Columns.AddRange( new GridColumn[] { colID, colDisplayName, colCategory, colFieldType, colKeyName, colAutoExpandCategory } );
            m_gridView.DetailHeight = 431;
            m_gridView.GridControl = m_grid;
            m_gridView.Name = "m_gridView";
            m_gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
            m_gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
            m_gridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
            m_gridView.OptionsCustomization.AllowColumnMoving = false;
            m_gridView.OptionsCustomization.AllowGroup = false;
            m_gridView.OptionsSelection.MultiSelect = true;
            m_gridView.OptionsView.ShowGroupPanel = false;
            m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler( On_m_gridView_SelectionChanged );
            m_gridView.CellValueChanged += new CellValueChangedEventHandler( On_gridView_CellValueChanged );
            // 
            // colID
            // 
            colID.FieldName = "ID";
            colID.MinWidth = 23;
            colID.Name = "colID";
            colID.Width = 87;
            // 
            // colDisplayName
            // 
            colDisplayName.FieldName = "DisplayName";
            colDisplayName.MinWidth = 23;
            colDisplayName.Name = "colDisplayName";
            colDisplayName.Visible = true;
            colDisplayName.VisibleIndex = 1;
            colDisplayName.Width = 87;
            // 
            // colCategory
            // 
            colCategory.FieldName = "Category";
            colCategory.MinWidth = 23;
            colCategory.Name = "colCategory";
            colCategory.Visible = true;
            colCategory.VisibleIndex = 2;
            colCategory.Width = 87;
            // 
            // colFieldType
            // 
            colFieldType.ColumnEdit = m_editFieldType;
            colFieldType.FieldName = "FieldType";
            colFieldType.MinWidth = 23;
            colFieldType.Name = "colFieldType";
            colFieldType.Visible = true;
            colFieldType.VisibleIndex = 0;
            colFieldType.Width = 87;
            // 
            // m_editFieldType
            // 
            m_editFieldType.AutoHeight = false;
            m_editFieldType.Buttons.AddRange( new EditorButton[] { new EditorButton( ButtonPredefines.Combo ) } );
            m_editFieldType.Name = "m_editFieldType";
            // 
            // colKeyName
            // 
            colKeyName.FieldName = "KeyName";
            colKeyName.MinWidth = 23;
            colKeyName.Name = "colKeyName";
            colKeyName.Visible = true;
            colKeyName.VisibleIndex = 3;
            colKeyName.Width = 87;
            // 
            // barManager
            // 
            barManager.Bars.AddRange( new Bar[] { barTools } );
            barManager.DockControls.Add( barDockControlTop );
            barManager.DockControls.Add( barDockControlBottom );
            barManager.DockControls.Add( barDockControlLeft );
            barManager.DockControls.Add( barDockControlRight );
            barManager.Form = this;
            barManager.Items.AddRange( new BarItem[] { btnAdd, btnRemove, btnMoveUp, btnMoveDown } );
            barManager.MaxItemId = 4;
            // 
            // barTools
            // 
            barTools.BarName = "Tools";
            barTools.DockCol = 0;
            barTools.DockRow = 0;
            barTools.DockStyle = BarDockStyle.Top;
            barTools.LinksPersistInfo.AddRange( new LinkPersistInfo[] {
                new LinkPersistInfo( btnAdd ),
                new LinkPersistInfo( btnRemove ),
                new LinkPersistInfo( btnMoveUp ),
                new LinkPersistInfo( btnMoveDown ) } );
            barTools.OptionsBar.AllowQuickCustomization = false;
            barTools.OptionsBar.DrawDragBorder = false;
            barTools.OptionsBar.UseWholeRow = true;
            barTools.Text = TS.Translate( "Tools" );
            // 
            // btnAdd
            // 
            btnAdd.Caption = TS.Translate( "Add" );
            btnAdd.Id = 0;
            btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size( 16, 16 );
            btnAdd.Name = "btnAdd";
            btnAdd.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnAdd.ItemClick += new ItemClickEventHandler( On_btnAdd_ItemClick );
            // 
            // btnRemove
            // 
            btnRemove.Caption = TS.Translate( "Remove" );
            btnRemove.Id = 1;
            btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            btnRemove.ImageOptions.SvgImageSize = new System.Drawing.Size( 16, 16 );
            btnRemove.Name = "btnRemove";
            btnRemove.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnRemove.ItemClick += new ItemClickEventHandler( On_btnRemove_ItemClick );
            // 
            // btnMoveUp
            // 
            btnMoveUp.Alignment = BarItemLinkAlignment.Right;
            btnMoveUp.Caption = TS.Translate( "Move Up" );
            btnMoveUp.Id = 2;
            btnMoveUp.ImageOptions.SvgImage = ImageResources.Icon_MoveUp;
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.ItemClick += new ItemClickEventHandler( On_btnMoveUp_ItemClick );
            // 
            // btnMoveDown
            // 
            btnMoveDown.Alignment = BarItemLinkAlignment.Right;
            btnMoveDown.Caption = TS.Translate( "Move Down" );
            btnMoveDown.Id = 3;
            btnMoveDown.ImageOptions.SvgImage = ImageResources.Icon_MoveDown;
            btnMoveDown.Name = "btnMoveDown";
            btnMoveDown.ItemClick += new ItemClickEventHandler( On_btnMoveDown_ItemClick );
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point( 0, 0 );
            barDockControlTop.Manager = barManager;
            barDockControlTop.Margin = new Padding( 3, 4, 3, 4 );
            barDockControlTop.Size = new System.Drawing.Size( 612, 30 );
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point( 0, 464 );
            barDockControlBottom.Manager = barManager;
            barDockControlBottom.Margin = new Padding( 3, 4, 3, 4 );
            barDockControlBottom.Size = new System.Drawing.Size( 612, 0 );
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point( 0, 30 );
            barDockControlLeft.Manager = barManager;
            barDockControlLeft.Margin = new Padding( 3, 4, 3, 4 );
            barDockControlLeft.Size = new System.Drawing.Size( 0, 434 );
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point( 612, 30 );
            barDockControlRight.Manager = barManager;
            barDockControlRight.Margin = new Padding( 3, 4, 3, 4 );
            barDockControlRight.Size = new System.Drawing.Size( 0, 434 );
            // 
            // colQueryName
            // 
            colQueryName.FieldName = "QueryName";
            colQueryName.Name = "colQueryName";
            colQueryName.OptionsColumn.ReadOnly = true;
            // 
            // colAutoExpandCategory
            // 
            colAutoExpandCategory.Caption = TS.Translate( "Auto-Expand" );
            colAutoExpandCategory.FieldName = "AutoExpandCategory";
            colAutoExpandCategory.MinWidth = 25;
            colAutoExpandCategory.Name = "colAutoExpandCategory";
            colAutoExpandCategory.Visible = true;
            colAutoExpandCategory.VisibleIndex = 4;
            colAutoExpandCategory.Width = 94;
            // 
            // CustomItemFieldEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF( 7f, 16f );
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add( m_grid );
            Controls.Add( barDockControlLeft );
            Controls.Add( barDockControlRight );
            Controls.Add( barDockControlBottom );
            Controls.Add( barDockControlTop );
            Margin = new Padding( 3, 4, 3, 4 );
            Name = "ctlEditCustomItemField";
            Size = new System.Drawing.Size( 612, 464 );
            ((ISupportInitialize)m_grid).EndInit();
            ((ISupportInitialize)bindingSource).EndInit();
            ((ISupportInitialize)m_gridView).EndInit();
            ((ISupportInitialize)m_editFieldType).EndInit();
            ((ISupportInitialize)barManager).EndInit();
            ResumeLayout( false );
            PerformLayout();
        }
    }
}
