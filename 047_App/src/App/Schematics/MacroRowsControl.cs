/*
 * A DevExpress WinForms control for editing the statements of a Macro, with a statement grid above
 * and a property grid below. The DataSource setter sorts the macro's Statements list by LineNumber
 * and binds it through m_binding, which feeds the read-only grid. Each change of focused row puts
 * that statement into m_propertyGrid. The toolbar buttons add, remove and reorder statements
 * through m_binding, so the grid and the list change together. When the Expression editor loses
 * focus, its text is parsed, and any warnings or the exception message appear in a panel under the
 * property grid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.UI;
using IXLAVO.Util;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraGrid.Columns;
using System.Runtime.Remoting.Contexts;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;

namespace App.Schematics
{
    public class MacroRowsControl : XtraUserControl
    {
        private Macro m_DataSource = null;
        /// <summary>
        /// Supplies per-row editors for the property grid and is checked first in
        /// repositoryItemTextEdit1_CustomRepositoryEditor.
        /// </summary>
        private RepositoryItemFactory m_galMaster = null;
        private System.ComponentModel.IContainer components = null;
        private SplitContainerControl splitContainerControl1;
        private GridControl gridStatements;
        private GridView StatementListView;
        private GridColumn colDescription;
        private BindingSource m_binding;
        private LabelControl labelControl1;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlTop;
        private BarManager barManager1;
        private Bar barTools;
        private BarButtonItem btnAdd;
        private BarButtonItem btnRemove;
        private IntegritiPropertyGrid m_propertyGrid;
        private PanelControl m_panelParseErrors;
        private LabelControl m_iconParseError;
        private LabelControl m_txtParseErrors;
        private RepositoryItemTextEdit m_editExpression;
        private BarButtonItem btnMoveUp;
        private BarButtonItem btnMoveDown;
        private PanelControl panelControl1;
        private MacroExpressionParser m_parser = new MacroExpressionParser();

        public MacroRowsControl()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because m_propertyGrid is only created there
            // and would otherwise be null.
            m_galMaster = new RepositoryItemFactory(m_propertyGrid);
        }

        public Macro DataSource
        {
            get { return m_DataSource; }
            set
            {
                m_DataSource = value;
                if(m_DataSource != null)
                {
                
                    // The sort works in place on the macro's own list, so grid row order and the
                    // row indicator numbers start out in LineNumber order.
                    m_DataSource.Statements.Sort(new ComparerOrderByAdapter<MacroStatement, int>(o=>o.LineNumber) );
                    m_binding.DataSource = m_DataSource.Statements;
                    // This reads the grid's focus after rebinding; it is null when the list is
                    // empty.
                    m_propertyGrid.SelectedObject= StatementListView.GetFocusedRow();
                    m_propertyGrid.RefreshRows();
                }
                else
                {
                    m_binding.DataSource = null;
                   
                }
               
            }
        }



        private void btnAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_binding.AddNew();
        }

        private void btnRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A data source index is used rather than a row handle because RemoveAt works on the
            // bound list; it is -1 when no row is focused.
            int index = StatementListView.GetFocusedDataSourceRowIndex();
            if (index >= 0)
                m_binding.RemoveAt(index);
        }

        private void btnMoveUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            int index = StatementListView.GetFocusedDataSourceRowIndex();
            // The test index > 0 excludes both the top row and the -1 of no focus.
            if (index > 0)
                ChangeItem(index, index-1);
        }

        private void btnMoveDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            int index = StatementListView.GetFocusedDataSourceRowIndex();
            // An index of -1 also passes this test, and ChangeItem's own guard then rejects it.
            // With 3 items and index 2, the test 2 < 2 fails, so the last row stays put.
            if (index < m_binding.Count-1)
                ChangeItem(index, index+1);
        }

        /// <summary>
        /// The item is moved by removing and then reinserting, so a_newIndex counts positions after
        /// the removal. For example, with A,B,C and a move from 2 to 1, removing C leaves A,B and
        /// inserting at 1 gives A,C,B. Setting Position keeps the moved item focused.
        /// </summary>
        private void ChangeItem(int a_oldIndex, int a_newIndex)
        {
            if (a_oldIndex < 0 || a_newIndex < 0)
                return;
            object item = m_binding[a_oldIndex];
            m_binding.RemoveAt(a_oldIndex);
            m_binding.Insert(a_newIndex,item);
            m_binding.Position = a_newIndex;
            
        }

        private void StatementListView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            m_propertyGrid.SelectedObject =StatementListView.GetFocusedRow();
            m_propertyGrid.RefreshRows();
            
        }

        public void RefreshBindings()
        {
            // ResetBindings(false) redraws values without a schema change, for statements edited
            // outside m_binding.
            m_binding.ResetBindings(false);
        }

        private void repositoryItemTextEdit1_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {

            // The factory's editor is tried first, but the Expression check below still overrides
            // it for that field.
            RepositoryItem repoistory = m_galMaster.GetRowItem(e.RowProperties);
            if (repoistory != null)
            {
                e.RepositoryItem = repoistory;
                e.Handled = true;
            }
            if (e.RowProperties.FieldName == "Expression")
            {
                // Only this editor has the Leave handler, so only Expression edits get parsed.
                e.RepositoryItem = this.m_editExpression;
                e.Handled = true;
            }
            
        }

        private void m_editExpression_Leave(object sender, EventArgs e)
        {
            TextEdit edit = sender as TextEdit;
            if (edit == null)
                return;
            
            // ResumeLayout sits in finally so that the early return on blank text still resumes
            // layout.
            this.SuspendLayout();
            try
            {
                // Hiding the panel first clears old messages. Blank text, or a parse with no
                // warnings, leaves the panel hidden.
                m_panelParseErrors.Visible = false;
                string expression = edit.EditValue as string;
                if (String.IsNullOrWhiteSpace(expression))
                    return;
                
                m_parser.Parse(expression);
                if(m_parser.Warnings.Count >0)
                {
                    // The Image is cleared before the SvgImage is set, and the catch block does
                    // the reverse, so only one icon kind is set at a time.
                    m_iconParseError.ImageOptions.Image = null;
                    m_iconParseError.ImageOptions.SvgImage = ImageResources.DBEdit_Warning;
                    m_panelParseErrors.Visible = true;
                    StringBuilder builder = new StringBuilder();
                    foreach (MacroParserWarning warning in m_parser.Warnings)
                    {
                        builder.AppendLine(warning.Message);
                    }
                    m_txtParseErrors.Text = builder.ToString();
                }
            }
            catch (Exception ex)
            {
                // An exception thrown by Parse shows the error icon with its message instead of
                // the warning list.
                m_panelParseErrors.Visible = true;
                m_iconParseError.ImageOptions.SvgImage = null;
                m_iconParseError.ImageOptions.Image = ImageResources.DBEdit_Error_16x16;
                m_txtParseErrors.Text = ex.Message;
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private void m_propertyGrid_CustomRowVisbility(object sender, RowVisibleEventArgs e)
        {
            // Owners that implement IDynamicPropertyVisibility decide each row's visibility; all
            // other owners keep the grid's default.
            IDynamicPropertyVisibility visible = e.Owner as IDynamicPropertyVisibility;
            if(visible != null && e.Property != null)
            {
                e.Visible= visible.IsPropertyVisible(e.Property.Name);
                e.Handled = true;
            }
        }

        private void m_propertyGrid_RowChanged(object sender, RowChangedEventArgs e)
        {
            if (e.ChangeType == RowChangeTypeEnum.Selection)
                m_propertyGrid.BestFit();
        }

        private void StatementListView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (e.RowHandle < 0)
                return;
            // The indicator shows the 1-based list position; the data source index 0 shows "1".
            // Negative handles, which are not data rows, are skipped.
            int rowIndex = StatementListView.GetDataSourceRowIndex(e.RowHandle) + 1;
            e.Info.DisplayText = String.Format("{0}", rowIndex);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The split is stacked vertically (Horizontal = false), with the grid, title panel and
        /// bottom toolbar above, and the property grid with the error panel docked under it below.
        /// All event handlers of this control are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerControl1 = new SplitContainerControl();
            this.gridStatements = new GridControl();
            this.m_binding = new BindingSource(this.components);
            this.StatementListView = new GridView();
            this.colDescription = new GridColumn();
            this.panelControl1 = new PanelControl();
            this.labelControl1 = new LabelControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlTop = new BarDockControl();
            this.m_propertyGrid = new IntegritiPropertyGrid();
            this.m_editExpression = new RepositoryItemTextEdit();
            this.m_panelParseErrors = new PanelControl();
            this.m_iconParseError = new LabelControl();
            this.m_txtParseErrors = new LabelControl();
            this.barManager1 = new BarManager(this.components);
            this.barTools = new Bar();
            this.btnAdd = new BarButtonItem();
            this.btnRemove = new BarButtonItem();
            this.btnMoveUp = new BarButtonItem();
            this.btnMoveDown = new BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridStatements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_binding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StatementListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editExpression)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelParseErrors)).BeginInit();
            this.m_panelParseErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = SplitFixedPanel.None;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.gridStatements);
            this.splitContainerControl1.Panel1.Controls.Add(this.panelControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.barDockControlLeft);
            this.splitContainerControl1.Panel1.Controls.Add(this.barDockControlRight);
            this.splitContainerControl1.Panel1.Controls.Add(this.barDockControlBottom);
            this.splitContainerControl1.Panel1.Controls.Add(this.barDockControlTop);
            this.splitContainerControl1.Panel1.Text = TS.Translate("Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.m_propertyGrid);
            this.splitContainerControl1.Panel2.Controls.Add(this.m_panelParseErrors);
            this.splitContainerControl1.Panel2.Text = TS.Translate("Panel2");
            this.splitContainerControl1.Size = new System.Drawing.Size(727, 490);
            this.splitContainerControl1.SplitterPosition = 287;
            this.splitContainerControl1.TabIndex = 4;
            this.splitContainerControl1.Text = TS.Translate("splitContainerControl1");
            // 
            // gridStatements
            // 
            this.gridStatements.DataSource = this.m_binding;
            this.gridStatements.Dock = DockStyle.Fill;
            this.gridStatements.Location = new System.Drawing.Point(0, 18);
            this.gridStatements.MainView = this.StatementListView;
            this.gridStatements.Name = "gridStatements";
            this.gridStatements.Size = new System.Drawing.Size(727, 240);
            this.gridStatements.TabIndex = 0;
            this.gridStatements.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.StatementListView});
            // 
            // m_binding
            // 
            this.m_binding.DataSource = typeof(MacroStatement);
            // 
            // StatementListView
            // 
            this.StatementListView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.StatementListView.Columns.AddRange(new GridColumn[] {
            this.colDescription});
            this.StatementListView.GridControl = this.gridStatements;
            this.StatementListView.IndicatorWidth = 35;
            this.StatementListView.Name = "StatementListView";
            this.StatementListView.OptionsBehavior.ReadOnly = true;
            this.StatementListView.OptionsView.ShowGroupPanel = false;
            this.StatementListView.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(this.StatementListView_CustomDrawRowIndicator);
            this.StatementListView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.StatementListView_FocusedRowChanged);
            // 
            // colDescription
            // 
            this.colDescription.Caption = TS.Translate("What To Do");
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.colDescription.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this.colDescription.OptionsColumn.AllowMove = false;
            this.colDescription.OptionsColumn.AllowShowHide = false;
            this.colDescription.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.OptionsFilter.AllowAutoFilter = false;
            this.colDescription.OptionsFilter.AllowFilter = false;
            this.colDescription.OptionsFilter.AllowFilterModeChanging = DefaultBoolean.False;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 0;
            this.colDescription.Width = 273;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(727, 18);
            this.panelControl1.TabIndex = 6;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(55, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = TS.Translate("Statements");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 258);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(727, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 258);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 258);
            this.barDockControlBottom.Size = new System.Drawing.Size(727, 29);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(727, 0);
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.AutoGenerateRows = true;
            this.m_propertyGrid.AutoRefreshOnChange = true;
            this.m_propertyGrid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_propertyGrid.Dock = DockStyle.Fill;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.m_propertyGrid.RepositoryItems.AddRange(new RepositoryItem[] {
            this.m_editExpression});
            this.m_propertyGrid.ShowButtonMode = DevExpress.XtraVerticalGrid.ShowButtonModeEnum.ShowAlways;
            this.m_propertyGrid.Size = new System.Drawing.Size(727, 175);
            this.m_propertyGrid.TabIndex = 0;
            this.m_propertyGrid.CustomRepositoryEditor += new EventHandler<CustomRepositoryEditorEventArgs>(this.repositoryItemTextEdit1_CustomRepositoryEditor);
            this.m_propertyGrid.CustomRowVisbility += new EventHandler<RowVisibleEventArgs>(this.m_propertyGrid_CustomRowVisbility);
            this.m_propertyGrid.RowChanged += new RowChangedEventHandler(this.m_propertyGrid_RowChanged);
            // 
            // m_editExpression
            // 
            this.m_editExpression.AutoHeight = false;
            this.m_editExpression.Name = "m_editExpression";
            this.m_editExpression.Leave += new EventHandler(this.m_editExpression_Leave);
            // 
            // m_panelParseErrors
            // 
            this.m_panelParseErrors.AutoSize = true;
            this.m_panelParseErrors.Controls.Add(this.m_iconParseError);
            this.m_panelParseErrors.Controls.Add(this.m_txtParseErrors);
            this.m_panelParseErrors.Dock = DockStyle.Bottom;
            this.m_panelParseErrors.Location = new System.Drawing.Point(0, 175);
            this.m_panelParseErrors.Name = "m_panelParseErrors";
            this.m_panelParseErrors.Size = new System.Drawing.Size(727, 23);
            this.m_panelParseErrors.TabIndex = 24;
            this.m_panelParseErrors.Visible = false;
            // 
            // m_iconParseError
            // 
            this.m_iconParseError.ImageOptions.Image = ImageResources.DBEdit_Error_16x16;
            this.m_iconParseError.Location = new System.Drawing.Point(5, 3);
            this.m_iconParseError.Name = "m_iconParseError";
            this.m_iconParseError.Size = new System.Drawing.Size(16, 16);
            this.m_iconParseError.TabIndex = 0;
            // 
            // m_txtParseErrors
            // 
            this.m_txtParseErrors.Location = new System.Drawing.Point(27, 3);
            this.m_txtParseErrors.Name = "m_txtParseErrors";
            this.m_txtParseErrors.Size = new System.Drawing.Size(79, 13);
            this.m_txtParseErrors.TabIndex = 1;
            this.m_txtParseErrors.Text = TS.Translate("Parse Error Text");
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new Bar[] {
            this.barTools});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this.splitContainerControl1.Panel1;
            this.barManager1.Items.AddRange(new BarItem[] {
            this.btnAdd,
            this.btnRemove,
            this.btnMoveUp,
            this.btnMoveDown});
            this.barManager1.MaxItemId = 4;
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 0;
            this.barTools.DockStyle = BarDockStyle.Bottom;
            this.barTools.FloatLocation = new System.Drawing.Point(67, 424);
            this.barTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnAdd),
            new LinkPersistInfo(this.btnRemove),
            new LinkPersistInfo(this.btnMoveUp, true),
            new LinkPersistInfo(this.btnMoveDown)});
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = TS.Translate("Tools");
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = TS.Translate("Add");
            this.btnAdd.Id = 0;
            this.btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.ItemClick += new ItemClickEventHandler(this.btnAdd_ItemClick);
            // 
            // btnRemove
            // 
            this.btnRemove.Caption = TS.Translate("Remove");
            this.btnRemove.Id = 1;
            this.btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.ItemClick += new ItemClickEventHandler(this.btnRemove_ItemClick);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Caption = TS.Translate("Move Up");
            this.btnMoveUp.Id = 2;
            this.btnMoveUp.ImageOptions.SvgImage = ImageResources.Icon_MoveUp;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.ItemClick += new ItemClickEventHandler(this.btnMoveUp_ItemClick);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Caption = TS.Translate("Move Down");
            this.btnMoveDown.Id = 3;
            this.btnMoveDown.ImageOptions.SvgImage = ImageResources.Icon_MoveDown;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.ItemClick += new ItemClickEventHandler(this.btnMoveDown_ItemClick);
            // 
            // MacroRowsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "ctlMacroRows";
            this.Size = new System.Drawing.Size(727, 490);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridStatements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_binding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StatementListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editExpression)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelParseErrors)).EndInit();
            this.m_panelParseErrors.ResumeLayout(false);
            this.m_panelParseErrors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
    
}
