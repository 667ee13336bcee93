using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Util;

namespace App.Schematics
{
    partial class DoorScheduleListForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarButtonItem btnFuture;
        private DevExpress.XtraBars.BarButtonItem btnThisWeek;
        private DevExpress.XtraBars.BarButtonItem btnThisMonth;
        private DevExpress.XtraBars.BarButtonItem btnToday;
        private DevExpress.XtraBars.BarButtonItem btnCompleted;
        private DevExpress.XtraBars.BarButtonItem btnActive;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorScheduleListForm));
            ctlEntityList1 = new EntityListView();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            bar1 = new DevExpress.XtraBars.Bar();
            btnAdd = new DevExpress.XtraBars.BarButtonItem();
            btnEdit = new DevExpress.XtraBars.BarButtonItem();
            btnDelete = new DevExpress.XtraBars.BarButtonItem();
            bar2 = new DevExpress.XtraBars.Bar();
            btnFuture = new DevExpress.XtraBars.BarButtonItem();
            btnToday = new DevExpress.XtraBars.BarButtonItem();
            btnThisWeek = new DevExpress.XtraBars.BarButtonItem();
            btnThisMonth = new DevExpress.XtraBars.BarButtonItem();
            btnActive = new DevExpress.XtraBars.BarButtonItem();
            btnCompleted = new DevExpress.XtraBars.BarButtonItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            IRHyperlinkEdit1 = new IRHyperlinkEdit();
            labelControl1 = new Label();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)IRHyperlinkEdit1.Properties).BeginInit();
            SuspendLayout();
            // 
            // ctlEntityList1
            // 
            ctlEntityList1.EntityRefreshType = IXLAVO.Integriti.SharedTypes.RPCInterfaces.EntityRefreshTypes.Fast;
            ctlEntityList1.AllowFilter = true;
            ctlEntityList1.AllowModifyColumns = true;
            ctlEntityList1.AllowSort = true;
            ctlEntityList1.Dock = DockStyle.Fill;
            ctlEntityList1.LayoutXml = resources.GetString("ctlEntityList1.GridViewLayout");
            ctlEntityList1.ListEmptyText = null;
            ctlEntityList1.Location = new Point(150, 24);
            ctlEntityList1.Margin = new Padding(4);
            ctlEntityList1.Name = "ctlEntityList1";
            ctlEntityList1.CurrentIndex = -1;
            ctlEntityList1.LiveRefreshPaused = false;
            ctlEntityList1.Size = new Size(930, 582);
            ctlEntityList1.TabIndex = 0;
            // 
            // barManager1
            // 
            barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { bar1, bar2 });
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { btnAdd, btnDelete, btnEdit, btnFuture, btnThisWeek, btnThisMonth, btnCompleted, btnActive, btnToday });
            barManager1.MaxItemId = 9;
            // 
            // bar1
            // 
            bar1.BarName = "Tools";
            bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Left;
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Left;
            bar1.FloatLocation = new Point(6245, 982);
            bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnAdd), new DevExpress.XtraBars.LinkPersistInfo(btnEdit), new DevExpress.XtraBars.LinkPersistInfo(btnDelete) });
            bar1.OptionsBar.AllowQuickCustomization = false;
            bar1.OptionsBar.DisableClose = true;
            bar1.OptionsBar.DisableCustomization = true;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.Text = TS.Translate("Tools");
            // 
            // btnAdd
            // 
            btnAdd.Caption = TS.Translate("Add New");
            btnAdd.Id = 0;
            btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            btnAdd.ImageOptions.SvgImageSize = new Size(16, 16);
            btnAdd.Name = "btnAdd";
            btnAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnAdd.ItemClick += btnAdd_ItemClick;
            // 
            // btnEdit
            // 
            btnEdit.Caption = TS.Translate("Edit");
            btnEdit.Id = 2;
            btnEdit.ImageOptions.Image = ImageResources.EditBar_DefaultEditor_16x16;
            btnEdit.Name = "btnEdit";
            btnEdit.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnEdit.ItemClick += btnEdit_ItemClick;
            // 
            // btnDelete
            // 
            btnDelete.Caption = TS.Translate("Delete");
            btnDelete.Id = 1;
            btnDelete.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            btnDelete.ImageOptions.SvgImageSize = new Size(16, 16);
            btnDelete.Name = "btnDelete";
            btnDelete.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnDelete.ItemClick += btnDelete_ItemClick;
            // 
            // bar2
            // 
            bar2.BarName = "Custom Filters";
            bar2.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            bar2.DockCol = 0;
            bar2.DockRow = 0;
            bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar2.FloatLocation = new Point(5858, 948);
            bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnFuture), new DevExpress.XtraBars.LinkPersistInfo(btnToday), new DevExpress.XtraBars.LinkPersistInfo(btnThisWeek), new DevExpress.XtraBars.LinkPersistInfo(btnThisMonth), new DevExpress.XtraBars.LinkPersistInfo(btnActive), new DevExpress.XtraBars.LinkPersistInfo(btnCompleted) });
            bar2.OptionsBar.AllowQuickCustomization = false;
            bar2.OptionsBar.MinHeight = 150;
            bar2.OptionsBar.RotateWhenVertical = false;
            bar2.OptionsBar.UseWholeRow = true;
            bar2.Text = TS.Translate("Custom 3");
            // 
            // btnFuture
            // 
            btnFuture.Border = BorderStyles.Simple;
            btnFuture.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            btnFuture.Caption = TS.Translate("Future");
            btnFuture.Down = true;
            btnFuture.GroupIndex = 1;
            btnFuture.Id = 3;
            btnFuture.Name = "btnFuture";
            btnFuture.ItemClick += btnFuture_ItemClick;
            // 
            // btnToday
            // 
            btnToday.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            btnToday.Caption = TS.Translate("Today");
            btnToday.GroupIndex = 1;
            btnToday.Id = 8;
            btnToday.Name = "btnToday";
            btnToday.ItemClick += btnToday_ItemClick;
            // 
            // btnThisWeek
            // 
            btnThisWeek.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            btnThisWeek.Caption = TS.Translate("This Week");
            btnThisWeek.GroupIndex = 1;
            btnThisWeek.Id = 4;
            btnThisWeek.Name = "btnThisWeek";
            btnThisWeek.ItemClick += btnThisWeek_ItemClick;
            // 
            // btnThisMonth
            // 
            btnThisMonth.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            btnThisMonth.Caption = TS.Translate("This Month");
            btnThisMonth.GroupIndex = 1;
            btnThisMonth.Id = 5;
            btnThisMonth.Name = "btnThisMonth";
            btnThisMonth.ItemClick += btnThisMonth_ItemClick;
            // 
            // btnActive
            // 
            btnActive.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            btnActive.Caption = TS.Translate("Active");
            btnActive.GroupIndex = 1;
            btnActive.Id = 7;
            btnActive.Name = "btnActive";
            btnActive.ItemClick += btnActive_ItemClick;
            // 
            // btnCompleted
            // 
            btnCompleted.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            btnCompleted.Caption = TS.Translate("Completed");
            btnCompleted.GroupIndex = 1;
            btnCompleted.Id = 6;
            btnCompleted.Name = "btnCompleted";
            btnCompleted.ItemClick += btnCompleted_ItemClick;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Margin = new Padding(2);
            barDockControlTop.Size = new Size(1080, 24);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 606);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Margin = new Padding(2);
            barDockControlBottom.Size = new Size(1080, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 24);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Margin = new Padding(2);
            barDockControlLeft.Size = new Size(150, 582);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(1080, 24);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Margin = new Padding(2);
            barDockControlRight.Size = new Size(0, 582);
            // 
            // IRHyperlinkEdit1
            // 
            IRHyperlinkEdit1.Location = new Point(426, 2);
            IRHyperlinkEdit1.Margin = new Padding(2);
            IRHyperlinkEdit1.MenuManager = barManager1;
            IRHyperlinkEdit1.Name = "m_freeAccessTimePeriod";
            IRHyperlinkEdit1.Properties.ReadOnly = false;
            IRHyperlinkEdit1.Size = new Size(200, 20);
            IRHyperlinkEdit1.TabIndex = 5;
            // 
            // labelControl1
            // 
            labelControl1.AutoSize = true;
            labelControl1.Location = new Point(293, 6);
            labelControl1.Margin = new Padding(2, 0, 2, 0);
            labelControl1.Name = "m_freeAccessTimePeriodLabel";
            labelControl1.Size = new Size(123, 13);
            labelControl1.TabIndex = 10;
            labelControl1.Text = TS.Translate("Free Access Time Period");            
            // 
            // frmEditDoorSchedulesForDoor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1080, 606);
            Controls.Add(labelControl1);
            Controls.Add(IRHyperlinkEdit1);
            Controls.Add(ctlEntityList1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            IconOptions.ShowIcon = false;
            Margin = new Padding(2);
            Name = "frmEditDoorSchedulesForDoor";
            StartPosition = FormStartPosition.CenterParent;
            Text = TS.Translate("Showing Door Schedules for Door 1");
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)IRHyperlinkEdit1.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private EntityListView ctlEntityList1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        private DevExpress.XtraBars.BarButtonItem btnEdit;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
    }
}
