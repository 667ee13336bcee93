using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Util;

namespace App.Schematics
{
	partial class TimePeriodOverrideControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private BarManager m_barManager;
		private Bar m_toolBar;
		private BarButtonItem barButtonItemAdd;
		private BarButtonItem barButtonItemRemove;
		private BarDockControl BarDockControlLeft;
		private BarDockControl BarDockControlBottom;
		private BarDockControl BarDockControlTop;
		private BarDockControl BarDockControlRight;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			this.components = new System.ComponentModel.Container();
			this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.m_toolBar = new DevExpress.XtraBars.Bar();
			this.barButtonItemAdd = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemRemove = new DevExpress.XtraBars.BarButtonItem();
			this.BarDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.BarDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.BarDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.BarDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.m_grid = new DevExpress.XtraGrid.GridControl();
			this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_colStartTime = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_colEndTime = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
			this.SuspendLayout();
			// 
			// m_barManager
			// 
			this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_toolBar});
			this.m_barManager.DockControls.Add(this.BarDockControlTop);
			this.m_barManager.DockControls.Add(this.BarDockControlBottom);
			this.m_barManager.DockControls.Add(this.BarDockControlLeft);
			this.m_barManager.DockControls.Add(this.BarDockControlRight);
			this.m_barManager.Form = this;
			this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemAdd,
            this.barButtonItemRemove});
			this.m_barManager.MaxItemId = 2;
			// 
			// m_toolBar
			// 
			this.m_toolBar.BarName = "Tools";
			this.m_toolBar.DockCol = 0;
			this.m_toolBar.DockRow = 0;
			this.m_toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRemove)});
			this.m_toolBar.OptionsBar.AllowQuickCustomization = false;
			this.m_toolBar.OptionsBar.DrawDragBorder = false;
			this.m_toolBar.OptionsBar.UseWholeRow = true;
			this.m_toolBar.Text = TS.Translate("Tools");
			// 
			// barButtonItemAdd
			// 
			this.barButtonItemAdd.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
			this.barButtonItemAdd.Caption = TS.Translate("Add");
			this.barButtonItemAdd.Id = 0;
			this.barButtonItemAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
			this.barButtonItemAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			this.barButtonItemAdd.Name = "barButtonItemAdd";
			this.barButtonItemAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAdd_ItemClick);
			// 
			// barButtonItemRemove
			// 
			this.barButtonItemRemove.Caption = TS.Translate("Remove");
			this.barButtonItemRemove.Id = 1;
			this.barButtonItemRemove.ImageOptions.Image = ImageResources.DBEdit_Trashcan_16x16;
			this.barButtonItemRemove.Name = "barButtonItemRemove";
			this.barButtonItemRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRemove_ItemClick);
			// 
			// BarDockControlTop
			// 
			this.BarDockControlTop.CausesValidation = false;
			this.BarDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.BarDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.BarDockControlTop.Manager = this.m_barManager;
			this.BarDockControlTop.Size = new System.Drawing.Size(273, 24);
			// 
			// BarDockControlBottom
			// 
			this.BarDockControlBottom.CausesValidation = false;
			this.BarDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BarDockControlBottom.Location = new System.Drawing.Point(0, 530);
			this.BarDockControlBottom.Manager = this.m_barManager;
			this.BarDockControlBottom.Size = new System.Drawing.Size(273, 0);
			// 
			// BarDockControlLeft
			// 
			this.BarDockControlLeft.CausesValidation = false;
			this.BarDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.BarDockControlLeft.Location = new System.Drawing.Point(0, 24);
			this.BarDockControlLeft.Manager = this.m_barManager;
			this.BarDockControlLeft.Size = new System.Drawing.Size(0, 506);
			// 
			// BarDockControlRight
			// 
			this.BarDockControlRight.CausesValidation = false;
			this.BarDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.BarDockControlRight.Location = new System.Drawing.Point(273, 24);
			this.BarDockControlRight.Manager = this.m_barManager;
			this.BarDockControlRight.Size = new System.Drawing.Size(0, 506);
			// 
			// m_grid
			// 
			this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_grid.Location = new System.Drawing.Point(0, 24);
			this.m_grid.MainView = this.m_gridView;
			this.m_grid.MenuManager = this.m_barManager;
			this.m_grid.Name = "m_grid";
			this.m_grid.Size = new System.Drawing.Size(273, 506);
			this.m_grid.TabIndex = 4;
			this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
			// 
			// m_gridView
			// 
			this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_colStartTime,
            this.m_colEndTime});
			this.m_gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
			this.m_gridView.GridControl = this.m_grid;
			this.m_gridView.Name = "m_gridView";
			this.m_gridView.OptionsBehavior.ReadOnly = true;
			this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
			this.m_gridView.OptionsCustomization.AllowGroup = false;
			this.m_gridView.OptionsDetail.EnableMasterViewMode = false;
			this.m_gridView.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office;
			this.m_gridView.OptionsView.ShowGroupPanel = false;
			this.m_gridView.OptionsView.ShowIndicator = false;
			this.m_gridView.OptionsView.ShowPreview = true;
			this.m_gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.m_gridView.PreviewFieldName = "Description";
			this.m_gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_gridView_CustomDrawCell);
			this.m_gridView.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.m_gridView_FocusedRowObjectChanged);
			this.m_gridView.DoubleClick += new System.EventHandler(this.m_gridView_DoubleClick);
			// 
			// m_colStartTime
			// 
			this.m_colStartTime.Caption = TS.Translate("Start Date");
			this.m_colStartTime.DisplayFormat.FormatString = "G";
			this.m_colStartTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.m_colStartTime.FieldName = "StartDateTime";
			this.m_colStartTime.Name = "colStartTime";
			this.m_colStartTime.OptionsColumn.AllowEdit = false;
			this.m_colStartTime.OptionsColumn.AllowFocus = false;
			this.m_colStartTime.Visible = true;
			this.m_colStartTime.VisibleIndex = 0;
			// 
			// m_colEndTime
			// 
			this.m_colEndTime.Caption = TS.Translate("End Date");
			this.m_colEndTime.DisplayFormat.FormatString = "G";
			this.m_colEndTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.m_colEndTime.FieldName = "EndDateTime";
			this.m_colEndTime.Name = "colEndTime";
			this.m_colEndTime.OptionsColumn.AllowEdit = false;
			this.m_colEndTime.OptionsColumn.AllowFocus = false;
			this.m_colEndTime.Visible = true;
			this.m_colEndTime.VisibleIndex = 1;
			// 
			// ctlTimePeriodOverride
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_grid);
			this.Controls.Add(this.BarDockControlLeft);
			this.Controls.Add(this.BarDockControlRight);
			this.Controls.Add(this.BarDockControlBottom);
			this.Controls.Add(this.BarDockControlTop);
			this.Name = "ctlTimePeriodOverride";
			this.Size = new System.Drawing.Size(273, 530);
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraGrid.GridControl m_grid;
		private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
		private DevExpress.XtraGrid.Columns.GridColumn m_colStartTime;
		private DevExpress.XtraGrid.Columns.GridColumn m_colEndTime;
	}
}
