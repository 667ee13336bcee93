/*
 * A modal dialog that enrols a user's fingerprints on a biometric reader, keeping at most one
 * credential summary per finger in a dictionary keyed by finger type. The static EnrolFingerprints
 * builds the form from the existing credentials, shows it, and returns either the original set or
 * the dictionary's values. A scan creates a credential either locally through the credential
 * generator or through the session's integration services, then applies the device's quality and
 * verification rules before storing it. Discards and failed checks call RemoveExternalCredential,
 * and the combo box icons and status labels are refreshed to match the dictionary after each
 * change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Util;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DevExpress.Utils;

namespace App.Schematics
{
    public class FingerprintEnrolForm : XtraForm
    {
        private BiometricReaderDevice device;
        private DeviceInfo deviceInfo;
        private User user;
        private ThirdPartyEntityId thirdPartyEntityId;
        /// <summary>
        /// When not Guid.Empty, locally generated credentials take this ID. It is also passed to
        /// every RemoveExternalCredential call and to server-side generation.
        /// </summary>
        private Guid credentialId;
        /// <summary>
        /// Sent as the desired card number for each scan, and used as the ExternalCardNumber
        /// fallback when local generation leaves that number blank.
        /// </summary>
        private string cardNumber;
        private IExternalCredentialGenerator credentialGenerator;
        private Guid integrationId;
        /// <summary>
        /// Passed unchanged to GenerateExternalCredential and VerifyExternalCredential; this form
        /// does not read it otherwise.
        /// </summary>
        private bool enrolmentFlag;
        private System.ComponentModel.IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private SimpleButton btnScanFingerprint;
        private LayoutControlItem layoutItemScanFingerprint;
        private EmptySpaceItem emptySpaceItem1;
        private SimpleLabelItem lblScanOptions;
        private SimpleLabelItem lblFingerprintsEnrolled;
        private SimpleLabelItem lblMinimumScanQuality;
        private SimpleLabelItem lblMinimumFingerprints;
        private SimpleLabelItem lblVerificationRequired;
        private SimpleButton btnSave;
        private SimpleButton btnDiscardFingerprint;
        private SimpleButton btnVerifyFingerprint;
        private PictureEdit pictureEditFingerprintImage;
        private LayoutControlItem layoutItemFingerprintImage;
        private SimpleLabelItem lblScanDetails;
        private SimpleLabelItem lblScanQuality;
        private LayoutControlItem layoutItemVerifyFingerprint;
        private LayoutControlItem layoutItemDiscardFingerprint;
        private LayoutControlItem layoutItemSave;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private LabelControl lblWarning;
        private LayoutControlItem layoutItemWarningLabel;
        private SimpleSeparator simpleSeparator1;
        private ImageComboBoxEditEx cboSelectedFinger;
        private LayoutControlItem layoutItemSelectedFinger;
        /// <summary>
        /// Holds one entry per enrolled finger. A combo item shows icon index 0 (plus) exactly when
        /// its finger is a key here, and the enrolled count on the labels comes from these values.
        /// </summary>
        private Dictionary<FingerType, ExternalCredentialSummary> enrolledFingerprints = new Dictionary<FingerType, ExternalCredentialSummary>();

        /// <summary>
        /// Builds the dialog from the existing credentials. Each existing credential's
        /// CredentialSubType is cast to the finger it belongs to.
        /// </summary>
        public FingerprintEnrolForm(Guid integrationId, IExternalCredentialGenerator credentialGenerator, BiometricReaderDevice device, DeviceInfo deviceInfo, HashSet<ExternalCredentialSummary> existingCredentials, Guid credentialId, string cardNumber, User user, ThirdPartyEntityId thirdPartyEntityId, bool enrolmentFlag)
        {
            InitializeComponent(); // This has to be the first call in the method.
            // The predicate accepts every value, so every FingerType is offered in the combo box.
            ActionHelpers.PopulateEnumItems<FingerType>(cboSelectedFinger.Properties, c => true);
            this.integrationId = integrationId;
            this.credentialGenerator = credentialGenerator;
            this.device = device;
            this.deviceInfo = deviceInfo;
            this.user = user;
            this.thirdPartyEntityId = thirdPartyEntityId;
            this.credentialId = credentialId;
            this.cardNumber = cardNumber;
            this.enrolmentFlag = enrolmentFlag;
            // ToDictionary throws if two existing credentials share a CredentialSubType, or if
            // existingCredentials is null.
            enrolledFingerprints =
                existingCredentials.ToDictionary(c => (FingerType)c.CredentialSubType);
            // The verify button is shown only when the device lists Fingerprint among the
            // credential types it can verify.
            layoutItemVerifyFingerprint.Visibility = this.device.CanVerifyCredentials.HasFlag(ExternalCredentialType.Fingerprint) ? LayoutVisibility.Always : LayoutVisibility.Never;
            
            
            UpdateMinEnrolStatusLabels();
            // Preselects the lowest-numbered enrolled finger; with nothing enrolled,
            // FirstOrDefault yields default(FingerType).
            cboSelectedFinger.EditValue = enrolledFingerprints.Keys.OrderBy(c => (int)c).FirstOrDefault();


            // Icon index 0 is the plus (enrolled) and index 1 is the cross (not enrolled); later
            // code refers to these indexes by number.
            cboSelectedFinger.Properties.SmallImages = new SvgImageCollection()
            {
                ImageResources.Icon_Plus,
                ImageResources.Icon_Cross
            };
            
            // First marks every finger as not enrolled, so that the next loop only has to flip the
            // enrolled ones to the plus icon.
            foreach (ImageComboBoxItem item in cboSelectedFinger.Properties.Items)
            {
                item.ImageIndex = 1;
            }

            foreach (var fingerprint in enrolledFingerprints)
            {
                cboSelectedFinger.Properties.Items
                    .FirstOrDefault(c => (FingerType)((ComboBoxItem)c).Value == fingerprint.Key).ImageIndex = 0;
            }
        }

        /// <summary>
        /// Copies the dictionary values into a new set; EnrolFingerprints calls this only after
        /// Save has closed the form with OK.
        /// </summary>
        public HashSet<ExternalCredentialSummary> GetEnrolledCredentials()
        {
            return enrolledFingerprints.Values.ToHashSet();
        }

        /// <summary>
        /// Runs on SelectedIndexChanged and redraws the scan details for the newly selected finger
        /// from the dictionary; ec stays null when that finger has no entry.
        /// </summary>
        private void OnSelectedFingerChanged(object sender, EventArgs e)
        {
             var fingerprint = GetSelectedFinger();
            enrolledFingerprints.TryGetValue(fingerprint, out var ec);

            // With the quality check disabled, the label shows only scanned or not scanned,
            // because the score is not meaningful then.
            if (!device.ActualQualityCheckDisabledFingerprint)
            {
                lblScanQuality.Text = TS.TranslateFS("Scan Quality: {0}", ec != null ? ec.ScanQuality.ToString() : TS.Translate("Not Scanned"));
            }
            else
            {
                lblScanQuality.Text = ec != null ? TS.Translate("Scanned") : TS.Translate("Not Scanned");
            }

            lblWarning.Text = " ";
            
            // Discard and verify act on the selected finger's entry, so they are enabled only when
            // one exists.
            if (ec != null)
            {
                pictureEditFingerprintImage.Image = ImageResources.BiometricFingerprint;
                btnDiscardFingerprint.Enabled = true;
                btnVerifyFingerprint.Enabled = true;
            }
            else
            {
                btnDiscardFingerprint.Enabled = false;
                btnVerifyFingerprint.Enabled = false;
                pictureEditFingerprintImage.Image = null;
            }
        }

        /// <summary>
        /// Falls back to default(FingerType) when nothing is selected or the item's value is not a
        /// FingerType.
        /// </summary>
        private FingerType GetSelectedFinger()
        {
            return (cboSelectedFinger.SelectedItem as ImageComboBoxItem)?.Value is FingerType f ? f : default(FingerType);
        }

        /// <summary>
        /// Scans the selected finger, then checks quality and optionally verifies before storing
        /// the result. Each failure returns early, leaving the dictionary unchanged.
        /// </summary>
        private void OnScanFingerprintClick(object sender, EventArgs e)
        {
            // Blocks a scan over the limit, but allows a rescan of a finger that is already
            // enrolled at the limit, since that replaces it. For example, with a maximum of 2 and
            // {A, B} enrolled, selecting C is refused and selecting A proceeds.
            if (device.ActualMaximumEnrolledFingerprints < enrolledFingerprints.Count || (device.ActualMaximumEnrolledFingerprints == enrolledFingerprints.Count && !enrolledFingerprints.Any(c => c.Key == GetSelectedFinger())))
            {
                lblWarning.Text = TS.Translate("Cannot enrol more fingers, maximum already added.");
                lblWarning.ForeColor = Color.Red;
                return;
            }

            lblScanQuality.Text = " ";
            btnDiscardFingerprint.Enabled = false;
            btnVerifyFingerprint.Enabled = false;
            FingerType fingerprint = GetSelectedFinger();
            lblWarning.Text = " ";
            pictureEditFingerprintImage.Image = null;

            // DesiredSiteCode is null when the device has no generation card template, and
            // DesiredCardData falls back to an empty string.
            var generateFingerprintCredentialParams = new GenerateFingerprintCredentialParams()
            {
                FingerType = fingerprint,
                RequiredScanQuality = device.ActualMinimumScanQuality_Fingerprint,
                DesiredCardNumber = cardNumber,
                DesiredSiteCode = device.GenerationCardTemplate?.SiteCodeNumber.ToString(),
                DesiredCardData = IXLAVO.Integriti.Common.Util.GenerateDesiredCardData(device.GenerationCardTemplate, cardNumber) ?? "",
            };

            ExternalCredentialSummary ec;
            // Client mode generates on this machine with no wait form or exception handling.
            // Otherwise the server generates the credential behind a wait form, and any exception
            // is shown as a message and ends the scan.
            if (IXLAVO.Integriti.Integration.Client.Util.GetPreferredGenerateExternalCredentialRunMode(credentialGenerator, deviceInfo) ==
                GenerateExternalCredentialRunMode.Client)
            {
                ec = GenerateCredentialLocally(generateFingerprintCredentialParams);
            }
            else
            {
                try
                {
                    using (new WaitFormScope(this, TS.Translate("Scanning Finger"), TS.Translate("Please scan " + fingerprint.Description() + " at the selected enrolment station.")))
                    {
                        ec = ClientContext.ClientSession.Services.IntegrationServices.GenerateExternalCredential(integrationId, generateFingerprintCredentialParams, device, user.ID, credentialId, enrolmentFlag);
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(TS.Translate(ex.Message));
                    return;
                }
            }

            // Either path can return null, which is reported as a failed scan.
            if (ec == null)
            {
                XtraMessageBox.Show(TS.Translate("Failed to Scan Fingerprint"));
                return;
            }

            // The device reports which finger it actually captured, and this value is trusted over
            // the selected finger from here on.
            FingerType fingerType = (FingerType)ec.CredentialSubType;

            // Refuses a scan that would silently overwrite a different finger's existing
            // enrolment.
            if (fingerType != fingerprint && // If scanned finger is different
                enrolledFingerprints.ContainsKey(fingerType)) // And we already have a fingerprint for the scanned finger
            {
                XtraMessageBox.Show(
                    TS.TranslateFS("Scanned fingerprint is of a finger which already has a scanned fingerprint ({0}).",
                    fingerType.Description()));
                return;
            }

            if (!device.ActualQualityCheckDisabledFingerprint)
            {
                lblScanQuality.Text = TS.TranslateFS("Scan Quality: {0}", ec.ScanQuality);
            }
            else
            {
                lblScanQuality.Text = TS.Translate("Scanned");
            }

            // The check is skipped when quality checking is disabled. For example, with a minimum
            // of 60, a scan scoring 45 is rejected and its credential is removed again.
            if (!device.ActualQualityCheckDisabledFingerprint && ec.ScanQuality < device.ActualMinimumScanQuality_Fingerprint)
            {
                XtraMessageBox.Show(TS.Translate("Scan did not meet minimum scan quality requirements.\r\nPlease try again."), TS.Translate("Failed To Enrol"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblWarning.Text = TS.Translate("Fingerprint failed to Enroll.\r\nScan did not meet minimum scan quality requirements.");
                lblWarning.ForeColor = Color.Red;
                ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(integrationId, device, credentialId, ec.ExternalCredentialDataId);
                return;
            }

            pictureEditFingerprintImage.Image = ImageResources.BiometricFingerprint;

            // On failed verification the method returns before the dictionary is updated, so an
            // unverified scan is not enrolled. As on the quality failure path, the credential
            // created by the scan is removed again.
            if (device.ActualVerificationRequired_Fingerprint)
            {
                bool verified = false;
                using (new WaitFormScope(this, TS.Translate("Scan Finger"), TS.Translate("Please verify " + fingerType.Description() + " at the selected enrolment station.")))
                {
                    // Uses the same minimum scan quality as enrolment for the verification scan.
                    verified = ClientContext.ClientSession.Services.IntegrationServices.VerifyExternalCredential(device, ec.ExternalCredentialDataId, integrationId, device.ActualMinimumScanQuality_Fingerprint, enrolmentFlag);
                }

                if (!verified)
                {
                    XtraMessageBox.Show(TS.TranslateFS("Verification failed for {0}", fingerType.Description()), TS.Translate("Failed To Enrol"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lblWarning.Text = TS.Translate("Verification Failed");
                    lblWarning.ForeColor = Color.Red;
                    ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(integrationId, device, credentialId, ec.ExternalCredentialDataId);
                    return;
                }
                else
                {
                    lblWarning.Text = TS.Translate("Verification Succeeded");
                    lblWarning.ForeColor = Color.Green;
                }
            }

            btnDiscardFingerprint.Enabled = true;
            btnVerifyFingerprint.Enabled = true;
            // The indexer adds a new entry or replaces the previous scan for the same finger.
            enrolledFingerprints[fingerType] = ec;

            // When the device reported a different finger, moves the selection to it, so the icon
            // update below marks the item that was actually enrolled.
            if (fingerType != fingerprint)
            {
                cboSelectedFinger.EditValue = fingerType;
            }
            cboSelectedFinger.Properties.Items[cboSelectedFinger.SelectedIndex].ImageIndex = 0;

            // Refreshes the enrolled count now that the dictionary has changed.
            UpdateMinEnrolStatusLabels();
        }
        /// <summary>
        /// Generates the credential on this machine. The third-party ID is passed as null when
        /// thirdPartyEntityId is null.
        /// </summary>
        private ExternalCredentialSummary GenerateCredentialLocally(GenerateFingerprintCredentialParams credentialParams)
        {
            var generated = credentialGenerator.GenerateCredential(
                deviceInfo, credentialParams,
                user, thirdPartyEntityId?.ThirdPartyId);

            // With a known credential ID, the generated credential gets that ID and a new Card
            // object on which AcceptChanges has been called.
            if (credentialId != Guid.Empty)
            {
                generated.GeneratedCredential.Card = new Card();
                generated.GeneratedCredential.Card.AcceptChanges();
                generated.GeneratedCredential.ID = credentialId;
            }

            if (string.IsNullOrWhiteSpace(generated.GeneratedCredential.ExternalCardNumber))
            {
                generated.GeneratedCredential.ExternalCardNumber = cardNumber;
            }


            // Nothing is persisted here; the generated credential travels in PendingSave on the
            // summary for the caller to handle.
            var summary = ExternalCredentialSummary.Create(generated.GeneratedCredential);
            summary.PendingSave = generated.GeneratedCredential;
            return summary;
        }

        /// <summary>
        /// Re-verifies the selected finger's stored credential. Unlike a failed verification during
        /// a scan, a failure here keeps the enrolment and removes nothing.
        /// </summary>
        private void OnVerifyFingerprintClick(object sender,
            EventArgs e)
        {
            lblWarning.Text = string.Empty;
            FingerType fingerprint = GetSelectedFinger();
            // Returns silently when the selected finger has nothing enrolled.
            if (!enrolledFingerprints.TryGetValue(fingerprint, out ExternalCredentialSummary ec) ||
                ec == null)
            {
                return;
            }

            var verifyResult = false;
            using (new WaitFormScope(this, TS.Translate("Scan Finger"),TS.Translate("Please verify " + fingerprint.Description() + " at the selected enrolment station.")))
            {
                verifyResult = ClientContext.ClientSession.Services.IntegrationServices.VerifyExternalCredential(
                    device, ec.ExternalCredentialDataId, integrationId,
                    device.ActualMinimumScanQuality_Fingerprint,
                    enrolmentFlag);
            }

            if (!verifyResult)
            {
                XtraMessageBox.Show(TS.TranslateFS("Verification failed for {0}", fingerprint.Description()),
                    TS.Translate("Failed To Enrol"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                lblWarning.Text = TS.Translate("Verification Failed");
                lblWarning.ForeColor = Color.Red;

                return;
            }
            lblWarning.Text = TS.Translate("Verification Succeeded");
            lblWarning.ForeColor = Color.Green;

        }

        /// <summary>
        /// Removes the selected finger's credential through the integration services, then deletes
        /// its entry and resets the UI to the not-enrolled state.
        /// </summary>
        private void OnDiscardFingerprintClick(object sender,
            EventArgs e)
        {
            lblWarning.Text = string.Empty;
            var fingerprint = GetSelectedFinger();

            if (!enrolledFingerprints.TryGetValue(fingerprint, out ExternalCredentialSummary ec) || ec == null)
            {
                return;
            }

            ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(
                integrationId, device, credentialId,
                ec.ExternalCredentialDataId);
            enrolledFingerprints.Remove(fingerprint);
            UpdateMinEnrolStatusLabels();
            pictureEditFingerprintImage.Image = null;
            lblScanQuality.Text = TS.Translate("Not Scanned");
            btnDiscardFingerprint.Enabled = false;
            btnVerifyFingerprint.Enabled = false;
            // Index 1 is the cross icon from the SvgImageCollection built in the constructor.
            cboSelectedFinger.Properties.Items[cboSelectedFinger.SelectedIndex].ImageIndex = 1; // Cross Icon
        }

        /// <summary>
        /// Closes with OK only when the enrolled count lies within the device's minimum and
        /// maximum.
        /// </summary>
        private void OnSaveClick(object sender,
            EventArgs e)
        {
            // For example, a minimum of 2 with 1 finger enrolled shows "1/2 Fingerprints
            // registered" and keeps the dialog open.
            if (device.ActualMinimumEnrolledFingerprints > enrolledFingerprints.Count)
            {
                XtraMessageBox.Show(TS.TranslateFS("Minimum fingerprint enrollment not met.\r\n{0}/{1} Fingerprints registered",enrolledFingerprints.Count, device.ActualMinimumEnrolledFingerprints),
                    TS.Translate("Insufficient Fingerprints Configured"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblWarning.Text = TS.TranslateFS("Minimum fingerprint enrollment not met.\r\n{0}/{1} Fingerprints registered.", enrolledFingerprints.Count, device.ActualMinimumEnrolledFingerprints);
                lblWarning.ForeColor = Color.Red;
                return;
            }
            else if (device.ActualMaximumEnrolledFingerprints < enrolledFingerprints.Count)
            {
                lblWarning.Text = TS.Translate("Maximum fingerprint enrollment exceeded.\r\n Please delete some to save.");
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Redraws the device requirement labels and the enrolled count. Only non-null values are
        /// counted, and it is called after every change to the dictionary.
        /// </summary>
        private void UpdateMinEnrolStatusLabels()
        {
            lblMinimumFingerprints.Text = TS.TranslateFS("Minimum Fingerprints: {0}", device.ActualMinimumEnrolledFingerprints);

            var minScanQualityText = device.ActualQualityCheckDisabledFingerprint ? "N/A" : device.ActualMinimumScanQuality_Fingerprint.ToString();
            lblMinimumScanQuality.Text = TS.TranslateFS("Minimum Scan Quality: {0}", minScanQualityText);

            lblVerificationRequired.Text = TS.TranslateFS("Verification Required: {0}", device.ActualVerificationRequired_Fingerprint ? TS.Translate("Yes") : TS.Translate("No"));

            lblFingerprintsEnrolled.Text = TS.TranslateFS("Fingerprints Enrolled: {0}", enrolledFingerprints.Values.Where(c => c != null).Count());
        }

        /// <summary>
        /// The entry point for enrolment. Cancelling or closing the dialog returns the same
        /// existingCredentials instance that was passed in. Service calls made while the dialog was
        /// open, such as removals on discard, have already run whichever result is returned.
        /// </summary>
        public static HashSet<ExternalCredentialSummary> EnrolFingerprints(
            Guid integrationId, 
            IExternalCredentialGenerator credentialGenerator, 
            BiometricReaderDevice device, 
            DeviceInfo deviceInfo, 
            Guid credentialId, 
            string cardNumber, 
            HashSet<ExternalCredentialSummary> existingCredentials, 
            User user, 
            ThirdPartyEntityId thirdPartyEntityId, 
            bool enrolmentFlag)
        {
            using (var frm = new FingerprintEnrolForm(integrationId,
                credentialGenerator, device, deviceInfo,
                existingCredentials, credentialId, cardNumber,
                user, thirdPartyEntityId, enrolmentFlag))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return existingCredentials;
                }
                else
                {
                    return frm.GetEnrolledCredentials();
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container before the base form.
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
        /// Designer-style layout. Discard and verify start disabled, and the combo box's
        /// SelectedIndexChanged event is wired to OnSelectedFingerChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new LayoutControl();
            this.lblWarning = new LabelControl();
            this.btnSave = new SimpleButton();
            this.btnDiscardFingerprint = new SimpleButton();
            this.btnVerifyFingerprint = new SimpleButton();
            this.pictureEditFingerprintImage = new PictureEdit();
            this.btnScanFingerprint = new SimpleButton();
            this.Root = new LayoutControlGroup();
            this.layoutItemScanFingerprint = new LayoutControlItem();
            this.lblScanOptions = new SimpleLabelItem();
            this.lblFingerprintsEnrolled = new SimpleLabelItem();
            this.lblMinimumScanQuality = new SimpleLabelItem();
            this.lblMinimumFingerprints = new SimpleLabelItem();
            this.lblVerificationRequired = new SimpleLabelItem();
            this.layoutItemFingerprintImage = new LayoutControlItem();
            this.lblScanDetails = new SimpleLabelItem();
            this.lblScanQuality = new SimpleLabelItem();
            this.layoutItemVerifyFingerprint = new LayoutControlItem();
            this.layoutItemDiscardFingerprint = new LayoutControlItem();
            this.layoutItemSave = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.layoutItemWarningLabel = new LayoutControlItem();
            this.simpleSeparator1 = new SimpleSeparator();
            this.cboSelectedFinger = new ImageComboBoxEditEx();
            this.layoutItemSelectedFinger = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditFingerprintImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemScanFingerprint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFingerprintsEnrolled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumScanQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumFingerprints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerificationRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFingerprintImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemVerifyFingerprint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDiscardFingerprint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarningLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectedFinger.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectedFinger)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.lblWarning);
            this.layoutControl1.Controls.Add(this.btnSave);
            this.layoutControl1.Controls.Add(this.btnDiscardFingerprint);
            this.layoutControl1.Controls.Add(this.btnVerifyFingerprint);
            this.layoutControl1.Controls.Add(this.pictureEditFingerprintImage);
            this.layoutControl1.Controls.Add(this.cboSelectedFinger);
            this.layoutControl1.Controls.Add(this.btnScanFingerprint);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new Size(347, 428);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // lblWarning
            // 
            this.lblWarning.Appearance.Options.UseTextOptions = true;
            this.lblWarning.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.lblWarning.Location = new Point(5, 338);
            this.lblWarning.Margin = new System.Windows.Forms.Padding(2);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new Size(337, 42);
            this.lblWarning.StyleController = this.layoutControl1;
            this.lblWarning.TabIndex = 10;
            this.lblWarning.Text = TS.Translate(" ");
            // 
            // btnSave
            // 
            this.btnSave.ImageOptions.ImageToTextAlignment = ImageAlignToText.LeftCenter;
            this.btnSave.ImageOptions.ImageToTextIndent = 10;
            this.btnSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
            this.btnSave.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnSave.Location = new Point(175, 401);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(167, 22);
            this.btnSave.StyleController = this.layoutControl1;
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = TS.Translate("Save");
            this.btnSave.Click += new EventHandler(this.OnSaveClick);
            // 
            // btnDiscardFingerprint
            // 
            this.btnDiscardFingerprint.Enabled = false;
            this.btnDiscardFingerprint.ImageOptions.ImageToTextAlignment = ImageAlignToText.LeftCenter;
            this.btnDiscardFingerprint.ImageOptions.ImageToTextIndent = 10;
            this.btnDiscardFingerprint.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.btnDiscardFingerprint.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnDiscardFingerprint.Location = new Point(175, 312);
            this.btnDiscardFingerprint.Margin = new System.Windows.Forms.Padding(2);
            this.btnDiscardFingerprint.Name = "btnDiscardFingerprint";
            this.btnDiscardFingerprint.Size = new Size(167, 22);
            this.btnDiscardFingerprint.StyleController = this.layoutControl1;
            this.btnDiscardFingerprint.TabIndex = 8;
            this.btnDiscardFingerprint.Text = TS.Translate("Discard Fingerprint");
            this.btnDiscardFingerprint.Click += new EventHandler(this.OnDiscardFingerprintClick);
            // 
            // btnVerifyFingerprint
            // 
            this.btnVerifyFingerprint.Enabled = false;
            this.btnVerifyFingerprint.ImageOptions.ImageToTextAlignment = ImageAlignToText.LeftCenter;
            this.btnVerifyFingerprint.ImageOptions.ImageToTextIndent = 10;
            this.btnVerifyFingerprint.ImageOptions.SvgImage = ImageResources.Icon_Tick;
            this.btnVerifyFingerprint.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnVerifyFingerprint.Location = new Point(5, 312);
            this.btnVerifyFingerprint.Margin = new System.Windows.Forms.Padding(2);
            this.btnVerifyFingerprint.Name = "btnVerifyFingerprint";
            this.btnVerifyFingerprint.Size = new Size(166, 22);
            this.btnVerifyFingerprint.StyleController = this.layoutControl1;
            this.btnVerifyFingerprint.TabIndex = 7;
            this.btnVerifyFingerprint.Text = TS.Translate("Verify Fingerprint");
            this.btnVerifyFingerprint.Click += new EventHandler(this.OnVerifyFingerprintClick);
            // 
            // pictureEditFingerprintImage
            // 
            this.pictureEditFingerprintImage.Location = new Point(98, 122);
            this.pictureEditFingerprintImage.Margin = new System.Windows.Forms.Padding(2);
            this.pictureEditFingerprintImage.MaximumSize = new Size(150, 0);
            this.pictureEditFingerprintImage.Name = "pictureEditFingerprintImage";
            this.pictureEditFingerprintImage.Properties.AllowFocused = false;
            this.pictureEditFingerprintImage.Properties.Appearance.BackColor = Color.LightGray;
            this.pictureEditFingerprintImage.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditFingerprintImage.Properties.NullText = "Finger Not Acquired";
            this.pictureEditFingerprintImage.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            this.pictureEditFingerprintImage.Properties.SizeMode = PictureSizeMode.Zoom;
            this.pictureEditFingerprintImage.Size = new Size(150, 121);
            this.pictureEditFingerprintImage.StyleController = this.layoutControl1;
            this.pictureEditFingerprintImage.TabIndex = 6;
            // 
            // btnScanFingerprint
            // 
            this.btnScanFingerprint.ImageOptions.ImageToTextAlignment = ImageAlignToText.LeftCenter;
            this.btnScanFingerprint.ImageOptions.ImageToTextIndent = 10;
            this.btnScanFingerprint.ImageOptions.SvgImage = ImageResources.Icon_Fingerprint;
            this.btnScanFingerprint.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnScanFingerprint.Location = new Point(5, 84);
            this.btnScanFingerprint.Margin = new System.Windows.Forms.Padding(2);
            this.btnScanFingerprint.Name = "btnScanFingerprint";
            this.btnScanFingerprint.Size = new Size(337, 34);
            this.btnScanFingerprint.StyleController = this.layoutControl1;
            this.btnScanFingerprint.TabIndex = 4;
            this.btnScanFingerprint.Text = TS.Translate("Scan Fingerprint");
            this.btnScanFingerprint.Click += new EventHandler(this.OnScanFingerprintClick);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] {
            this.layoutItemScanFingerprint,
            this.lblScanOptions,
            this.lblFingerprintsEnrolled,
            this.lblMinimumScanQuality,
            this.lblMinimumFingerprints,
            this.lblVerificationRequired,
            this.layoutItemSelectedFinger,
            this.layoutItemFingerprintImage,
            this.lblScanDetails,
            this.lblScanQuality,
            this.layoutItemVerifyFingerprint,
            this.layoutItemDiscardFingerprint,
            this.layoutItemSave,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem1,
            this.layoutItemWarningLabel,
            this.simpleSeparator1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.Root.Size = new Size(347, 428);
            this.Root.TextVisible = false;
            // 
            // layoutItemScanFingerprint
            // 
            this.layoutItemScanFingerprint.Control = this.btnScanFingerprint;
            this.layoutItemScanFingerprint.Location = new Point(0, 79);
            this.layoutItemScanFingerprint.MinSize = new Size(108, 25);
            this.layoutItemScanFingerprint.Name = "layoutItemScanFingerprint";
            this.layoutItemScanFingerprint.Size = new Size(341, 38);
            this.layoutItemScanFingerprint.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemScanFingerprint.TextSize = new Size(0, 0);
            this.layoutItemScanFingerprint.TextVisible = false;
            // 
            // lblScanOptions
            // 
            this.lblScanOptions.AllowHotTrack = false;
            this.lblScanOptions.AppearanceItemCaption.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblScanOptions.AppearanceItemCaption.Options.UseFont = true;
            this.lblScanOptions.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblScanOptions.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Center;
            this.lblScanOptions.Location = new Point(0, 0);
            this.lblScanOptions.Name = "lblScanOptions";
            this.lblScanOptions.Size = new Size(341, 20);
            this.lblScanOptions.Text = TS.Translate("Scan Options");
            this.lblScanOptions.TextSize = new Size(157, 16);
            // 
            // lblFingerprintsEnrolled
            // 
            this.lblFingerprintsEnrolled.AllowHotTrack = false;
            this.lblFingerprintsEnrolled.Location = new Point(0, 20);
            this.lblFingerprintsEnrolled.Name = "lblFingerprintsEnrolled";
            this.lblFingerprintsEnrolled.Size = new Size(170, 17);
            this.lblFingerprintsEnrolled.Text = TS.Translate("Fingerprints Enrolled: 0");
            this.lblFingerprintsEnrolled.TextSize = new Size(157, 13);
            // 
            // lblMinimumScanQuality
            // 
            this.lblMinimumScanQuality.AllowHotTrack = false;
            this.lblMinimumScanQuality.Location = new Point(0, 37);
            this.lblMinimumScanQuality.Name = "lblMinimumScanQuality";
            this.lblMinimumScanQuality.Size = new Size(170, 17);
            this.lblMinimumScanQuality.Text = TS.Translate("Minimum Scan Quality: 0");
            this.lblMinimumScanQuality.TextSize = new Size(157, 13);
            // 
            // lblMinimumFingerprints
            // 
            this.lblMinimumFingerprints.AllowHotTrack = false;
            this.lblMinimumFingerprints.Location = new Point(170, 20);
            this.lblMinimumFingerprints.Name = "lblMinimumFingerprints";
            this.lblMinimumFingerprints.Size = new Size(171, 17);
            this.lblMinimumFingerprints.Text = TS.Translate("Minimum Fingerprints: 0");
            this.lblMinimumFingerprints.TextSize = new Size(157, 13);
            // 
            // lblVerificationRequired
            // 
            this.lblVerificationRequired.AllowHotTrack = false;
            this.lblVerificationRequired.Location = new Point(170, 37);
            this.lblVerificationRequired.Name = "lblVerificationRequired";
            this.lblVerificationRequired.Size = new Size(171, 17);
            this.lblVerificationRequired.Text = TS.Translate("Verification Required: No");
            this.lblVerificationRequired.TextSize = new Size(157, 13);
            // 
            // layoutItemFingerprintImage
            // 
            this.layoutItemFingerprintImage.ContentHorzAlignment = HorzAlignment.Center;
            this.layoutItemFingerprintImage.Control = this.pictureEditFingerprintImage;
            this.layoutItemFingerprintImage.Location = new Point(0, 117);
            this.layoutItemFingerprintImage.Name = "layoutItemFingerprintImage";
            this.layoutItemFingerprintImage.Size = new Size(341, 125);
            this.layoutItemFingerprintImage.TextSize = new Size(0, 0);
            this.layoutItemFingerprintImage.TextVisible = false;
            // 
            // lblScanDetails
            // 
            this.lblScanDetails.AllowHotTrack = false;
            this.lblScanDetails.AppearanceItemCaption.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblScanDetails.AppearanceItemCaption.Options.UseFont = true;
            this.lblScanDetails.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblScanDetails.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Center;
            this.lblScanDetails.Location = new Point(0, 270);
            this.lblScanDetails.Name = "lblScanDetails";
            this.lblScanDetails.Size = new Size(341, 20);
            this.lblScanDetails.Text = TS.Translate("Scan Details");
            this.lblScanDetails.TextSize = new Size(157, 16);
            // 
            // lblScanQuality
            // 
            this.lblScanQuality.AllowHotTrack = false;
            this.lblScanQuality.AutoSizeMode = SimpleLabelAutoSizeMode.Vertical;
            this.lblScanQuality.Location = new Point(0, 290);
            this.lblScanQuality.Name = "lblScanQuality";
            this.lblScanQuality.Size = new Size(341, 17);
            this.lblScanQuality.Text = TS.Translate("Scan Quality: No Finger Selected");
            this.lblScanQuality.TextSize = new Size(157, 13);
            // 
            // layoutItemVerifyFingerprint
            // 
            this.layoutItemVerifyFingerprint.Control = this.btnVerifyFingerprint;
            this.layoutItemVerifyFingerprint.Location = new Point(0, 307);
            this.layoutItemVerifyFingerprint.Name = "layoutItemVerifyFingerprint";
            this.layoutItemVerifyFingerprint.Size = new Size(170, 26);
            this.layoutItemVerifyFingerprint.TextSize = new Size(0, 0);
            this.layoutItemVerifyFingerprint.TextVisible = false;
            // 
            // layoutItemDiscardFingerprint
            // 
            this.layoutItemDiscardFingerprint.Control = this.btnDiscardFingerprint;
            this.layoutItemDiscardFingerprint.Location = new Point(170, 307);
            this.layoutItemDiscardFingerprint.Name = "layoutItemDiscardFingerprint";
            this.layoutItemDiscardFingerprint.Size = new Size(171, 26);
            this.layoutItemDiscardFingerprint.TextSize = new Size(0, 0);
            this.layoutItemDiscardFingerprint.TextVisible = false;
            // 
            // layoutItemSave
            // 
            this.layoutItemSave.Control = this.btnSave;
            this.layoutItemSave.Location = new Point(170, 396);
            this.layoutItemSave.Name = "layoutItemSave";
            this.layoutItemSave.Size = new Size(171, 26);
            this.layoutItemSave.TextSize = new Size(0, 0);
            this.layoutItemSave.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new Point(0, 396);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(170, 26);
            this.emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new Point(0, 242);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new Size(341, 28);
            this.emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(0, 379);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(341, 17);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutItemWarningLabel
            // 
            this.layoutItemWarningLabel.Control = this.lblWarning;
            this.layoutItemWarningLabel.Location = new Point(0, 333);
            this.layoutItemWarningLabel.MinSize = new Size(3, 16);
            this.layoutItemWarningLabel.Name = "layoutItemWarningLabel";
            this.layoutItemWarningLabel.Size = new Size(341, 46);
            this.layoutItemWarningLabel.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemWarningLabel.TextSize = new Size(0, 0);
            this.layoutItemWarningLabel.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new Point(0, 54);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new Size(341, 1);
            // 
            // cboSelectedFinger
            // 
            this.cboSelectedFinger.Location = new Point(174, 60);
            this.cboSelectedFinger.Margin = new System.Windows.Forms.Padding(2);
            this.cboSelectedFinger.Name = "cboSelectedFinger";
            this.cboSelectedFinger.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cboSelectedFinger.Properties.DropDownRows = 10;
            this.cboSelectedFinger.Size = new Size(168, 20);
            this.cboSelectedFinger.StyleController = this.layoutControl1;
            this.cboSelectedFinger.TabIndex = 5;
            this.cboSelectedFinger.SelectedIndexChanged += new EventHandler(this.OnSelectedFingerChanged);
            // 
            // layoutItemSelectedFinger
            // 
            this.layoutItemSelectedFinger.AppearanceItemCaption.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.layoutItemSelectedFinger.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemSelectedFinger.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemSelectedFinger.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Center;
            this.layoutItemSelectedFinger.Control = this.cboSelectedFinger;
            this.layoutItemSelectedFinger.Location = new Point(0, 55);
            this.layoutItemSelectedFinger.Name = "layoutItemSelectedFinger";
            this.layoutItemSelectedFinger.Size = new Size(341, 24);
            this.layoutItemSelectedFinger.Text = TS.Translate("Selected Finger:");
            this.layoutItemSelectedFinger.TextSize = new Size(157, 13);
            // 
            // FingerprintEnrolForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(347, 428);
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.IconOptions.SvgImage = ImageResources.Icon_Fingerprint;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEnrolFingerprint";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Enrol Fingerprint");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditFingerprintImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemScanFingerprint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFingerprintsEnrolled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumScanQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumFingerprints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerificationRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFingerprintImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemVerifyFingerprint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDiscardFingerprint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarningLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectedFinger.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectedFinger)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
