/*
 * Edits an elevator integration settings object through a property grid and keeps a separate
 * serialised service-data string that carries the connection certificate. Setting
 * SerialisedServiceData re-checks that string and enables or disables the renew button. The
 * generate and renew buttons send the current settings to remote utility services, merge the
 * returned certificate details into the deserialised service data, store the re-serialised string
 * and raise DataReceived with it. The retrieve-groups button reconciles the settings' controller
 * relationship lists against lists of ids and reassigns DataSource so the grid redraws. The clear
 * buttons stay hidden until the checkbox is ticked, and each asks twice before calling the remote
 * clear operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Control for configuring VELDADEX 1000 elevator integration service settings.
    /// </summary>
    public class VeldadexServiceSettingsControl : UserControl, IDataSourceEditor, IServiceDataEditor
    {
        #region Private Members

        /// <summary>
        /// Backing store for SerialisedServiceData; in this class only that property's setter
        /// writes it, so every change also passes through UpdateRenewButtonState.
        /// </summary>
        private string m_serialisedServiceData;

        #endregion

        #region Constructor

        public VeldadexServiceSettingsControl()
        {
            // Buttons start enabled, so the renew button stays usable until SerialisedServiceData
            // is first assigned and its state is recalculated.
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Property for getting/setting the object to be edited by the propertygrid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            // Handlers read this with an "as" cast to the settings type, which gives null if the
            // grid holds any other kind of object.
            get => m_propertyGrid.SelectedObject;
            set
            {
                m_propertyGrid.SelectedObject = value;
                // Rows are refreshed on every assignment, including when btnReloadGroups_Click
                // reassigns the same instance after changing its lists in place.
                m_propertyGrid.RefreshRows();
            }
        }

        #endregion

        #region IServiceSettingsEditControls

        /// <summary>
        /// The service data property to be configured
        /// </summary>
        public string SerialisedServiceData
        {
            get => m_serialisedServiceData;

            set
            {
                // The field must be assigned before the update call, because
                // UpdateRenewButtonState reads the value back through the getter.
                m_serialisedServiceData = value;

                // The setter does not raise DataReceived itself; the certificate handlers raise it
                // after assigning.
                UpdateRenewButtonState();
            }
        }

        /// <summary>
        /// Event fired when the SerialisedServiceData property is changed
        /// </summary>
        public event EventHandler<string> DataReceived;

        #endregion

        #region Private Functions

        /// <summary>
        /// Enables the 'Renew' button only while a valid certificate exists
        /// </summary>
        public void UpdateRenewButtonState()
        {
            // Certificate state comes fresh from the serialised string each call, not from the
            // grid's settings object.
            var serviceData = SerializeHelper.DeserializeItem<Veldadex1KServiceData>(SerialisedServiceData);
            m_btnRenewCertificate.Enabled = HasValidCertificate(serviceData);
        }

        private bool HasValidCertificate(Veldadex1KServiceData serviceData)
        {
            // A certificate counts as valid only if its text is not blank and its expiry is
            // strictly later than now, so an expiry equal to the current moment already fails. The
            // check runs only when called, so the button does not disable itself if the
            // certificate expires while the control is open.
            return !String.IsNullOrWhiteSpace(serviceData.SerialisedCertificate) && DateTimeOffset.Now < serviceData.CertificateExpiryDate;
        }

        /// <summary>
        /// Makes the group relationships match groupIds: each missing id gets a new relationship
        /// holding only its GroupId, and each relationship whose GroupId is not listed is removed.
        /// For example, existing ids {1, 2} and groupIds [2, 3] add 3, remove 1 and keep the entry
        /// for 2 with its other fields.
        /// </summary>
        private void UpdateControllersToMatchGroupIds(Veldadex1KElevatorIntegrationServiceSettings settings, List<int> groupIds)
        {
            // The query is deferred and rechecks the relationships for each id during the loop, so
            // an id repeated in groupIds is added only once.
            var groupIdsToAdd = groupIds.Where(x => settings.ControllerVELDADEXGroupRelationships.Any(cc => cc.GroupId == x) == false);
            // The removals are collected into a list before the loop, so nothing is removed while
            // this query is still enumerating the same collection.
            var groupAssociationsToRemove = settings.ControllerVELDADEXGroupRelationships.Where(cc => groupIds.Any(x => cc.GroupId == x) == false).ToList();

            foreach (var groupId in groupIdsToAdd)
            {
                settings.ControllerVELDADEXGroupRelationships.Add(new VeldadexGroupControllerRelationship { GroupId = groupId });
            }

            foreach (var association in groupAssociationsToRemove)
            {
                settings.ControllerVELDADEXGroupRelationships.Remove(association);
            }
        }

        /// <summary>
        /// Same reconciliation as UpdateControllersToMatchGroupIds, keyed on AccessBlock. Entries
        /// added for new values are never in the removal list, because that list was fixed before
        /// any additions.
        /// </summary>
        private void UpdateControllersToMatchAccessBlocks(Veldadex1KElevatorIntegrationServiceSettings settings, List<int> accessBlocks)
        {
            var groupIdsToAdd = accessBlocks.Where(x => settings.ControllerVELDADEXAccessBlockRelationships.Any(cc => cc.AccessBlock == x) == false);
            var groupAssociationsToRemove = settings.ControllerVELDADEXAccessBlockRelationships.Where(cc => accessBlocks.Any(x => cc.AccessBlock == x) == false).ToList();

            foreach (var groupId in groupIdsToAdd)
            {
                settings.ControllerVELDADEXAccessBlockRelationships.Add(new VeldadexAccessBlockControllerRelationship { AccessBlock = groupId });
            }

            foreach (var association in groupAssociationsToRemove)
            {
                settings.ControllerVELDADEXAccessBlockRelationships.Remove(association);
            }
        }

        #endregion

        #region UI Functions

        /// <summary>
        /// Handles the <see cref="VeldadexServiceSettingsControl"/>.<see cref="m_btnGenerateCertificate"/>.<see cref="Click"/> event.
        /// This dialog checks to see if a valid certificate exists before creating a new one.
        /// </summary>
        private void btnGenerateCertificate_Click(object sender, EventArgs e)
        {
            // This object is reused after the server call, so it reflects the service data as it
            // was when the button was clicked.
            var serviceSettings = SerializeHelper.DeserializeItem<Veldadex1KServiceData>(SerialisedServiceData);

            // The confirmation appears only when HasValidCertificate is true; otherwise generation
            // goes straight to the request dialog.
            if (HasValidCertificate(serviceSettings) && XtraMessageBox.Show("A valid VELDADEX 1000 Certificate still exists for this Communication Handler, proceeding with this process will remove the existing Certificate if successful. Are you sure you want to proceed?", "Valid Certificate Exists",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            Veldadex1KGenerateCertificateRequest createCertificateRequest;
            // The dialog receives the settings object, or null if the grid holds another type.
            using(var dlg = new Veldadex1KCertificateForm(DataSource as Veldadex1KElevatorIntegrationServiceSettings))
            {
                if (dlg.ShowDialog() != DialogResult.OK) { return; }

                // The request is copied out before the using block disposes the dialog.
                createCertificateRequest = dlg.Request;
            }

            try
            {
                using (new WaitFormScope("Generating Certificate...", "Communicating with VELDADEX 1000 Server, this can take a minute."))
                {
                    // Settings are serialised at click time, so edits made in the grid but not yet
                    // saved are sent.
                    var dataSourceJson = SerializeHelper.SerializeItem(DataSource as Veldadex1KElevatorIntegrationServiceSettings);

                    var certificateDetails = ClientContext.ClientSession.Services.UtilityServices.CreateAndValidateVELDADEX1KCertificate(dataSourceJson, createCertificateRequest);
                    // If the server call throws, the catch below runs before these steps, so
                    // SerialisedServiceData stays unchanged and DataReceived is not raised.
                    serviceSettings.UpdateCertificateDetails(certificateDetails);
                    SerialisedServiceData = SerializeHelper.SerializeItem(serviceSettings);

                    // Raised after the setter has already updated the renew button, so listeners
                    // receive the new string.
                    DataReceived?.Invoke(this, SerialisedServiceData);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("An exception was thrown generating the certificate: '" + ex.Message + "'", "Certificate Generation Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the <see cref="VeldadexServiceSettingsControl"/>.<see cref="m_btnRenewCertificate"/>.<see cref="Click"/> event.
        /// This dialog checks that a cert already exists and renews it
        /// </summary>
        private void btnRenewCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                using (new WaitFormScope("Renewing Certificate...", "Communicating with VELDADEX 1000 Server, this can take a minute."))
                {
                    var dataSourceJson = SerializeHelper.SerializeItem(DataSource as Veldadex1KElevatorIntegrationServiceSettings);

                    // The current service-data string, which carries the existing certificate, is
                    // sent with the settings. This button is enabled only if the string held a
                    // valid certificate when it was last assigned.
                    var certificateDetails = ClientContext.ClientSession.Services.UtilityServices.RenewExistingVELDADEX1KCertificate(dataSourceJson, SerialisedServiceData);

                    // Deserialised only after the server returns; the merged result then replaces
                    // the stored string and is passed to DataReceived, as in generation.
                    var serviceSettings = SerializeHelper.DeserializeItem<Veldadex1KServiceData>(SerialisedServiceData);
                    serviceSettings.UpdateCertificateDetails(certificateDetails);
                    SerialisedServiceData = SerializeHelper.SerializeItem(serviceSettings);
                    DataReceived?.Invoke(this, SerialisedServiceData);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("An exception was thrown renewing the existing certificate: '" + ex.Message + "'", "Certificate Generation Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnReloadGroups_Click(object sender, EventArgs e)
        {
            try
            {                
                var settings = DataSource as Veldadex1KElevatorIntegrationServiceSettings;
                // The URL check runs before any work. If DataSource is not a
                // Veldadex1KElevatorIntegrationServiceSettings, the cast gives null and the access
                // throws; the catch below then reports it.
                if (String.IsNullOrWhiteSpace(settings.AKapi_BaseURL))
                {
                    XtraMessageBox.Show("VELDADEX AK API URL needs to be configured before being able to connect to the VELDADEX 1K System and fetch VELDADEX Groups.", "Required Field Empty",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                using (new WaitFormScope("Fetching VELDADEX Groups...", "Communicating with VELDADEX 1000 Server, this can take a minute."))
                {
                    var dataSourceJson = SerializeHelper.SerializeItem(DataSource as Veldadex1KElevatorIntegrationServiceSettings);
                    // Both lists hold only the value 1. After reconciling, each relationship list
                    // keeps every existing entry keyed 1, gains one if none existed, and loses all
                    // others.
                    var accessBlocks = new Veldadex1KObjects { AccessBlocks = new List<int>() {1}, GroupIds = new List<int>() { 1 } };
                    UpdateControllersToMatchGroupIds(settings, accessBlocks.GroupIds);
                    UpdateControllersToMatchAccessBlocks(settings, accessBlocks.AccessBlocks);
                    // Reassigning the same instance makes the setter refresh the grid rows so the
                    // changed lists show.
                    DataSource = settings;
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error occured when fetching the VELDADEX Groups: '" + ex.Message + "'", "Retrieving VELDADEX Groups Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);                
            }
        }

        /// <summary>
        /// Handles the <see cref="VeldadexServiceSettingsControl"/>.<see cref="m_btnClearVeldadexUsers"/>.<see cref="Click"/> event.
        /// This function calls into the APIs util to clear the VELDADEX Users
        /// </summary>
        private void btnClearVeldadexUsers_Click(object sender, EventArgs e)
        {
            try
            {                
                // The URL is checked before the confirmations, so a missing URL stops the action
                // before the user is asked anything.
                if (String.IsNullOrWhiteSpace((DataSource as Veldadex1KElevatorIntegrationServiceSettings).AKapi_BaseURL))
                {
                    XtraMessageBox.Show("VELDADEX AK API URL needs to be configured before being able to connect to the VELDADEX 1K System.", "Required Field Empty",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Two prompts must both be accepted; No on the first or Cancel on the second ends
                // the handler with no server call.
                if (XtraMessageBox.Show("This action will delete all pre-configured VELDADEX Users. Are you sure you want to proceed?", "Confirm Clear Users",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                if (XtraMessageBox.Show("When performed, this action is irreversible and any existing VELDADEX Users cannot be returned.", "Confirm Clear Users",
                   MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    return;
                }

                using (new WaitFormScope("Clearing VELDADEX Users...", "Communicating with VELDADEX 1000 Server, this can take a minute."))
                {
                    var dataSourceJson = SerializeHelper.SerializeItem(DataSource as Veldadex1KElevatorIntegrationServiceSettings);

                    // Only the current settings and service data are sent; nothing in this control
                    // changes afterwards, so no DataReceived is raised.
                    ClientContext.ClientSession.Services.UtilityServices.ClearVELDADEX1KUsers(dataSourceJson, SerialisedServiceData);
                }

                // Reached only if the remote call returned without throwing; a failure goes to the
                // catch and nothing is logged here.
                Log.Write(LogLevel.DEBUG, "VELDADEX 1K: Successfully cleared all VELDADEX Users.");
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error occured when clearing the VELDADEX Users: '" + ex.Message + "'", "Clearing VELDADEX Users Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the <see cref="m_btnClearVeldadexProfiles"/>.<see cref="Click"/> event.
        /// This function calls into the APIs util to clear the VELDADEX Profiles
        /// </summary>
        private void btnClearProfiles_Click(object sender, EventArgs e)
        {
            try
            {                
                if (String.IsNullOrWhiteSpace((DataSource as Veldadex1KElevatorIntegrationServiceSettings).AKapi_BaseURL))
                {
                    XtraMessageBox.Show("VELDADEX AK API URL needs to be configured before being able to connect to the VELDADEX 1K System.", "Required Field Empty",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (XtraMessageBox.Show("This action will delete all pre-configured VELDADEX Profiles. Are you sure you want to proceed?", "Confirm Clear Profiles",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // The order named in this message, users before profiles, is not checked here; the
                // remote call is made either way.
                if (XtraMessageBox.Show("When performed, this action is irreversible and any existing VELDADEX Profiles cannot be returned. (Note: VELDADEX Users need to cleared first before clearing VELDADEX Profiles)", "Confirm Clear Profiles",
                   MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    return;
                }

                using (new WaitFormScope("Clearing VELDADEX Profiles...", "Communicating with VELDADEX 1000 Server, this can take a minute."))
                {
                    var dataSourceJson = SerializeHelper.SerializeItem(DataSource as Veldadex1KElevatorIntegrationServiceSettings);

                    // As with clearing users, only the settings JSON and the current service-data
                    // string are sent. Nothing in this control changes afterwards.
                    ClientContext.ClientSession.Services.UtilityServices.ClearVELDADEX1KProfiles(dataSourceJson, SerialisedServiceData);
                }

                Log.Write(LogLevel.DEBUG, "VELDADEX 1K: Successfully cleared all VELDADEX Profiles.");
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error occured when clearing the VELDADEX Profiles: '" + ex.Message + "'", "Clearing VELDADEX Profiles Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the visibility of the Clear Users and Clear Profiles
        /// </summary>
        private void checkShowClearButtons_CheckedChanged(object sender, EventArgs e)
        {
            // Both clear buttons follow the checkbox together; they start hidden, so they appear
            // only after it is ticked.
            if(m_checkShowClearButtons.Checked)
            {
                m_btnClearVeldadexUsers.Visible = true;
                m_btnClearVeldadexProfiles.Visible = true;
            }
            else
            {
                m_btnClearVeldadexUsers.Visible = false;
                m_btnClearVeldadexProfiles.Visible = false;
            }

        }

        #endregion

        #region Component Designer generated code

        private IContainer components = null;
        private SearchablePropertyGrid m_propertyGrid;
        private SimpleButton m_btnGenerateCertificate;
        private SimpleButton m_btnRenewCertificate;
        private SimpleButton m_btnFetchGroups;
        private PanelControl panelControl1;
        private SimpleButton m_btnClearVeldadexUsers;
        private SimpleButton m_btnClearVeldadexProfiles;
        private CheckEdit m_checkShowClearButtons;

        /// <summary>
        /// Child controls live in Controls and are released by the base Dispose.
        /// InitializeComponent never assigns components, so its branch here does not run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking follows the order of the Controls.Add calls, with later-added controls docked
        /// first. From the bottom up this gives Retrieve Groups, Generate, Renew, then the
        /// clear-button panel, and the grid fills the rest. Reordering those Add calls moves the
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
            m_btnGenerateCertificate = new SimpleButton();
            m_btnRenewCertificate = new SimpleButton();
            m_btnFetchGroups = new SimpleButton();
            panelControl1 = new PanelControl();
            m_checkShowClearButtons = new CheckEdit();
            m_btnClearVeldadexUsers = new SimpleButton();
            m_btnClearVeldadexProfiles = new SimpleButton();
            m_propertyGrid = new SearchablePropertyGrid();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)m_checkShowClearButtons.Properties).BeginInit();
            SuspendLayout();
            // 
            // m_btnGenerateCertificate
            // 
            m_btnGenerateCertificate.Dock = DockStyle.Bottom;
            m_btnGenerateCertificate.Location = new Point(0, 344);
            m_btnGenerateCertificate.Name = "m_btnGenerateCertificate";
            m_btnGenerateCertificate.Size = new Size(293, 23);
            m_btnGenerateCertificate.TabIndex = 1;
            m_btnGenerateCertificate.Text = TS.Translate("Generate Connection Certificate...");
            m_btnGenerateCertificate.Click += new EventHandler(btnGenerateCertificate_Click);
            // 
            // m_btnRenewCertificate
            // 
            m_btnRenewCertificate.Dock = DockStyle.Bottom;
            m_btnRenewCertificate.Location = new Point(0, 321);
            m_btnRenewCertificate.Name = "m_btnRenewCertificate";
            m_btnRenewCertificate.Size = new Size(293, 23);
            m_btnRenewCertificate.TabIndex = 2;
            m_btnRenewCertificate.Text = TS.Translate("Renew Current Certificate...");
            m_btnRenewCertificate.Click += new EventHandler(btnRenewCertificate_Click);
            // 
            // m_btnFetchGroups
            // 
            m_btnFetchGroups.Dock = DockStyle.Bottom;
            m_btnFetchGroups.Location = new Point(0, 367);
            m_btnFetchGroups.Name = "m_btnFetchGroups";
            m_btnFetchGroups.Size = new Size(293, 23);
            m_btnFetchGroups.TabIndex = 3;
            m_btnFetchGroups.Text = TS.Translate("Retrieve VELDADEX Groups");
            m_btnFetchGroups.Click += new EventHandler(btnReloadGroups_Click);
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(m_checkShowClearButtons);
            panelControl1.Controls.Add(m_btnClearVeldadexUsers);
            panelControl1.Controls.Add(m_btnClearVeldadexProfiles);
            panelControl1.Dock = DockStyle.Bottom;
            panelControl1.Location = new Point(0, 261);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(293, 60);
            panelControl1.TabIndex = 4;
            // 
            // m_checkShowClearButtons
            // 
            m_checkShowClearButtons.AutoSizeInLayoutControl = true;
            m_checkShowClearButtons.Dock = DockStyle.Right;
            m_checkShowClearButtons.Location = new Point(-18, 2);
            m_checkShowClearButtons.MinimumSize = new Size(116, 20);
            m_checkShowClearButtons.Name = "m_checkShowClearButtons";
            m_checkShowClearButtons.Properties.AllowFocused = false;
            m_checkShowClearButtons.Properties.Caption = TS.Translate("Show Clear Buttons");
            m_checkShowClearButtons.Size = new Size(116, 56);
            m_checkShowClearButtons.TabIndex = 2;
            m_checkShowClearButtons.CheckedChanged += new EventHandler(checkShowClearButtons_CheckedChanged);
            // 
            // m_btnClearVeldadexUsers
            // 
            m_btnClearVeldadexUsers.AutoWidthInLayoutControl = true;
            m_btnClearVeldadexUsers.Dock = DockStyle.Right;
            m_btnClearVeldadexUsers.Location = new Point(98, 2);
            m_btnClearVeldadexUsers.MinimumSize = new Size(93, 50);
            m_btnClearVeldadexUsers.Name = "m_btnClearVeldadexUsers";
            m_btnClearVeldadexUsers.Size = new Size(93, 56);
            m_btnClearVeldadexUsers.TabIndex = 1;
            m_btnClearVeldadexUsers.Text = TS.Translate("Clear VELDADEX Users");
            m_btnClearVeldadexUsers.Visible = false;
            m_btnClearVeldadexUsers.Click += new EventHandler(btnClearVeldadexUsers_Click);
            // 
            // m_btnClearVeldadexProfiles
            // 
            m_btnClearVeldadexProfiles.AutoWidthInLayoutControl = true;
            m_btnClearVeldadexProfiles.Dock = DockStyle.Right;
            m_btnClearVeldadexProfiles.Location = new Point(191, 2);
            m_btnClearVeldadexProfiles.MinimumSize = new Size(100, 50);
            m_btnClearVeldadexProfiles.Name = "m_btnClearVeldadexProfiles";
            m_btnClearVeldadexProfiles.Size = new Size(100, 56);
            m_btnClearVeldadexProfiles.TabIndex = 0;
            m_btnClearVeldadexProfiles.Text = TS.Translate("Clear VELDADEX Profiles");
            m_btnClearVeldadexProfiles.Visible = false;
            m_btnClearVeldadexProfiles.Click += new EventHandler(btnClearProfiles_Click);
            // 
            // m_propertyGrid
            // 
            m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            m_propertyGrid.Dock = DockStyle.Fill;
            m_propertyGrid.EnableContextMenu = false;
            m_propertyGrid.Location = new Point(0, 0);
            m_propertyGrid.MultiSelectEditMode = false;
            m_propertyGrid.Name = "m_propertyGrid";
            m_propertyGrid.ShowRootCategories = true;
            m_propertyGrid.Size = new Size(293, 367);
            m_propertyGrid.TabIndex = 0;
            // 
            // VeldadexServiceSettingsControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelControl1);
            Controls.Add(m_btnRenewCertificate);
            Controls.Add(m_btnGenerateCertificate);
            Controls.Add(m_propertyGrid);
            Controls.Add(m_btnFetchGroups);
            Name = "ctlEditVeldadex1KServiceSettings";
            Size = new Size(293, 390);
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)m_checkShowClearButtons.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
