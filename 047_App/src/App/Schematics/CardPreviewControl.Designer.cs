using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Util;

namespace App.Schematics
{
    partial class CardPreviewControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardPreviewControl));
            this.m_tabCtrl = new DevExpress.XtraTab.XtraTabControl();
            this.m_tabFront = new DevExpress.XtraTab.XtraTabPage();
            this.viewingWorkspaceFront = new PhotoIdCardDesigner();
            this.m_tabBack = new DevExpress.XtraTab.XtraTabPage();
            this.viewingWorkspaceBack = new PhotoIdCardDesigner();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabCtrl)).BeginInit();
            this.m_tabCtrl.SuspendLayout();
            this.m_tabFront.SuspendLayout();
            this.m_tabBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabCtrl
            // 
            this.m_tabCtrl.Dock = DockStyle.Fill;
            this.m_tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.m_tabCtrl.Name = "xtraTabControl1";
            this.m_tabCtrl.SelectedTabPage = this.m_tabFront;
            this.m_tabCtrl.Size = new System.Drawing.Size(570, 368);
            this.m_tabCtrl.TabIndex = 3;
            this.m_tabCtrl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_tabFront,
            this.m_tabBack});
            // 
            // tabCardFront
            // 
            this.m_tabFront.Controls.Add(this.viewingWorkspaceFront);
            this.m_tabFront.Name = "tabCardFront";
            this.m_tabFront.Size = new System.Drawing.Size(564, 340);
            this.m_tabFront.Text = TS.Translate("Front");
            // 
            // viewingWorkspaceFront
            // 
            this.viewingWorkspaceFront.CardModelContext = null;
            this.viewingWorkspaceFront.Dock = DockStyle.Fill;
            this.viewingWorkspaceFront.DocumentCenterPointF = ((System.Drawing.PointF)(resources.GetObject("viewingWorkspaceFront.DocumentCenterPointF")));
            this.viewingWorkspaceFront.DocumentScrollPositionF = ((System.Drawing.PointF)(resources.GetObject("viewingWorkspaceFront.DocumentScrollPositionF")));
            this.viewingWorkspaceFront.EnablePreview = false;
            this.viewingWorkspaceFront.Location = new System.Drawing.Point(0, 0);
            this.viewingWorkspaceFront.Name = "viewingWorkspaceFront";
            this.viewingWorkspaceFront.NoContent = false;
            this.viewingWorkspaceFront.Size = new System.Drawing.Size(564, 340);
            this.viewingWorkspaceFront.TabIndex = 0;
            this.viewingWorkspaceFront.ViewMode = ViewingMode.modeStandard;
            // 
            // m_tabBack
            // 
            this.m_tabBack.Controls.Add(this.viewingWorkspaceBack);
            this.m_tabBack.Name = "tabCardBack";
            this.m_tabBack.Size = new System.Drawing.Size(564, 340);
            this.m_tabBack.Text = TS.Translate("Back");
            // 
            // viewingWorkspaceBack
            // 
            this.viewingWorkspaceBack.CardModelContext = null;
            this.viewingWorkspaceBack.Dock = DockStyle.Fill;
            this.viewingWorkspaceBack.DocumentCenterPointF = ((System.Drawing.PointF)(resources.GetObject("viewingWorkspaceBack.DocumentCenterPointF")));
            this.viewingWorkspaceBack.DocumentScrollPositionF = ((System.Drawing.PointF)(resources.GetObject("viewingWorkspaceBack.DocumentScrollPositionF")));
            this.viewingWorkspaceBack.EnablePreview = false;
            this.viewingWorkspaceBack.Location = new System.Drawing.Point(0, 0);
            this.viewingWorkspaceBack.Name = "viewingWorkspaceBack";
            this.viewingWorkspaceBack.NoContent = false;
            this.viewingWorkspaceBack.Size = new System.Drawing.Size(564, 340);
            this.viewingWorkspaceBack.TabIndex = 1;
            this.viewingWorkspaceBack.ViewMode = ViewingMode.modeStandard;
            // 
            // ctlCardPreviewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabCtrl);
            this.Name = "ctlCardPreviewer";
            this.Size = new System.Drawing.Size(570, 368);
            ((System.ComponentModel.ISupportInitialize)(this.m_tabCtrl)).EndInit();
            this.m_tabCtrl.ResumeLayout(false);
            this.m_tabFront.ResumeLayout(false);
            this.m_tabBack.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl m_tabCtrl; 
        private DevExpress.XtraTab.XtraTabPage m_tabFront;
        private PhotoIdCardDesigner viewingWorkspaceFront;
        private DevExpress.XtraTab.XtraTabPage m_tabBack;
        private PhotoIdCardDesigner viewingWorkspaceBack;

    }
}
