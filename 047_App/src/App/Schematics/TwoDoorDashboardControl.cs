/*
 * Dashboard for a two-door module: it supplies four status rows through CreateComponents and, in
 * InitializeComponent, places a general editor on the inherited general tab and hides the
 * inherited status tab.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXLAVO.Integriti.SharedTypes.DTO;

namespace App.Schematics
{
    public class TwoDoorDashboardControl : ModuleDashboardControl
    {
        public TwoDoorDashboardControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Online has three outcomes: a null State shows the unknown image, then PresentOnBus picks
        /// pass or cross. Licensed treats a null State as unlicensed and shows the cross.
        /// </summary>
        protected override List<StatusItem> CreateComponents()
        {
            return new List<StatusItem>
            {
                new FormattedStatusItem { DisplayName = "Name", ValueText = "%Module.Name%" },
                new ImageStatusItem { DisplayName = "Online", ImageEvaluation = (a) => a.State == null ? ImageResources.DBEdit_Unknown_16x16 : (a.State.PresentOnBus ? ImageResources.DBEdit_Pass_16x16 : ImageResources.Icon_Cross) },
                new FormattedStatusItem { DisplayName = "Version", ValueText = "%State.FirmwareVersion%" },
                new ImageStatusItem { DisplayName = "Licensed", ImageEvaluation = (a) => a.State != null && a.State.Licensed ? ImageResources.DBEdit_Pass_16x16 : ImageResources.Icon_Cross },
            };
        }

        /// <summary>
        /// The tab control and pages are inherited. Layout is suspended before the edits and
        /// resumed after, so they apply in one layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctlTwoDoorGeneralEditor1 = new TwoDoorGeneralEditor();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.generalPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.SelectedTabPage = this.generalPage;
            // 
            // generalPage
            // 
            this.generalPage.Controls.Add(this.ctlTwoDoorGeneralEditor1);
            // 
            // statusPage
            // 
            this.statusPage.PageVisible = false;
            // 
            // ctlTwoDoorGeneralEditor1
            // 
            this.ctlTwoDoorGeneralEditor1.CacheBindingSource = null;
            this.ctlTwoDoorGeneralEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlTwoDoorGeneralEditor1.Location = new System.Drawing.Point(0, 0);
            this.ctlTwoDoorGeneralEditor1.ModuleCache = null;
            this.ctlTwoDoorGeneralEditor1.Name = "ctlTwoDoorGeneralEditor1";
            this.ctlTwoDoorGeneralEditor1.Query = null;
            this.ctlTwoDoorGeneralEditor1.Size = new System.Drawing.Size(1003, 632);
            this.ctlTwoDoorGeneralEditor1.TabIndex = 0;
            // 
            // TwoDoorDashboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctlTwoDoorDashboardControl";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.generalPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Designer code

        private System.ComponentModel.IContainer components = null;
        private TwoDoorGeneralEditor ctlTwoDoorGeneralEditor1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
