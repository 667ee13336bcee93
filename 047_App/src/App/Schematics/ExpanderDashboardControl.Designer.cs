#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

using System.Collections.Generic;
using System.ComponentModel;
using static IXLAVO.Integriti.Reports.SystemInputMapping;

namespace App.Schematics
{
    /// <summary>
    /// The dashboard control for expander modules.
    /// </summary>
    public class ExpanderDashboardControl : ModuleDashboardControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The data view shown on the Expander Detail Page.
        /// </summary>
        private ExpanderGeneralEditor serial3InputRTADataView;

        /// <inheritdoc />
        public ExpanderDashboardControl()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override List<StatusItem> CreateComponents()
        {
            // Setup the Module info at top of the page.
            return new List<StatusItem>()
            {
                new FormattedStatusItem()
                {
                    DisplayName = "Name",
                    ValueText = "%Module.Name%"
                },
                new ImageStatusItem()
                {
                    DisplayName = "Online",
                    ImageEvaluation = cacheItem =>
                    {
                        if (cacheItem.State == null)
                        {
                            return ImageResources.DBEdit_Unknown_16x16;
                        }
                        if (cacheItem.State.PresentOnBus == true)
                        {
                            return ImageResources.DBEdit_Pass_16x16;
                        }
                        return
                ImageResources.Icon_Cross;
                    }
                },
                new ImageStatusItem()
                {
                    DisplayName = "Licensed",
                    ImageEvaluation = cacheItem =>
                    {
                        if (cacheItem.State != null && cacheItem.State.Licensed == true)
                        {
                            return ImageResources.DBEdit_Pass_16x16;
                        }
                        return
                                                    ImageResources.Icon_Cross;
                    }
                },
                new FormattedStatusItem()
                {
                    DisplayName = "Version",
                    ValueText = "%State.FirmwareVersion%"
                },
                new ImageStatusItem()
                {
                    DisplayName = "AC Supply", ImageEvaluation = (cacheItem) =>
                    {
                        return GetInputStateIcon(cacheItem, SystemInputIdentifier.ACFail);
                    }
                },
                new ImageStatusItem()
                {
                    DisplayName = "Battery", ImageEvaluation = (cacheItem) =>
                    {
                        return GetInputStateIcon(cacheItem, SystemInputIdentifier.LowBatt);
                    }
                }
            };
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serial3InputRTADataView = new ExpanderGeneralEditor();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.generalPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.inputsPage.Size = new System.Drawing.Size(1003, 634);
            this.tabControl.SelectedTabPage = this.generalPage;
            this.generalPage.Controls.Add(this.serial3InputRTADataView);
            this.statusPage.PageVisible = false;
            this.doorsPage.PageVisible = false;
            // 
            // ctlExpanderGeneralEditor1
            // 
            this.serial3InputRTADataView.CacheBindingSource = null; 
            this.serial3InputRTADataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serial3InputRTADataView.Location = new System.Drawing.Point(0, 0);
            this.serial3InputRTADataView.ModuleCache = null;
            this.serial3InputRTADataView.Name = "ctlExpanderGeneralEditor1";
            this.serial3InputRTADataView.Query = null;
            this.serial3InputRTADataView.Size = new System.Drawing.Size(1003, 634);
            this.serial3InputRTADataView.TabIndex = 0;
            // 
            // ctlExpanderDashboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctlExpanderDashboardControl";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.generalPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
    #pragma warning restore CS1591
}
