/*
 * Builds the dashboard for an RF expander module: four status rows show the name, bus presence,
 * licensing and firmware version from the module cache. InitializeComponent puts one docked editor
 * on the inherited general tab and hides the status and doors tabs.
 */
using IXLAVO.Integriti.SharedTypes.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    public class RfExpanderDashboardControl : ModuleDashboardControl
    {
        private IContainer components;

        private RadioExpanderGeneralEditor ctlRFExpanderGeneralEditor1;

        public RfExpanderDashboardControl()
        {
            this.InitializeComponent();
        }


        protected override List<StatusItem> CreateComponents()
        {
            // Version reads State.FirmwareVersion through its placeholder. Online tells a missing
            // State (unknown icon) apart from a module absent from the bus (cross).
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
        /// The inherited tab control and general page stay in BeginInit and SuspendLayout until the
        /// end. This way the editor's fill docking is laid out once, after every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctlRFExpanderGeneralEditor1 = new RadioExpanderGeneralEditor();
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
            this.generalPage.Controls.Add(this.ctlRFExpanderGeneralEditor1);
            // 
            // statusPage
            // 
            this.statusPage.PageVisible = false;
            // 
            // doorsPage
            // 
            this.doorsPage.PageVisible = false;
            // 
            // ctlRFExpanderGeneralEditor1
            // 
            this.ctlRFExpanderGeneralEditor1.CacheBindingSource = null;
            this.ctlRFExpanderGeneralEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlRFExpanderGeneralEditor1.Location = new System.Drawing.Point(0, 0);
            this.ctlRFExpanderGeneralEditor1.ModuleCache = null;
            this.ctlRFExpanderGeneralEditor1.Name = "ctlRFExpanderGeneralEditor1";
            this.ctlRFExpanderGeneralEditor1.Query = null;
            this.ctlRFExpanderGeneralEditor1.Size = new System.Drawing.Size(1003, 632);
            this.ctlRFExpanderGeneralEditor1.TabIndex = 0;
            // 
            // RfExpanderDashboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctlRFExpanderDashboardControl";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.generalPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
