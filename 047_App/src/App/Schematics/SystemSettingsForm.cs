/*
 * Loads the system settings record when the form is shown, falling back to the utility service if
 * no stored record is found, and binds it to a searchable property grid. Before binding, it
 * appends any health-monitor log event type that the record lacks. The HealthMonitorSettings row
 * is edited through a button that opens a separate dialog. OK saves the entity and then calls the
 * utility service's health monitor update. Every handler works on the one settings object, which
 * stays null until Shown runs.
 */
using App.Schematics;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.UI;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static IXLAVO.UI.ctlIRSearchablePropertyGrid;

namespace App.Schematics
{
    public class SystemSettingsForm : XtraForm
    {
        SystemSettings m_oSystemSettings;

        private IContainer components;
        private SimpleButton btnOK;
        private SearchablePropertyGrid pgSettings;
        public RepositoryItemButtonEdit healthMonitorEditButton;

        public SystemSettingsForm()
        {
            InitializeComponent();

            // The button editor only exists after InitializeComponent, so the handler is attached
            // here rather than before that call.
            healthMonitorEditButton.ButtonClick += BtnEditHealthMonitor_ButtonClick;

        }

        private void frmSystemSettings_Shown(object sender, EventArgs e)
        {
            m_oSystemSettings = ClientContext.ClientSession.DataServices.CreateQuery<SystemSettings>().FirstResult();
            if (m_oSystemSettings == null)
            {
                m_oSystemSettings = ClientContext.ClientSession.Services.UtilityServices.GetSystemSettings();
            }
            // This runs before binding so the grid shows the completed event list.
            AddNewLogEventsIfMissing();
            pgSettings.SelectedObject = m_oSystemSettings;
        }

        private void AddNewLogEventsIfMissing()
        {
            //make sure we have all the new events for this version
            var settings = m_oSystemSettings.HealthMonitorSettings;
            foreach (HealthMonitorLogEventTypes logEvent in Enum.GetValues(typeof(HealthMonitorLogEventTypes)))
            {
                if (settings.LogEventInfo.Find(le => le.LogEventType == logEvent) == null)
                {
                    // Entries already present are kept as they are; only missing enum values get
                    // the predefined entry appended.
                    settings.LogEventInfo.Add(HealthMonitorSettings.PreDefiniedLogEvents.Find(le => le.LogEventType == logEvent));
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClientContext.ClientSession.DataServices.SaveEntity(m_oSystemSettings);
            ClientContext.ClientSession.Services.UtilityServices.UpdateHealthMonitorSettings();
        }

        private void pgSettings_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            // Only this row gets the button editor; other rows return unhandled and keep the
            // grid's default editor.
            if (e.RowProperties.FieldName == "HealthMonitorSettings")
            {
                e.RepositoryItem = healthMonitorEditButton;
            }
            else { return; }
            e.Handled = true;
        }

        private void BtnEditHealthMonitor_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (HealthMonitorSettingsForm dlg = new HealthMonitorSettingsForm())
            {
                dlg.Settings = m_oSystemSettings.HealthMonitorSettings;
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    // The returned settings replace the current ones only when the dialog ends
                    // with OK.
                    m_oSystemSettings.HealthMonitorSettings = dlg.Settings;
                }
            }
        }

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
            this.healthMonitorEditButton = new RepositoryItemButtonEdit();
            this.btnOK = new SimpleButton();
            this.pgSettings = new SearchablePropertyGrid();
            ((ISupportInitialize)(this.healthMonitorEditButton)).BeginInit();
            this.SuspendLayout();
            // 
            // healthMonitorEditButton
            // 
            this.healthMonitorEditButton.AutoHeight = false;
            this.healthMonitorEditButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.healthMonitorEditButton.Name = "btnEditHealthMonitor";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(785, 685);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(87, 29);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // pgSettings
            // 
            this.pgSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pgSettings.DisplayMode = default(PropertyGridDisplayMode);
            this.pgSettings.EditingValue = null;
            this.pgSettings.EnableContextMenu = false;
            this.pgSettings.HighLighting = null;
            this.pgSettings.Location = new Point(14, 15);
            this.pgSettings.Margin = new Padding(5, 5, 5, 5);
            this.pgSettings.MultiSelectEditMode = false;
            this.pgSettings.Name = "pgSettings";
            this.pgSettings.SelectedObject = null;
            this.pgSettings.SelectedObjects = new object[0];
            this.pgSettings.ShowRootCategories = true;
            this.pgSettings.Size = new Size(858, 663);
            this.pgSettings.TabIndex = 2;
            this.pgSettings.CustomRepositoryEditor += new EventHandler<CustomRepositoryEditorEventArgs>(this.pgSettings_CustomRepositoryEditor);
            // 
            // SystemSettingsForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(886, 726);
            this.Controls.Add(this.pgSettings);
            this.Controls.Add(this.btnOK);
            this.IconOptions.SvgImage = ImageResources.DBEdit_SystemSettings;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSystemSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("System Settings");
            this.Shown += new EventHandler(this.frmSystemSettings_Shown);
            ((ISupportInitialize)(this.healthMonitorEditButton)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
