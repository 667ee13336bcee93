/*
 * Builds the dashboard for an LCD terminal module: three status rows give its name and icons for
 * bus presence and licensing. The inherited general tab holds a single docked editor, and the
 * status and doors tabs are hidden.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integriti.SharedTypes.DTO;

namespace App.Schematics
{
    public class LcdTerminalDashboardControl : ModuleDashboardControl
    {
        private IContainer components;

        private LcdTerminalGeneralEditor ctlLCDTerminalGeneralEditor1;

        public LcdTerminalDashboardControl()
        {
            this.InitializeComponent();
        }


        protected override List<StatusItem> CreateComponents()
        {
            // As in the other dashboards, a null State shows the unknown icon only for Online.
            // Licensed treats a null State as a cross.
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
        /// Unlike the other dashboards, this one sets fixed sizes: the 1054-wide control holds a
        /// 787 by 534 tab control, whose 781 by 503 pages match the editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctlLCDTerminalGeneralEditor1 = new LcdTerminalGeneralEditor();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.generalPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // auxiliariesPage
            // 
            this.auxiliariesPage.Size = new System.Drawing.Size(781, 503);
            // 
            // tabControl
            // 
            this.tabControl.SelectedTabPage = this.generalPage;
            this.tabControl.Size = new System.Drawing.Size(787, 534);
            // 
            // generalPage
            // 
            this.generalPage.Controls.Add(this.ctlLCDTerminalGeneralEditor1);
            this.generalPage.Size = new System.Drawing.Size(781, 503);
            // 
            // statusPage
            // 
            this.statusPage.PageVisible = false;
            // 
            // doorsPage
            // 
            this.doorsPage.PageVisible = false;
            // 
            // ctlLCDTerminalGeneralEditor1
            // 
            this.ctlLCDTerminalGeneralEditor1.CacheBindingSource = null;
            this.ctlLCDTerminalGeneralEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlLCDTerminalGeneralEditor1.Location = new System.Drawing.Point(0, 0);
            this.ctlLCDTerminalGeneralEditor1.ModuleCache = null;
            this.ctlLCDTerminalGeneralEditor1.Name = "ctlLCDTerminalGeneralEditor1";
            this.ctlLCDTerminalGeneralEditor1.Query = null;
            this.ctlLCDTerminalGeneralEditor1.Size = new System.Drawing.Size(781, 503);
            this.ctlLCDTerminalGeneralEditor1.TabIndex = 0;
            // 
            // LcdTerminalDashboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctlLCDTerminalDashboardControl";
            this.Size = new System.Drawing.Size(1054, 534);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.generalPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
