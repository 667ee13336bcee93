using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    partial class CommsTaskViewer
    {
        private System.ComponentModel.IContainer components = null;
        private PanelControl panelControl1;
        private SimpleButton btnStopCommsTask;
        private SimpleButton btnStartCommsTask;
        private SimpleButton btnRestartCommsTask;
        private DashboardList ctlDashboardList1;
        private SimpleButton btnEdit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            panelControl1 = new PanelControl();
            btnRestartCommsTask = new SimpleButton();
            btnStopCommsTask = new SimpleButton();
            btnStartCommsTask = new SimpleButton();
            ctlDashboardList1 = new DashboardList();
            btnEdit = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(panelControl1)).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(btnEdit);
            panelControl1.Controls.Add(btnRestartCommsTask);
            panelControl1.Controls.Add(btnStopCommsTask);
            panelControl1.Controls.Add(btnStartCommsTask);
            panelControl1.Dock = DockStyle.Top;
            panelControl1.Location = new Point(0, 0);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(1046, 39);
            panelControl1.TabIndex = 1;
            // 
            // btnRestartCommsTask
            // 
            btnRestartCommsTask.Image = ImageResources.DBEdit_Refresh_16x16;
            btnRestartCommsTask.Location = new Point(314, 8);
            btnRestartCommsTask.Name = "btnRestartCommsTask";
            btnRestartCommsTask.Size = new Size(96, 23);
            btnRestartCommsTask.TabIndex = 2;
            btnRestartCommsTask.Text = TS.Translate("Restart");
            btnRestartCommsTask.Click += btnRestartCommsTask_Click;
            // 
            // btnStopCommsTask
            // 
            btnStopCommsTask.Image = ImageResources.DBEdit_Disconnect_16x16;
            btnStopCommsTask.Location = new Point(212, 8);
            btnStopCommsTask.Name = "btnStopCommsTask";
            btnStopCommsTask.Size = new Size(96, 23);
            btnStopCommsTask.TabIndex = 1;
            btnStopCommsTask.Text = TS.Translate("Stop");
            btnStopCommsTask.Click += btnStopCommsTask_Click;
            // 
            // btnStartCommsTask
            // 
            btnStartCommsTask.ImageOptions.SvgImage = ImageResources.DBEdit_CommsTask;
            btnStartCommsTask.ImageOptions.SvgImageSize = new Size(16, 16);
            btnStartCommsTask.Location = new Point(110, 8);
            btnStartCommsTask.Name = "btnStartCommsTask";
            btnStartCommsTask.Size = new Size(96, 23);
            btnStartCommsTask.TabIndex = 0;
            btnStartCommsTask.Text = TS.Translate("Start");
            btnStartCommsTask.Click += btnStartCommsTask_Click;
            // 
            // ctlDashboardList1
            // 
            ctlDashboardList1.Dock = DockStyle.Fill;
            ctlDashboardList1.ListEmptyText = null;
            ctlDashboardList1.Location = new Point(0, 39);
            ctlDashboardList1.Name = "ctlDashboardList1";
            ctlDashboardList1.Size = new Size(1046, 313);
            ctlDashboardList1.TabIndex = 2;
            // 
            // btnEdit
            // 
            btnEdit.Image = ImageResources.EditBar_DefaultEditor_16x16;
            btnEdit.Location = new Point(8, 8);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new Size(96, 23);
            btnEdit.TabIndex = 3;
            btnEdit.Text = TS.Translate("Edit");
            btnEdit.Click += btnEdit_Click;
            // 
            // ctlDashboardCommsTaskViewer
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ctlDashboardList1);
            Controls.Add(panelControl1);
            Name = "ctlDashboardCommsTaskViewer";
            Size = new Size(1046, 352);
            ((System.ComponentModel.ISupportInitialize)(panelControl1)).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
