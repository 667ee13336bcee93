/*
 * Runs a modal dialog that enrols hand credentials on a biometric reader and keeps at most one
 * credential summary per hand type in a dictionary, seeded from the caller's existing set. A scan
 * builds generation parameters and creates the credential either locally through the generator or
 * through the session's integration services. It then rejects a clash of hand type, checks the
 * minimum scan quality and, if the reader asks for it, a verification scan, removing the new
 * credential through the services when either check fails. Verify and Discard act on the stored
 * summary for the selected hand, and Discard also removes it through the services. Save enforces
 * the reader's minimum and maximum hand counts, and EnrolHands shows the dialog and returns either
 * the new set or the caller's set unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;

namespace App.Schematics
{
    public class EnrolHandForm : XtraForm
    {
        private readonly BiometricReaderDevice _readerDevice;
        private readonly IExternalCredentialGenerator _externalCredentialGenerator;

        /// <summary>
        /// Holds the enrolled hands by hand type, so each hand type has at most one summary;
        /// ScanHand_Clicked replaces it, DiscardHand_Clicked removes it, and the count feeds the
        /// limit checks and the enrolled label.
        /// </summary>
        private readonly Dictionary<HandType, ExternalCredentialSummary> _cardCredentials = new Dictionary<HandType, ExternalCredentialSummary>();
        private readonly Guid _readerID;
        private readonly DeviceInfo _readerDeviceInfo;
        private readonly User _forUser;
        private readonly ThirdPartyEntityId _thirdPartyEntityId;
        /// <summary>
        /// Passed on to the generate and remove service calls; in client-side generation a value
        /// other than Guid.Empty makes the new data take over this ID.
        /// </summary>
        private readonly Guid _existingHandCredentialID;

        /// <summary>
        /// Requested card number for each scan; client-side generation also uses it when the
        /// generator returns a blank external card number.
        /// </summary>
        private readonly string _cardNumberToGenerate;
        private readonly bool _waitForRead;


        /// <summary>
        /// Builds a new set from the dictionary values, so the caller gets a snapshot that later
        /// edits to the dictionary do not change.
        /// </summary>
        public HashSet<ExternalCredentialSummary> GetScannedHands() => _cardCredentials.Values.ToHashSet();

        public EnrolHandForm(Guid readerID, IExternalCredentialGenerator externalCredentialGenerator, BiometricReaderDevice readerDevice, DeviceInfo readerDeviceInfo, HashSet<ExternalCredentialSummary> existingResponses, Guid existingHandCredentialID, string cardNumberToGenerate, User withUser, ThirdPartyEntityId thirdPartyEntityId, bool waitForRead)
        {
            InitializeComponent();
            // Fill hand combo box
            ActionHelpers.PopulateEnumItems<HandType>(cboSelectedHand.Properties, i => true);
            
            _readerID = readerID;
            _externalCredentialGenerator = externalCredentialGenerator;
            _readerDevice = readerDevice;
            _readerDeviceInfo = readerDeviceInfo;
            _forUser = withUser;
            _thirdPartyEntityId = thirdPartyEntityId;
            _existingHandCredentialID = existingHandCredentialID;
            _cardNumberToGenerate = cardNumberToGenerate;
            _waitForRead = waitForRead;
            // Keys come from each summary's CredentialSubType cast to HandType; two existing
            // summaries with the same subtype make ToDictionary throw ArgumentException.
            _cardCredentials = existingResponses.ToDictionary(i => (HandType)i.CredentialSubType);

            // The Verify Hand row is shown only when the reader's CanVerifyCredentials flags
            // include Hand.
            layoutItemVerifyHand.Visibility = readerDevice.CanVerifyCredentials.HasFlag(ExternalCredentialType.Hand) ? LayoutVisibility.Always : LayoutVisibility.Never;
            UpdateByStatus();
            UpdateHandsEnrolled();

            // Selects the lowest enrolled hand type; with no enrolled hands FirstOrDefault gives
            // the enum's default value 0.
            cboSelectedHand.EditValue = _cardCredentials.Keys.OrderBy(i => (int)i).FirstOrDefault();
            
            // Image 0 is the plus icon for an enrolled hand and image 1 is the cross for a hand
            // not enrolled; the two loops below first mark every item with a cross, then switch
            // the enrolled hand types to the plus.
            var SvgCollection = new DevExpress.Utils.SvgImageCollection();
            SvgCollection.Add(ImageResources.Icon_Plus);
            SvgCollection.Add(ImageResources.Icon_Cross);
            cboSelectedHand.Properties.SmallImages = SvgCollection;

            foreach (ImageComboBoxItem imageComboBoxItem in cboSelectedHand.Properties.Items)
            {
                imageComboBoxItem.ImageIndex = 1;
            }
            
            foreach(var cardData in _cardCredentials)
            {
                var handItem = cboSelectedHand.Properties.Items.FirstOrDefault(item => (HandType)(item as ImageComboBoxItem)!.Value == cardData.Key);
                handItem.ImageIndex = 0;
            }

            _waitForRead = waitForRead;
        }

        /// <summary>
        /// Refreshes the scan details for the newly selected hand from the dictionary: quality
        /// text, hand picture, and whether Verify and Discard are enabled, which only makes sense
        /// when a summary exists.
        /// </summary>
        private void HandSelected(object sender, EventArgs e)
        {
            var handType = GetSelectedHandType();
            
            if (_cardCredentials.TryGetValue(handType, out var scanResult) == false)
            {
                scanResult = null;
            }

            // When quality checking is on, the numeric score is shown, such as "Scan Quality: 72";
            // when it is off, only "Scanned" or "Not Scanned".
            if (_readerDevice.ActualQualityCheckDisabledHands == false)
            {
                layoutItemScanQuality.Text = TS.TranslateFS("Scan Quality: {0}", scanResult != null ? scanResult.ScanQuality.ToString() : TS.Translate("Not Scanned"));
            }
            else
            {
                layoutItemScanQuality.Text = scanResult != null ? TS.Translate("Scanned") : TS.Translate("Not Scanned");
            }
            
            lblWarning.Text = " ";

            if (scanResult != null)
            {
                pictureEditHandImage.SvgImage = ImageResources.Icon_Hand;

                btnDiscardHand.Enabled = true;
                btnVerifyHand.Enabled = true;
            }
            else
            {
                pictureEditHandImage.SvgImage = null;

                btnDiscardHand.Enabled = false;
                btnVerifyHand.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the HandType value of the selected combo item, or 0 when nothing is selected or
        /// the value is not a HandType.
        /// </summary>
        private HandType GetSelectedHandType()
        {
            return cboSelectedHand.SelectedItem is ImageComboBoxItem imageComboBoxItem && imageComboBoxItem.Value is HandType selectedHandValue ? selectedHandValue : 0;
        }

        /// <summary>
        /// Scans the selected hand and stores the result only if every check passes; each early
        /// return leaves the dictionary as it was.
        /// </summary>
        private void ScanHand_Clicked(object sender, EventArgs e)
        {
            // Blocks a scan when the count is already over the maximum, or at the maximum and the
            // selected hand is not enrolled yet. With a maximum of 2 and Left and Right stored,
            // rescanning Left is allowed because it replaces Left, while a third hand type is
            // refused.
            if (_readerDevice.ActualMaximumEnrolledHands < _cardCredentials.Count
                || _readerDevice.ActualMaximumEnrolledHands == _cardCredentials.Count
                && !_cardCredentials.Any(x => x.Key == GetSelectedHandType()))
                
            {
                lblWarning.Text = TS.Translate("Cannot enrol more hands, maximum already added.");
                lblWarning.ForeColor = Color.Red;
                return;
            }

            // Clears the previous result from the screen before scanning, so a failed scan never
            // leaves the old quality or image showing.
            layoutItemScanQuality.Text = " ";
            btnDiscardHand.Enabled = false;
            btnVerifyHand.Enabled = false;

            var handType = GetSelectedHandType();

            lblWarning.Text = " ";

            pictureEditHandImage.SvgImage = null;

            GenerateHandCredentialParams generationParams = new()
            {
                HandType = handType,
                RequiredScanQuality = _readerDevice.ActualMinimumScanQuality_Hand,
                DesiredCardNumber = _cardNumberToGenerate,
                DesiredSiteCode = _readerDevice.GenerationCardTemplate?.SiteCodeNumber.ToString(),
                DesiredCardData = IXLAVO.Integriti.Common.Util.GenerateDesiredCardData(_readerDevice.GenerationCardTemplate, _cardNumberToGenerate) ?? "",
            };

            ExternalCredentialSummary response;
            // The preferred run mode decides where the credential is made: Client calls the local
            // generator through ClientSideGeneration; any other mode calls the integration service
            // inside a wait form, where an exception is shown as a message and ends the scan.
            if (IXLAVO.Integriti.Integration.Client.Util.GetPreferredGenerateExternalCredentialRunMode(_externalCredentialGenerator, _readerDeviceInfo) == GenerateExternalCredentialRunMode.Client)
            {
                response = ClientSideGeneration(generationParams);
            }
            else
            {
                try
                {
                    using (new WaitFormScope(this, TS.Translate("Scanning Hand"), TS.Translate("Please scan " + handType.Description() + " at the selected enrolment station.")))
                    {
                        response = ClientContext.ClientSession.Services.IntegrationServices.GenerateExternalCredential(_readerID, generationParams, _readerDevice, _forUser.ID, _existingHandCredentialID, _waitForRead);
                    }
                }
                catch (Exception exception)
                {
                    XtraMessageBox.Show(TS.Translate(exception.Message));
                    return;
                }
            }

            if (response == null)
            {
                XtraMessageBox.Show(TS.Translate("Failed to Scan Hand"));
                return;
            }
            
            // The reader reports which hand was actually scanned, and it may differ from the hand
            // that was selected.
            var scannedHandType = (HandType)response.CredentialSubType;
            // A scan of some other hand type that already has an enrolled summary is refused, so
            // an existing enrolment is never overwritten by accident.
            if (scannedHandType != handType && _cardCredentials.ContainsKey(scannedHandType))
            {
                XtraMessageBox.Show(TS.TranslateFS("Scanned hand is of a hand type which already has a scanned hand ({0}).", scannedHandType.Description()));
                return;
            }
            
            if (_readerDevice.ActualQualityCheckDisabledHands == false)
            {
                layoutItemScanQuality.Text = TS.TranslateFS("Scan Quality: {0}", response.ScanQuality);
            }
            else
            {
                layoutItemScanQuality.Text = TS.Translate("Scanned");
            }
            
            // Fail Scan Quality
            if (_readerDevice.ActualQualityCheckDisabledHands == false && response.ScanQuality < _readerDevice.ActualMinimumScanQuality_Hand)
            {
                XtraMessageBox.Show(TS.Translate("Scan did not meet minimum scan quality requirements.\r\nPlease try again."), TS.Translate("Failed To Enrol"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblWarning.Text = TS.Translate("Hand failed to Enroll.\r\nScan did not meet minimum scan quality requirements.");
                lblWarning.ForeColor = Color.Red;
                
                ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(_readerID, _readerDevice, _existingHandCredentialID, response.ExternalCredentialDataId);
                return;
            }

            pictureEditHandImage.SvgImage = ImageResources.Icon_Hand;

            // When the reader requires verification, a failed verification keeps the scan out of
            // the enrolled set. The credential created by the scan is removed again on this path.
            if (_readerDevice.ActualVerificationRequired_Hand)
            {
                bool verificationResult = false;
                using (new WaitFormScope(this, TS.Translate("Scanning Hand"), TS.Translate("Please verify " + scannedHandType.Description() + " at the selected enrolment station.")))
                {
                    verificationResult = ClientContext.ClientSession.Services.IntegrationServices.VerifyExternalCredential(_readerDevice, response.ExternalCredentialDataId, _readerID, _readerDevice.ActualMinimumScanQuality_Hand, _waitForRead);
                }
                if (verificationResult == false)
                {
                    XtraMessageBox.Show(TS.TranslateFS("Verification failed for {0}", scannedHandType.Description()), TS.Translate("Failed To Enrol"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lblWarning.Text = TS.Translate("Verification Failed");
                    lblWarning.ForeColor = Color.Red;
                    ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(_readerID, _readerDevice, _existingHandCredentialID, response.ExternalCredentialDataId);
                    return;
                }
                lblWarning.Text = TS.Translate("Verification Succeeded");
                lblWarning.ForeColor = Color.Green;
            }

            btnVerifyHand.Enabled = true;
            btnDiscardHand.Enabled = true;

            // Reached only after every check has passed; storing by scanned hand type replaces any
            // earlier scan of that hand.
            _cardCredentials[scannedHandType] = response;

            // Moves the selection to the hand actually scanned, so the plus icon set on the next
            // line falls on that hand's item and not on the one first selected.
            if (scannedHandType != handType)
            {
                cboSelectedHand.EditValue = scannedHandType;
            }
            cboSelectedHand.Properties.Items[cboSelectedHand.SelectedIndex].ImageIndex = 0;
            UpdateHandsEnrolled();
        }

        /// <summary>
        /// Makes the credential with the local generator and wraps it in a summary, passing the
        /// third-party ID only when a third-party entity was given.
        /// </summary>
        private ExternalCredentialSummary ClientSideGeneration(GenerateHandCredentialParams handGenerationParams)
        {
            var generationResult = _externalCredentialGenerator.GenerateCredential(_readerDeviceInfo, handGenerationParams, _forUser, _thirdPartyEntityId?.ThirdPartyId);
            var externalCredentialData = generationResult.GeneratedCredential;

            // When an existing hand credential is being replaced, the generated data gets a fresh
            // Card, accepted at once, and takes that credential's ID.
            if (_existingHandCredentialID != Guid.Empty)
            {
                externalCredentialData.Card = new Card();
                externalCredentialData.Card.AcceptChanges();
            
                externalCredentialData.ID = _existingHandCredentialID;
            }

            if (string.IsNullOrWhiteSpace(externalCredentialData.ExternalCardNumber))
            {
                // Default to given ID
                externalCredentialData.ExternalCardNumber = _cardNumberToGenerate;
            }

            // The summary also keeps the full generated data in PendingSave, which the server path
            // does not set.
            var response = ExternalCredentialSummary.Create(externalCredentialData);
            response.PendingSave = externalCredentialData;

            return response;
        }

        /// <summary>
        /// Runs a verification scan against the stored credential for the selected hand; unlike the
        /// check inside ScanHand_Clicked, a failure here only warns and keeps the enrolled hand.
        /// </summary>
        private void VerifyHand_Clicked(object sender, EventArgs e)
        {
            lblWarning.Text = string.Empty;

            var handType = GetSelectedHandType();
            if (_cardCredentials.TryGetValue(handType, out var response) == false || response == null)
            {
                return;
            }

            bool verificationResult = false;
            using (new WaitFormScope(this, TS.Translate("Scanning Hand"), TS.Translate("Please verify " + handType.Description() + " at the selected enrolment station.")))
            {
                verificationResult = ClientContext.ClientSession.Services.IntegrationServices.VerifyExternalCredential(_readerDevice, response.ExternalCredentialDataId, _readerID, _readerDevice.ActualMinimumScanQuality_Hand, _waitForRead);
            }
            if (verificationResult == false)
            {
                XtraMessageBox.Show(TS.TranslateFS("Verification failed for {0}", handType.Description()), TS.Translate("Failed To Enrol"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblWarning.Text = TS.Translate("Verification Failed");
                lblWarning.ForeColor = Color.Red;
                return;
            }
            lblWarning.Text = TS.Translate("Verification Succeeded");
            lblWarning.ForeColor = Color.Green;
        }

        /// <summary>
        /// Removes the selected hand's credential through the services first, then drops it from
        /// the dictionary and resets the display and the item icon to not enrolled; with nothing
        /// stored for the hand it does nothing.
        /// </summary>
        private void DiscardHand_Clicked(object sender, EventArgs e)
        {
            lblWarning.Text = string.Empty;

            var handType = GetSelectedHandType();
            if (_cardCredentials.TryGetValue(handType, out var response) == false || response == null)
            {
                return;
            }
            
            ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(_readerID, _readerDevice, _existingHandCredentialID, response.ExternalCredentialDataId);
            
            _cardCredentials.Remove(handType);
            UpdateHandsEnrolled();
            pictureEditHandImage.SvgImage = null;
            layoutItemScanQuality.Text = TS.Translate("Not Scanned");
            btnVerifyHand.Enabled = false;
            btnDiscardHand.Enabled = false;

            cboSelectedHand.Properties.Items[cboSelectedHand.SelectedIndex].ImageIndex = 1;
        }

        /// <summary>
        /// Closes with OK only when the enrolled count lies within the reader's limits. With a
        /// minimum of 2 and one hand, it shows "1/2 Hands registered" and stays open.
        /// </summary>
        private void Save_Clicked(object sender, EventArgs e)
        {
            if (_readerDevice.ActualMinimumEnrolledHands > _cardCredentials.Count)
            {
                XtraMessageBox.Show(TS.TranslateFS("Minimum hand enrollment not met.\r\n{0}/{1} Hands registered", _cardCredentials.Count, _readerDevice.ActualMinimumEnrolledHands), TS.Translate("Insufficient Hands Configured"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblWarning.Text = TS.TranslateFS("Minimum hand enrollment not met.\r\n{0}/{1} Hands registered.", _cardCredentials.Count, _readerDevice.ActualMinimumEnrolledHands);
                lblWarning.ForeColor = Color.Red;
                return;
            }
            if (_readerDevice.ActualMaximumEnrolledHands < _cardCredentials.Count)
            {
                lblWarning.Text = TS.Translate("Maximum hand enrollment exceeded. \r\n Please delete some to save.");
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
        
        /// <summary>
        /// Fills the fixed labels from the reader's effective settings; the minimum quality reads
        /// N/A when quality checking is off for hands.
        /// </summary>
        private void UpdateByStatus()
        {
            layoutItemMinimumHands.Text = TS.TranslateFS("Minimum Hands: {0}", _readerDevice.ActualMinimumEnrolledHands);
            var minQualityDesc = _readerDevice.ActualQualityCheckDisabledHands ? "N/A" : _readerDevice.ActualMinimumScanQuality_Hand.ToString();
            layoutItemMinimumScanQuality.Text = TS.TranslateFS("Minimum Scan Quality: {0}", minQualityDesc);
            layoutItemVerificationRequired.Text = TS.TranslateFS("Verification Required: {0}", _readerDevice.ActualVerificationRequired_Hand ? TS.Translate("Yes") : TS.Translate("No"));
        }

        private void UpdateHandsEnrolled()
        {
            // Counts only summaries that are not null, so a null value from the caller's set is
            // not shown as enrolled.
            layoutItemHandsEnrolled.Text = TS.TranslateFS("Hands Enrolled: {0}", _cardCredentials.Values.Where(i => i != null).Count());
        }

        /// <summary>
        /// Shows the dialog modally; on any result other than OK the caller's original set is
        /// returned as it was, otherwise a new set of the hands enrolled in the dialog.
        /// </summary>
        public static HashSet<ExternalCredentialSummary> EnrolHands(Guid hardwareRerfrenceId, IExternalCredentialGenerator generator, BiometricReaderDevice readerDevice, DeviceInfo deviceInfo, Guid handId, string cardNumberInput, HashSet<ExternalCredentialSummary> actualExternalCredDataList, User user, ThirdPartyEntityId thirdPartyId, bool waitCardRead)
        {
            using (var frm = new EnrolHandForm(hardwareRerfrenceId, generator, readerDevice, deviceInfo, actualExternalCredDataList, handId, cardNumberInput, user, thirdPartyId, waitCardRead))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                    return actualExternalCredDataList;

                return frm.GetScannedHands();
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container only on an explicit dispose, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the events: the Scan, Verify, Discard and Save buttons go to
        /// their click handlers, and a change of the hand combo's index goes to HandSelected.
        /// Verify and Discard start disabled until a hand with a stored scan is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lblWarning = new DevExpress.XtraEditors.LabelControl();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnDiscardHand = new DevExpress.XtraEditors.SimpleButton();
            this.btnVerifyHand = new DevExpress.XtraEditors.SimpleButton();
            this.pictureEditHandImage = new DevExpress.XtraEditors.PictureEdit();
            this.btnScanHand = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemScanHand = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblScanOptions = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemHandsEnrolled = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemMinimumScanQuality = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemMinimumHands = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemVerificationRequired = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemHandImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblScanDetails = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemScanQuality = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemVerifyHand = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemDiscardHand = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSave = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemWarningLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.cboSelectedHand = new IXLAVO.Integriti.Client.UI.RepositoryItems.ImageComboBoxEditEx();
            this.layoutItemSelectedFinger = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditHandImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemScanHand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemHandsEnrolled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMinimumScanQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMinimumHands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemVerificationRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemHandImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemScanQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemVerifyHand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDiscardHand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarningLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectedHand.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectedFinger)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.lblWarning);
            this.layoutControl1.Controls.Add(this.btnSave);
            this.layoutControl1.Controls.Add(this.btnDiscardHand);
            this.layoutControl1.Controls.Add(this.btnVerifyHand);
            this.layoutControl1.Controls.Add(this.pictureEditHandImage);
            this.layoutControl1.Controls.Add(this.cboSelectedHand);
            this.layoutControl1.Controls.Add(this.btnScanHand);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(347, 428);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // lblWarning
            // 
            this.lblWarning.Appearance.Options.UseTextOptions = true;
            this.lblWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWarning.Location = new System.Drawing.Point(5, 339);
            this.lblWarning.Margin = new System.Windows.Forms.Padding(2);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(337, 43);
            this.lblWarning.StyleController = this.layoutControl1;
            this.lblWarning.TabIndex = 10;
            this.lblWarning.Text = TS.Translate(" ");
            // 
            // btnSave
            // 
            this.btnSave.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnSave.ImageOptions.ImageToTextIndent = 10;
            this.btnSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
            this.btnSave.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnSave.Location = new System.Drawing.Point(175, 401);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(167, 22);
            this.btnSave.StyleController = this.layoutControl1;
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = TS.Translate("Save");
            this.btnSave.Click += new System.EventHandler(this.Save_Clicked);
            // 
            // btnDiscardHand
            // 
            this.btnDiscardHand.Enabled = false;
            this.btnDiscardHand.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnDiscardHand.ImageOptions.ImageToTextIndent = 10;
            this.btnDiscardHand.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.btnDiscardHand.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnDiscardHand.Location = new System.Drawing.Point(175, 313);
            this.btnDiscardHand.Margin = new System.Windows.Forms.Padding(2);
            this.btnDiscardHand.Name = "btnDiscardHand";
            this.btnDiscardHand.Size = new System.Drawing.Size(167, 22);
            this.btnDiscardHand.StyleController = this.layoutControl1;
            this.btnDiscardHand.TabIndex = 8;
            this.btnDiscardHand.Text = TS.Translate("Discard Hand");
            this.btnDiscardHand.Click += new System.EventHandler(this.DiscardHand_Clicked);
            // 
            // btnVerifyHand
            // 
            this.btnVerifyHand.Enabled = false;
            this.btnVerifyHand.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnVerifyHand.ImageOptions.ImageToTextIndent = 10;
            this.btnVerifyHand.ImageOptions.SvgImage = ImageResources.Icon_Tick;
            this.btnVerifyHand.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnVerifyHand.Location = new System.Drawing.Point(5, 313);
            this.btnVerifyHand.Margin = new System.Windows.Forms.Padding(2);
            this.btnVerifyHand.Name = "btnVerifyHand";
            this.btnVerifyHand.Size = new System.Drawing.Size(166, 22);
            this.btnVerifyHand.StyleController = this.layoutControl1;
            this.btnVerifyHand.TabIndex = 7;
            this.btnVerifyHand.Text = TS.Translate("Verify Hand");
            this.btnVerifyHand.Click += new System.EventHandler(this.VerifyHand_Clicked);
            // 
            // pictureEditHandImage
            // 
            this.pictureEditHandImage.Location = new System.Drawing.Point(98, 110);
            this.pictureEditHandImage.Margin = new System.Windows.Forms.Padding(2);
            this.pictureEditHandImage.MaximumSize = new System.Drawing.Size(150, 0);
            this.pictureEditHandImage.Name = "pictureEditHandImage";
            this.pictureEditHandImage.Properties.AllowFocused = false;
            this.pictureEditHandImage.Properties.Appearance.BackColor = System.Drawing.Color.LightGray;
            this.pictureEditHandImage.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditHandImage.Properties.NullText = "Hand Not Acquired";
            this.pictureEditHandImage.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditHandImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEditHandImage.Size = new System.Drawing.Size(150, 151);
            this.pictureEditHandImage.StyleController = this.layoutControl1;
            this.pictureEditHandImage.TabIndex = 6;
            // 
            // btnScanHand
            // 
            this.btnScanHand.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnScanHand.ImageOptions.ImageToTextIndent = 10;
            this.btnScanHand.ImageOptions.SvgImage = ImageResources.Icon_Fingerprint;
            this.btnScanHand.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnScanHand.Location = new System.Drawing.Point(5, 84);
            this.btnScanHand.Margin = new System.Windows.Forms.Padding(2);
            this.btnScanHand.Name = "btnScanHand";
            this.btnScanHand.Size = new System.Drawing.Size(337, 22);
            this.btnScanHand.StyleController = this.layoutControl1;
            this.btnScanHand.TabIndex = 4;
            this.btnScanHand.Text = TS.Translate("Scan Hand");
            this.btnScanHand.Click += new System.EventHandler(this.ScanHand_Clicked);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemScanHand,
            this.lblScanOptions,
            this.layoutItemHandsEnrolled,
            this.layoutItemMinimumScanQuality,
            this.layoutItemMinimumHands,
            this.layoutItemVerificationRequired,
            this.layoutItemSelectedFinger,
            this.layoutItemHandImage,
            this.lblScanDetails,
            this.layoutItemScanQuality,
            this.layoutItemVerifyHand,
            this.layoutItemDiscardHand,
            this.layoutItemSave,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem1,
            this.layoutItemWarningLabel,
            this.simpleSeparator1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.Root.Size = new System.Drawing.Size(347, 428);
            this.Root.TextVisible = false;
            // 
            // layoutItemScanHand
            // 
            this.layoutItemScanHand.Control = this.btnScanHand;
            this.layoutItemScanHand.Location = new System.Drawing.Point(0, 79);
            this.layoutItemScanHand.MinSize = new System.Drawing.Size(108, 25);
            this.layoutItemScanHand.Name = "layoutItemScanHand";
            this.layoutItemScanHand.Size = new System.Drawing.Size(341, 26);
            this.layoutItemScanHand.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemScanHand.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemScanHand.TextVisible = false;
            // 
            // lblScanOptions
            // 
            this.lblScanOptions.AllowHotTrack = false;
            this.lblScanOptions.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblScanOptions.AppearanceItemCaption.Options.UseFont = true;
            this.lblScanOptions.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblScanOptions.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblScanOptions.Location = new System.Drawing.Point(0, 0);
            this.lblScanOptions.Name = "lblScanOptions";
            this.lblScanOptions.Size = new System.Drawing.Size(341, 20);
            this.lblScanOptions.Text = TS.Translate("Scan Options");
            this.lblScanOptions.TextSize = new System.Drawing.Size(157, 16);
            // 
            // layoutItemHandsEnrolled
            // 
            this.layoutItemHandsEnrolled.AllowHotTrack = false;
            this.layoutItemHandsEnrolled.Location = new System.Drawing.Point(0, 20);
            this.layoutItemHandsEnrolled.Name = "lblHandsEnrolled";
            this.layoutItemHandsEnrolled.Size = new System.Drawing.Size(170, 17);
            this.layoutItemHandsEnrolled.Text = TS.Translate("Hands Enrolled: 0");
            this.layoutItemHandsEnrolled.TextSize = new System.Drawing.Size(157, 13);
            // 
            // layoutItemMinimumScanQuality
            // 
            this.layoutItemMinimumScanQuality.AllowHotTrack = false;
            this.layoutItemMinimumScanQuality.Location = new System.Drawing.Point(0, 37);
            this.layoutItemMinimumScanQuality.Name = "lblMinimumScanQuality";
            this.layoutItemMinimumScanQuality.Size = new System.Drawing.Size(170, 17);
            this.layoutItemMinimumScanQuality.Text = TS.Translate("Minimum Scan Quality: 0");
            this.layoutItemMinimumScanQuality.TextSize = new System.Drawing.Size(157, 13);
            // 
            // layoutItemMinimumHands
            // 
            this.layoutItemMinimumHands.AllowHotTrack = false;
            this.layoutItemMinimumHands.Location = new System.Drawing.Point(170, 20);
            this.layoutItemMinimumHands.Name = "lblMinimumHands";
            this.layoutItemMinimumHands.Size = new System.Drawing.Size(171, 17);
            this.layoutItemMinimumHands.Text = TS.Translate("Minimum Hands: 0");
            this.layoutItemMinimumHands.TextSize = new System.Drawing.Size(157, 13);
            // 
            // layoutItemVerificationRequired
            // 
            this.layoutItemVerificationRequired.AllowHotTrack = false;
            this.layoutItemVerificationRequired.Location = new System.Drawing.Point(170, 37);
            this.layoutItemVerificationRequired.Name = "lblVerificationRequired";
            this.layoutItemVerificationRequired.Size = new System.Drawing.Size(171, 17);
            this.layoutItemVerificationRequired.Text = TS.Translate("Verification Required: No");
            this.layoutItemVerificationRequired.TextSize = new System.Drawing.Size(157, 13);
            // 
            // layoutItemHandImage
            // 
            this.layoutItemHandImage.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemHandImage.Control = this.pictureEditHandImage;
            this.layoutItemHandImage.Location = new System.Drawing.Point(0, 105);
            this.layoutItemHandImage.Name = "layoutItemHandImage";
            this.layoutItemHandImage.Size = new System.Drawing.Size(341, 155);
            this.layoutItemHandImage.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemHandImage.TextVisible = false;
            // 
            // lblScanDetails
            // 
            this.lblScanDetails.AllowHotTrack = false;
            this.lblScanDetails.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblScanDetails.AppearanceItemCaption.Options.UseFont = true;
            this.lblScanDetails.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblScanDetails.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblScanDetails.Location = new System.Drawing.Point(0, 271);
            this.lblScanDetails.Name = "lblScanDetails";
            this.lblScanDetails.Size = new System.Drawing.Size(341, 20);
            this.lblScanDetails.Text = TS.Translate("Scan Details");
            this.lblScanDetails.TextSize = new System.Drawing.Size(157, 16);
            // 
            // layoutItemScanQuality
            // 
            this.layoutItemScanQuality.AllowHotTrack = false;
            this.layoutItemScanQuality.AutoSizeMode = DevExpress.XtraLayout.SimpleLabelAutoSizeMode.Vertical;
            this.layoutItemScanQuality.Location = new System.Drawing.Point(0, 291);
            this.layoutItemScanQuality.Name = "lblScanQuality";
            this.layoutItemScanQuality.Size = new System.Drawing.Size(341, 17);
            this.layoutItemScanQuality.Text = TS.Translate("Scan Quality: No Finger Selected");
            this.layoutItemScanQuality.TextSize = new System.Drawing.Size(157, 13);
            // 
            // layoutItemVerifyHand
            // 
            this.layoutItemVerifyHand.Control = this.btnVerifyHand;
            this.layoutItemVerifyHand.Location = new System.Drawing.Point(0, 308);
            this.layoutItemVerifyHand.Name = "layoutItemVerifyHand";
            this.layoutItemVerifyHand.Size = new System.Drawing.Size(170, 26);
            this.layoutItemVerifyHand.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemVerifyHand.TextVisible = false;
            // 
            // layoutItemDiscardHand
            // 
            this.layoutItemDiscardHand.Control = this.btnDiscardHand;
            this.layoutItemDiscardHand.Location = new System.Drawing.Point(170, 308);
            this.layoutItemDiscardHand.Name = "layoutItemDiscardHand";
            this.layoutItemDiscardHand.Size = new System.Drawing.Size(171, 26);
            this.layoutItemDiscardHand.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemDiscardHand.TextVisible = false;
            // 
            // layoutItemSave
            // 
            this.layoutItemSave.Control = this.btnSave;
            this.layoutItemSave.Location = new System.Drawing.Point(170, 396);
            this.layoutItemSave.Name = "layoutItemSave";
            this.layoutItemSave.Size = new System.Drawing.Size(171, 26);
            this.layoutItemSave.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSave.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 396);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(170, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 260);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(341, 11);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 381);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(341, 15);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemWarningLabel
            // 
            this.layoutItemWarningLabel.Control = this.lblWarning;
            this.layoutItemWarningLabel.Location = new System.Drawing.Point(0, 334);
            this.layoutItemWarningLabel.MinSize = new System.Drawing.Size(3, 16);
            this.layoutItemWarningLabel.Name = "layoutItemWarningLabel";
            this.layoutItemWarningLabel.Size = new System.Drawing.Size(341, 47);
            this.layoutItemWarningLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemWarningLabel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemWarningLabel.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 54);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(341, 1);
            // 
            // cboSelectedHand
            // 
            this.cboSelectedHand.Location = new System.Drawing.Point(174, 60);
            this.cboSelectedHand.Margin = new System.Windows.Forms.Padding(2);
            this.cboSelectedHand.Name = "cboSelectedHand";
            this.cboSelectedHand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboSelectedHand.Size = new System.Drawing.Size(168, 20);
            this.cboSelectedHand.StyleController = this.layoutControl1;
            this.cboSelectedHand.TabIndex = 5;
            this.cboSelectedHand.SelectedIndexChanged += new System.EventHandler(this.HandSelected);
            // 
            // layoutItemSelectedFinger
            // 
            this.layoutItemSelectedFinger.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemSelectedFinger.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemSelectedFinger.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemSelectedFinger.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemSelectedFinger.Control = this.cboSelectedHand;
            this.layoutItemSelectedFinger.CustomizationFormText = TS.Translate("Selected Hand:");
            this.layoutItemSelectedFinger.Location = new System.Drawing.Point(0, 55);
            this.layoutItemSelectedFinger.Name = "layoutItemSelectedFinger";
            this.layoutItemSelectedFinger.Size = new System.Drawing.Size(341, 24);
            this.layoutItemSelectedFinger.Text = TS.Translate("Selected Hand:");
            this.layoutItemSelectedFinger.TextSize = new System.Drawing.Size(157, 13);
            // 
            // EnrolHandForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 428);
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.SvgImage = ImageResources.Icon_Fingerprint;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEnrolHand";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Enrol Hand");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditHandImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemScanHand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemHandsEnrolled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMinimumScanQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMinimumHands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemVerificationRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemHandImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemScanQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemVerifyHand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDiscardHand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWarningLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectedHand.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectedFinger)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Controls and layout items created by InitializeComponent; the handlers above change
        /// their text, images and enabled state.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton btnScanHand;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemScanHand;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SimpleLabelItem lblScanOptions;
        private DevExpress.XtraLayout.SimpleLabelItem layoutItemHandsEnrolled;
        private DevExpress.XtraLayout.SimpleLabelItem layoutItemMinimumScanQuality;
        private DevExpress.XtraLayout.SimpleLabelItem layoutItemMinimumHands;
        private DevExpress.XtraLayout.SimpleLabelItem layoutItemVerificationRequired;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnDiscardHand;
        private DevExpress.XtraEditors.SimpleButton btnVerifyHand;
        private DevExpress.XtraEditors.PictureEdit pictureEditHandImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemHandImage;
        private DevExpress.XtraLayout.SimpleLabelItem lblScanDetails;
        private DevExpress.XtraLayout.SimpleLabelItem layoutItemScanQuality;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemVerifyHand;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemDiscardHand;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSave;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        /// <summary>
        /// Carries the warning and result messages; the handlers set its text and switch its colour
        /// between red for failures and green for a passed verification.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblWarning;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemWarningLabel;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        /// <summary>
        /// Hand selector whose items hold HandType values; GetSelectedHandType reads it and the
        /// item images mark which hands are enrolled.
        /// </summary>
        private IXLAVO.Integriti.Client.UI.RepositoryItems.ImageComboBoxEditEx cboSelectedHand;
        /// <summary>
        /// Layout item that holds cboSelectedHand under the caption "Selected Hand:".
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectedFinger;
    }
}
