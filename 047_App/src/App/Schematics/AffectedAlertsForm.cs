using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// Form used to show unfinalized alerts filtered to a subset of entities/clusters/areas etc.
    /// </summary>
    public class AffectedAlertsForm : XtraForm
    {
        private IContainer components = null;
        private AlertView2 m_ctlAlertView1;

        /// <summary>
        /// Construct an AffectedAlertsForm with no filter. 
        /// </summary>
        public AffectedAlertsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialise the control to show alerts affecting the entities specified.
        /// </summary>
        /// <param name="selectedEntityIds">Collection of IDs to include in the filter.</param>
        public void FilterByEntityIds(IEnumerable<long> selectedEntityIds)
        {
            // An alert matches when any of its affected-entity rows points at one of the given
            // IDs, so an alert touching two selected entities still appears once; an empty ID list
            // leaves the filter matching nothing.
            m_ctlAlertView1.CustomFilter = Filter.CollectionContains(nameof(Alert.AffectedEntities),
                Filter.Subquery(typeof(AlertAfectedEntity), nameof(AlertAfectedEntity.ID))
                      .Where(Filter.AnyOf(nameof(AlertAfectedEntity.Entity), selectedEntityIds)));
        }

        /// <summary>
        /// Create and show the alert view filtered to any of the supplied entities.
        /// </summary>
        /// <param name="selectedEntities">The entities that are the focus of this view.</param>
        public static void ShowForEntities(IEnumerable<Entity> selectedEntities)
        {
            var form = new AffectedAlertsForm();
            // The filter is set before Show so the view first appears already filtered.
            form.FilterByEntityIds(selectedEntities.Select(i => i.ID));
            // selectedEntities is enumerated up to four times (Select, Count twice, First), so a
            // lazy sequence is re-evaluated each time and must yield the same items; exactly one
            // entity gives its name in the title, while zero or several give a count, e.g. "Alerts
            // Affecting 3 items".
            if (selectedEntities.Count() == 1)
            {
                form.Text = TS.TranslateFS("Alerts Affecting {0}", selectedEntities.First().Name);
            }
            else
            {
                form.Text = TS.TranslateFS("Alerts Affecting {0} items", selectedEntities.Count());
            }
            // Owned by the main form, so the window stays above it and closes with it; Show
            // returns at once without waiting for this form to close.
            form.Show(ClientMetadataHolder.Instance.MainForm);
        }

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
            this.m_ctlAlertView1 = new AlertView2();
            this.SuspendLayout();

            // m_ctlAlertView1
            this.m_ctlAlertView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctlAlertView1.Location = new System.Drawing.Point(0, 0);
            this.m_ctlAlertView1.Name = "ctlAlertView1";
            this.m_ctlAlertView1.Size = new System.Drawing.Size(793, 497);
            this.m_ctlAlertView1.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(793, 497);
            this.Controls.Add(this.m_ctlAlertView1);
            this.Name = "frmShowAlertFilteredView";
            this.ShowIcon = false;
            this.Text = TS.Translate("Un-finalized Alerts ");
            this.ResumeLayout(false);
        }

        #endregion
    }
}
