/*
 * Builds the dashboard for an intelligent reader module. CreateComponents returns six status rows
 * that turn the cached module state into text or pass, cross and unknown icons.
 * InitializeComponent fills the inherited general tab with an editor above a splitter and a
 * grouped bus device viewer, and hides the status tab.
 */
using static IXLAVO.Integriti.Reports.SystemInputMapping;
using IXLAVO.Integriti.SharedTypes.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    public class IntelligentReaderDashboardControl : ModuleDashboardControl
    {
        private IContainer components;

        private IntelligentReaderGeneralEditor ctlIntelligentReaderGeneralEditor1;

        private GroupControl groupControl1;
        private UnibusViewer ctlUnibusViewer1;
        private SplitterControl splitterControl3;

        public IntelligentReaderDashboardControl()
        {
            this.InitializeComponent();
        }


        protected override List<StatusItem> CreateComponents()
        {
            // Online has three outcomes: no State gives the unknown icon, PresentOnBus explicitly
            // false gives a cross, and anything else gives a pass. Licensed has only two, so a
            // missing State shows the same cross as an unlicensed module. AC Supply and Battery
            // pass the ACFail and LowBatt inputs to GetInputStateIcon.
            return new List<StatusItem>
            {
                new FormattedStatusItem
                {
                    DisplayName = "Name",
                    ValueText = "%Module.Name%"
                },
                new ImageStatusItem
                {
                    DisplayName = "Online",
                    ImageEvaluation = (ModuleComponentCache x) => x.State == null ? ImageResources.DBEdit_Unknown_16x16 : (x.State.PresentOnBus == false ? ImageResources.Icon_Cross : ImageResources.DBEdit_Pass_16x16)
                },
                new ImageStatusItem
                {
                    DisplayName = "Licensed",
                    ImageEvaluation = (ModuleComponentCache x) => x.State != null && x.State.Licensed ? ImageResources.DBEdit_Pass_16x16 : ImageResources.Icon_Cross
                },
                new FormattedStatusItem
                {
                    DisplayName = "Version",
                    ValueText = "%State.FirmwareVersion%"
                },
                new ImageStatusItem
                {
                    DisplayName = "AC Supply",
                    ImageEvaluation = (ModuleComponentCache x) => GetInputStateIcon(x, SystemInputIdentifier.ACFail)
                },
                new ImageStatusItem
                {
                    DisplayName = "Battery",
                    ImageEvaluation = (ModuleComponentCache x) => GetInputStateIcon(x, SystemInputIdentifier.LowBatt)
                }
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Docking follows the Controls order in reverse. groupControl1 is added last, so it takes
        /// the bottom 128 pixels (504 to 632). The splitter docks above it (499 to 504), and the
        /// editor fills the remaining 499. Reordering the Add calls changes this stacking.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctlIntelligentReaderGeneralEditor1 = new IntelligentReaderGeneralEditor();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.ctlUnibusViewer1 = new UnibusViewer();
            this.splitterControl3 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.generalPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.SelectedTabPage = this.generalPage;
            // 
            // generalPage
            // 
            this.generalPage.Controls.Add(this.ctlIntelligentReaderGeneralEditor1);
            this.generalPage.Controls.Add(this.splitterControl3);
            this.generalPage.Controls.Add(this.groupControl1);
            // 
            // statusPage
            // 
            this.statusPage.PageVisible = false;
            // 
            // ctlIntelligentReaderGeneralEditor1
            // 
            this.ctlIntelligentReaderGeneralEditor1.CacheBindingSource = null;
            this.ctlIntelligentReaderGeneralEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlIntelligentReaderGeneralEditor1.Location = new System.Drawing.Point(0, 0);
            this.ctlIntelligentReaderGeneralEditor1.ModuleCache = null;
            this.ctlIntelligentReaderGeneralEditor1.Name = "ctlIntelligentReaderGeneralEditor1";
            this.ctlIntelligentReaderGeneralEditor1.Query = null;
            this.ctlIntelligentReaderGeneralEditor1.Size = new System.Drawing.Size(1003, 499);
            this.ctlIntelligentReaderGeneralEditor1.TabIndex = 0;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.ctlUnibusViewer1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl1.Location = new System.Drawing.Point(0, 504);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(1003, 128);
            this.groupControl1.TabIndex = 5;
            this.groupControl1.Text = TS.Translate("Unibus Devices");
            // 
            // ctlUnibusViewer1
            // 
            this.ctlUnibusViewer1.CacheBindingSource = null;
            this.ctlUnibusViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlUnibusViewer1.Location = new System.Drawing.Point(2, 21);
            this.ctlUnibusViewer1.ModuleCache = null;
            this.ctlUnibusViewer1.Name = "ctlUnibusViewer1";
            this.ctlUnibusViewer1.Query = null;
            this.ctlUnibusViewer1.Size = new System.Drawing.Size(999, 105);
            this.ctlUnibusViewer1.TabIndex = 1;
            // 
            // splitterControl3
            // 
            this.splitterControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterControl3.Location = new System.Drawing.Point(0, 499);
            this.splitterControl3.Name = "splitterControl3";
            this.splitterControl3.Size = new System.Drawing.Size(1003, 5);
            this.splitterControl3.TabIndex = 6;
            this.splitterControl3.TabStop = false;
            // 
            // IntelligentReaderDashboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctlIntelligentReaderDashboardControl";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.generalPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
