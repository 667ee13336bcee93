using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
	partial class MultiSelectEditForm
	{
		/// <summary>
		///     Required designer variable.
		/// </summary>
		private global::System.ComponentModel.IContainer components = null;

		/// <summary>
		///     Clean up any resources being used.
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

		#region Windows Form Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new global::System.ComponentModel.Container();
			pnlEditControl = new global::DevExpress.XtraEditors.PanelControl();
			barFormManager = new global::DevExpress.XtraBars.BarManager(components);
			bar1 = new global::DevExpress.XtraBars.Bar();
			btnSaveChanges = new global::DevExpress.XtraBars.BarButtonItem();
			btnUndoChanges = new global::DevExpress.XtraBars.BarButtonItem();
			barDockControlTop = new global::DevExpress.XtraBars.BarDockControl();
			barDockControlBottom = new global::DevExpress.XtraBars.BarDockControl();
			barDockControlLeft = new global::DevExpress.XtraBars.BarDockControl();
			barDockControlRight = new global::DevExpress.XtraBars.BarDockControl();
			panelControl1 = new global::DevExpress.XtraEditors.PanelControl();
			labelControl3 = new global::DevExpress.XtraEditors.LabelControl();
			lblUnsavedChanges = new global::DevExpress.XtraEditors.LabelControl();
			labelControl2 = new global::DevExpress.XtraEditors.LabelControl();
			lblDifferentValues = new global::DevExpress.XtraEditors.LabelControl();
			((global::System.ComponentModel.ISupportInitialize)(pnlEditControl)).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)(barFormManager)).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)(panelControl1)).BeginInit();
			panelControl1.SuspendLayout();
			SuspendLayout();
			// 
			// pnlEditControl
			// 
			pnlEditControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
			pnlEditControl.Location = new global::System.Drawing.Point(0, 24);
			pnlEditControl.Name = "pnlEditControl";
			pnlEditControl.Size = new global::System.Drawing.Size(536, 563);
			pnlEditControl.TabIndex = 0;
			// 
			// barFormManager
			// 
			barFormManager.Bars.AddRange(new global::DevExpress.XtraBars.Bar[] {
			bar1});
			barFormManager.DockControls.Add(barDockControlTop);
			barFormManager.DockControls.Add(barDockControlBottom);
			barFormManager.DockControls.Add(barDockControlLeft);
			barFormManager.DockControls.Add(barDockControlRight);
			barFormManager.Form = this;
			barFormManager.Items.AddRange(new global::DevExpress.XtraBars.BarItem[] {
			btnSaveChanges,
			btnUndoChanges});
			barFormManager.MaxItemId = 2;
			// 
			// bar1
			// 
			bar1.BarName = "Tools";
			bar1.DockCol = 0;
			bar1.DockRow = 0;
			bar1.DockStyle = global::DevExpress.XtraBars.BarDockStyle.Top;
			bar1.LinksPersistInfo.AddRange(new global::DevExpress.XtraBars.LinkPersistInfo[] {
			new global::DevExpress.XtraBars.LinkPersistInfo(btnSaveChanges),
			new global::DevExpress.XtraBars.LinkPersistInfo(global::DevExpress.XtraBars.BarLinkUserDefines.None, false, btnUndoChanges, false)});
			bar1.OptionsBar.AllowDelete = true;
			bar1.OptionsBar.AllowQuickCustomization = false;
			bar1.OptionsBar.DrawDragBorder = false;
			bar1.OptionsBar.UseWholeRow = true;
			bar1.Text = global::IXLAVO.Util.TS.Translate(@"Tools");
			// 
			// btnSaveChanges
			// 
			btnSaveChanges.Caption = global::IXLAVO.Util.TS.Translate(@"Save Changes");
			btnSaveChanges.Id = 0;
			btnSaveChanges.ImageOptions.SvgImage = global::App.Schematics.ImageResources.Icon_Save;
			btnSaveChanges.ItemShortcut = new global::DevExpress.XtraBars.BarShortcut((global::System.Windows.Forms.Keys.S | global::System.Windows.Forms.Keys.Control));
			btnSaveChanges.Name = "btnSaveChanges";
			btnSaveChanges.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(btnSaveChanges_ItemClick);
			// 
			// btnUndoChanges
			// 
			btnUndoChanges.Caption = global::IXLAVO.Util.TS.Translate(@"Undo All Changes");
			btnUndoChanges.Id = 1;
			btnUndoChanges.ImageOptions.Image = global::App.Schematics.ImageResources.DBEdit_Layout_Reset_16x16;
			btnUndoChanges.Name = "btnUndoChanges";
			btnUndoChanges.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(btnUndoChanges_ItemClick);
			// 
			// barDockControlTop
			// 
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = global::System.Windows.Forms.DockStyle.Top;
			barDockControlTop.Location = new global::System.Drawing.Point(0, 0);
			barDockControlTop.Manager = barFormManager;
			barDockControlTop.Size = new global::System.Drawing.Size(536, 24);
			// 
			// barDockControlBottom
			// 
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = global::System.Windows.Forms.DockStyle.Bottom;
			barDockControlBottom.Location = new global::System.Drawing.Point(0, 648);
			barDockControlBottom.Manager = barFormManager;
			barDockControlBottom.Size = new global::System.Drawing.Size(536, 0);
			// 
			// barDockControlLeft
			// 
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = global::System.Windows.Forms.DockStyle.Left;
			barDockControlLeft.Location = new global::System.Drawing.Point(0, 24);
			barDockControlLeft.Manager = barFormManager;
			barDockControlLeft.Size = new global::System.Drawing.Size(0, 624);
			// 
			// barDockControlRight
			// 
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = global::System.Windows.Forms.DockStyle.Right;
			barDockControlRight.Location = new global::System.Drawing.Point(536, 24);
			barDockControlRight.Manager = barFormManager;
			barDockControlRight.Size = new global::System.Drawing.Size(0, 624);
			// 
			// panelControl1
			// 
			panelControl1.Controls.Add(labelControl3);
			panelControl1.Controls.Add(lblUnsavedChanges);
			panelControl1.Controls.Add(labelControl2);
			panelControl1.Controls.Add(lblDifferentValues);
			panelControl1.Dock = global::System.Windows.Forms.DockStyle.Bottom;
			panelControl1.Location = new global::System.Drawing.Point(0, 587);
			panelControl1.Name = "panelControl1";
			panelControl1.Size = new global::System.Drawing.Size(536, 61);
			panelControl1.TabIndex = 5;
			// 
			// labelControl3
			// 
			labelControl3.Location = new global::System.Drawing.Point(33, 36);
			labelControl3.Name = "labelControl3";
			labelControl3.Size = new global::System.Drawing.Size(135, 13);
			labelControl3.TabIndex = 3;
			labelControl3.Text = global::IXLAVO.Util.TS.Translate(@"Indicates un-saved changes");
			// 
			// lblUnsavedChanges
			// 
			lblUnsavedChanges.AutoSizeMode = global::DevExpress.XtraEditors.LabelAutoSizeMode.None;
			lblUnsavedChanges.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			lblUnsavedChanges.Location = new global::System.Drawing.Point(12, 36);
			lblUnsavedChanges.Name = "lblUnsavedChanges";
			lblUnsavedChanges.Size = new global::System.Drawing.Size(15, 13);
			lblUnsavedChanges.TabIndex = 2;
			// 
			// labelControl2
			// 
			labelControl2.Location = new global::System.Drawing.Point(33, 11);
			labelControl2.Name = "labelControl2";
			labelControl2.Size = new global::System.Drawing.Size(233, 13);
			labelControl2.TabIndex = 1;
			labelControl2.Text = global::IXLAVO.Util.TS.Translate(@"Indicates values differ between selected objects");
			// 
			// lblDifferentValues
			// 
			lblDifferentValues.AutoSizeMode = global::DevExpress.XtraEditors.LabelAutoSizeMode.None;
			lblDifferentValues.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			lblDifferentValues.Location = new global::System.Drawing.Point(12, 11);
			lblDifferentValues.Name = "lblDifferentValues";
			lblDifferentValues.Size = new global::System.Drawing.Size(15, 13);
			lblDifferentValues.TabIndex = 0;
			// 
			// frmMultiSelectEdit
			// 
			AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new global::System.Drawing.Size(536, 648);
			Controls.Add(pnlEditControl);
			Controls.Add(panelControl1);
			Controls.Add(barDockControlLeft);
			Controls.Add(barDockControlRight);
			Controls.Add(barDockControlBottom);
			Controls.Add(barDockControlTop);
			IconOptions.ShowIcon = false;
			Name = "frmMultiSelectEdit";
			StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
			Text = global::IXLAVO.Util.TS.Translate(@" ");
			((global::System.ComponentModel.ISupportInitialize)(pnlEditControl)).EndInit();
			((global::System.ComponentModel.ISupportInitialize)(barFormManager)).EndInit();
			((global::System.ComponentModel.ISupportInitialize)(panelControl1)).EndInit();
			panelControl1.ResumeLayout(false);
			panelControl1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		private global::DevExpress.XtraBars.BarButtonItem btnSaveChanges;
		private global::DevExpress.XtraBars.BarManager barFormManager;
		private global::DevExpress.XtraBars.Bar bar1;
		private global::DevExpress.XtraBars.BarDockControl barDockControlTop;
		private global::DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private global::DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private global::DevExpress.XtraBars.BarDockControl barDockControlRight;
		private global::DevExpress.XtraEditors.PanelControl panelControl1;
		private global::DevExpress.XtraEditors.LabelControl labelControl2;
		private global::DevExpress.XtraEditors.LabelControl labelControl3;
		private global::DevExpress.XtraEditors.LabelControl lblUnsavedChanges;
		private global::DevExpress.XtraEditors.LabelControl lblDifferentValues;
		private global::DevExpress.XtraBars.BarButtonItem btnUndoChanges;

		#endregion

		private global::DevExpress.XtraEditors.PanelControl pnlEditControl;
	}
}
