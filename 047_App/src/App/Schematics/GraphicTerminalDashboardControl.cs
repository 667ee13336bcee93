/*
 * Builds the dashboard for a graphic terminal module. The constructor runs InitializeComponent,
 * which places a GraphicTerminalGeneralEditor filling the general page and hides the status and
 * doors pages, and CreateComponents supplies the header status items. The header shows the module
 * name and firmware version as placeholder text, plus online and licensed icons worked out from
 * each cache item's State. The tab control and pages come from the ModuleDashboardControl base, so
 * InitializeComponent suspends layout while changing them and resumes it afterwards.
 */
using System.Collections.Generic;

namespace App.Schematics
{
    /// <summary>
    /// The dashboard control for graphic terminal modules.
    /// </summary>
    public class GraphicTerminalDashboardControl : ModuleDashboardControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created in InitializeComponent with its cache, binding source and query all left null.
        /// </summary>
        private GraphicTerminalGeneralEditor serial3GraphicTerminalDataView;

        private void InitializeComponent()
        {
            this.serial3GraphicTerminalDataView = new GraphicTerminalGeneralEditor();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.generalPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.auxiliariesPage.Size = new System.Drawing.Size(772, 503);
            this.tabControl.SelectedTabPage = this.generalPage;
            this.tabControl.Size = new System.Drawing.Size(778, 534);
            this.generalPage.Controls.Add(this.serial3GraphicTerminalDataView);
            this.generalPage.Size = new System.Drawing.Size(772, 503);
            this.statusPage.PageVisible = false;
            this.doorsPage.PageVisible = false;
            // 
            // ctlGraphicTerminalGeneralEditor1
            // 
            this.serial3GraphicTerminalDataView.CacheBindingSource = null;
            this.serial3GraphicTerminalDataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serial3GraphicTerminalDataView.Location = new System.Drawing.Point(0, 0);
            this.serial3GraphicTerminalDataView.ModuleCache = null;
            this.serial3GraphicTerminalDataView.Name = "ctlGraphicTerminalGeneralEditor1";
            this.serial3GraphicTerminalDataView.Query = null;
            this.serial3GraphicTerminalDataView.Size = new System.Drawing.Size(772, 503);
            this.serial3GraphicTerminalDataView.TabIndex = 0;
            // 
            // ctlGraphicTerminalDashboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctlGraphicTerminalDashboardControl";
            this.Size = new System.Drawing.Size(1045, 534);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.generalPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <inheritdoc />
        public GraphicTerminalDashboardControl()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override List<StatusItem> CreateComponents()
        {
            // Setup the Module info at top of the page.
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
                           ImageEvaluation = cacheItem =>
                            {
                                // With no State the bus presence is not known, so the unknown icon
                                // is shown rather than the cross.
                                if (cacheItem.State == null)
                                {
                                    return ImageResources.DBEdit_Unknown_16x16;
                                }

                                return cacheItem.State.PresentOnBus
                                    ? ImageResources.DBEdit_Pass_16x16
                                    : ImageResources.Icon_Cross;
                            }
                       },
                       new ImageStatusItem
                       {
                           DisplayName = "Licensed",
                           ImageEvaluation = cacheItem =>
                           {
                                // Unlike Online, a missing State here counts as not licensed and
                                // shows the cross.
                                return cacheItem.State != null && cacheItem.State.Licensed
                                    ? ImageResources.DBEdit_Pass_16x16
                                    : ImageResources.Icon_Cross;
                            }
                       },
                       new FormattedStatusItem
                       {
                           DisplayName = "Version",
                           ValueText = "%State.FirmwareVersion%"
                       }
                   };
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Container-held components are freed only on an explicit dispose, while the base
            // class is always called.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
