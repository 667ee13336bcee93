/*
 * Runs a modal dialog that enrols at most one face credential per face model on a biometric reader
 * device. The constructor seeds the `faces` dictionary from the caller's credentials and fills the
 * model combo, showing icon index 0 on models that already have a face and index 1 on the others.
 * Scanning builds a credential either through the plugin client or through the session's
 * integration services. It checks scan quality and, if the device requires it, verification,
 * removing the credential when either fails; otherwise the face is stored under its model.
 * Discarding removes the credential and its dictionary entry. Saving enforces the device's minimum
 * and maximum face counts before closing with OK, and `ShowEnrolFaceDialog` turns the dialog's
 * outcome into the returned credential set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using System.Linq;
using IXLAVO.Integriti.Common;

namespace App.Schematics
{
    public partial class EnrolFaceForm : XtraForm
    {
        private BiometricReaderDevice biometricDevice_;
        private DeviceInfo deviceInfo_;
        private User verifyUser_;
        private ThirdPartyEntityId thirdPartyEntityId_;
        /// <summary>
        /// Pending device id, passed to server-side generation and removal, and used as the
        /// credential ID in client-side generation when it is not Guid.Empty.
        /// </summary>
        private Guid pendingId_;
        private string desiredCardNumber_;
        private IExternalCredentialGenerator pluginClient_;
        private Guid pluginGuid_;
        /// <summary>
        /// Passed unchanged to every server-side generate and verify call made by this form.
        /// </summary>
        private bool doVerify_;

        public EnrolFaceForm(Guid pluginGuid,
            IExternalCredentialGenerator pluginClient,
            BiometricReaderDevice biometricDevice,
            DeviceInfo deviceInfo,
            HashSet<ExternalCredentialSummary> initialFaces,
            Guid pendingDeviceId,
            string desiredCardNumber,
            User user,
            ThirdPartyEntityId thirdPartyEntityId,
            bool doVerify)
        {
            InitializeComponent();

            // When the device's plugin GUID equals this fixed value, the combo offers only
            // FaceModelType.Primary; otherwise every enum value is offered.
            if (biometricDevice.PluginGuid == new Guid("FE0EDC1D-E5EE-453A-BFBF-5E34993790D5"))
            {
                ActionHelpers.PopulateEnumItems<FaceModelType>(cboFaceModel.Properties, x => x.Equals(FaceModelType.Primary));
            }
            else
            {
                ActionHelpers.PopulateEnumItems<FaceModelType>(cboFaceModel.Properties, x => true);
            }

            pluginGuid_ = pluginGuid;
            pluginClient_ = pluginClient;
            biometricDevice_ = biometricDevice;
            deviceInfo_ = deviceInfo;
            verifyUser_ = user;
            thirdPartyEntityId_ = thirdPartyEntityId;
            pendingId_ = pendingDeviceId;
            desiredCardNumber_ = desiredCardNumber;
            doVerify_ = doVerify;

            // Keys each initial credential by its CredentialSubType cast to FaceModelType, so
            // `initialFaces` must hold at most one entry per subtype, or ToDictionary throws.
            faces = initialFaces.ToDictionary(x => (FaceModelType) x.CredentialSubType);

            // The Verify button's layout item is shown only when the device reports it can verify
            // Face credentials.
            layoutControlItem1.Visibility = biometricDevice.CanVerifyCredentials.HasFlag(ExternalCredentialType.Face) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            
            // Fills the summary labels from device settings and the seeded face count before the
            // combo gets a value.
            LoadModels();
            // Selects the lowest-valued model that already has a face; with no initial faces,
            // FirstOrDefault yields the enum's default value.
            cboFaceModel.EditValue = faces.Keys.OrderBy(x => x).FirstOrDefault();

            // Image list order matters: index 0 is Icon_Plus and index 1 is Icon_Cross, and the
            // handlers below switch between these two indices.
            var smallImages = new DevExpress.Utils.SvgImageCollection();
            smallImages.Add(ImageResources.Icon_Plus);
            smallImages.Add(ImageResources.Icon_Cross);
            cboFaceModel.Properties.SmallImages = smallImages;
            foreach (ImageComboBoxItem comboBoxItem in cboFaceModel.Properties.Items)
            {
                comboBoxItem.ImageIndex = 1;
            }

            // Update combobox items to reflect already existing faces
            foreach (var pair in faces)
            {
                // Looks up the combo item whose Value is this face's model and switches it to
                // image index 0.
                cboFaceModel.Properties.Items
                    .FirstOrDefault(x => (FaceModelType) x.Value == pair.Key).ImageIndex = 0;
            }
        }
        /// <summary>
        /// Holds one summary per face model. It is the single source for the enrolled count, button
        /// states, the max/min checks and the dialog's result.
        /// </summary>
        private readonly Dictionary<FaceModelType, ExternalCredentialSummary> faces = new Dictionary<FaceModelType, ExternalCredentialSummary>();

        public HashSet<ExternalCredentialSummary> GetEnrolledCredentials()
        {
            // Returns a fresh set built from the dictionary values, so later changes to `faces` do
            // not alter it.
            return faces.Values.ToHashSet();
        }
        
        private void cboFaceModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If the selected model has no face, `face` stays null and the UI shows the
            // not-scanned state.
            var selectedModel = GetSelectedModel();
            faces.TryGetValue(selectedModel, out var face);

            // With quality checking on, the label shows the numeric ScanQuality; with it disabled,
            // it shows only Scanned or Not Scanned.
            if (!biometricDevice_.ActualQualityCheckDisabledFace)
            {
                lblScanQuality.Text = TS.TranslateFS("Scan Quality: {0}", face == null ? TS.Translate("Not Scanned") : face.ScanQuality.ToString());
            }
            else
            {
                lblScanQuality.Text = face == null ? TS.Translate("Not Scanned") : TS.Translate("Scanned");
            }
            // A single space rather than an empty string; the Designer also initialises the
            // warning label this way.
            lblWarning.Text = " ";
            if (face != null)
            {
                pictureEditFaceImage.SvgImage = ImageResources.Icon_FaceSmily;
                btnVerifyFace.Enabled = true;
                btnDiscardFace.Enabled = true;
            }
            else
            {
                pictureEditFaceImage.SvgImage = null;
                btnVerifyFace.Enabled = false;
                btnDiscardFace.Enabled = false;
            }
        }

        private FaceModelType GetSelectedModel()
        {
            object editValue = cboFaceModel.EditValue;
            // A null or non-enum edit value maps to FaceModelType.Primary.
            return editValue is FaceModelType selectedModel ? selectedModel : FaceModelType.Primary;
        }

        private void btnScanFace_Click(object sender, EventArgs e)
        {
            // Blocks scanning when the count already exceeds the maximum, or equals it and the
            // selected model has no face yet. Example: max 2 with Primary and one other model
            // enrolled lets Primary be rescanned, but a third model is refused.
            if (biometricDevice_.ActualMaximumEnrolledFaces < faces.Count ||
                biometricDevice_.ActualMaximumEnrolledFaces == faces.Count &&
                !faces.Any(x => x.Key == GetSelectedModel()))
            {
                lblWarning.Text = TS.Translate("Cannot enrol more faces, maximum already added.");
                lblWarning.ForeColor = Color.Red;
                return;
            }
            
            // Clears the previous scan's details and disables Verify and Discard until a new face
            // is accepted.
            lblScanQuality.Text = " ";
            btnDiscardFace.Enabled = false;
            btnVerifyFace.Enabled = false;
            
            FaceModelType desiredModel = GetSelectedModel();
            
            lblWarning.Text = " ";
            pictureEditFaceImage.SvgImage = null;

            // Carries the selected model and the device's minimum face scan quality to whichever
            // generator runs below.
            GenerateFaceCredentialParams gfcp = new GenerateFaceCredentialParams { FaceModelType = desiredModel, RequiredScanQuality = biometricDevice_.ActualMinimumScanQuality_Face };
            {
                gfcp.DesiredCardNumber = desiredCardNumber_;
                gfcp.DesiredSiteCode = biometricDevice_.GenerationCardTemplate?.SiteCodeNumber.ToString();
                // GenerateDesiredCardData's result is replaced with an empty string when it is
                // null, so DesiredCardData is never null here.
                gfcp.DesiredCardData = IXLAVO.Integriti.Common.Util.GenerateDesiredCardData(biometricDevice_.GenerationCardTemplate, desiredCardNumber_) ?? "";
            }

            ExternalCredentialSummary face;

            // The helper picks client or server generation from the plugin client and device info;
            // the client path calls the plugin directly, and the server path goes through the
            // session's integration services.
            if (IXLAVO.Integriti.Integration.Client.Util.GetPreferredGenerateExternalCredentialRunMode(pluginClient_, deviceInfo_) == GenerateExternalCredentialRunMode.Client)
            {
                face = GenerateFace_ClientSide(gfcp);
            }
            else
            {
                try
                {
                    // The wait form stays up for the whole blocking server call and is closed by
                    // Dispose, even when the call throws.
                    using (new WaitFormScope(this, TS.Translate("Scanning Face"),
                               TS.Translate("Please scan " + desiredModel.Description() +
                                            " Face at the selected enrolment station.")))
                    {
                        face = ClientContext.ClientSession.Services.IntegrationServices
                            .GenerateExternalCredential(
                                pluginGuid_,
                                gfcp,
                                biometricDevice_,
                                verifyUser_.ID,
                                pendingId_,
                                doVerify_);
                    }
                }
                catch (Exception ee)
                {
                    // Any server exception shows its translated message and abandons the scan,
                    // leaving the combo icons and `faces` unchanged.
                    XtraMessageBox.Show(TS.Translate(ee.Message));
                    return;
                }
            }

            if (face == null)
            {
                XtraMessageBox.Show(TS.Translate("Failed to Scan Face"));
                return;
            }

            // The device may return a different model than requested. Such a result is rejected
            // only when that other model already holds a face, so an existing entry is not
            // overwritten under a different selection.
            FaceModelType newModel = (FaceModelType) face.CredentialSubType;
            if (newModel != desiredModel && faces.ContainsKey(newModel))
            {
                XtraMessageBox.Show(
                    TS.TranslateFS("Scanned face is of a face model which already has a scanned face ({0}).",
                        newModel.Description()));
                return;
            }

            if (!biometricDevice_.ActualQualityCheckDisabledFace)
            {
                lblScanQuality.Text = TS.TranslateFS("Scan Quality: {0}", face.ScanQuality);
            }
            else
            {
                lblScanQuality.Text = TS.Translate("Scanned");
            }

            // Example: minimum 80 and ScanQuality 75 removes the freshly generated credential
            // through the service and returns without storing it.
            if (!biometricDevice_.ActualQualityCheckDisabledFace &&  face.ScanQuality < biometricDevice_.ActualMinimumScanQuality_Face)
            {
                XtraMessageBox.Show(
                    TS.Translate("Scan did not meet minimum scan quality requirements.\r\nPlease try again."),
                    TS.Translate("Failed To Enrol"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblWarning.Text =
                    TS.Translate("Face failed to Enrol.\r\nScan did not meet minimum scan quality requirements.");
                lblWarning.ForeColor = Color.Red;
                ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(
                    pluginGuid_,
                    biometricDevice_,
                    pendingId_,
                    face.ExternalCredentialDataId);
                return;
            }
            else
                pictureEditFaceImage.SvgImage = ImageResources.Icon_FaceSmily;

            // Verification asks the person to present the face again. A false result removes the
            // credential, as a quality failure does.
            if (biometricDevice_.ActualVerificationRequired_Face)
            {
                bool result = false;
                using (new WaitFormScope(this, TS.Translate("Scanning Face"),
                           TS.Translate("Please verify " + newModel.Description() +
                                        " Face at the selected enrolment station.")))
                {
                    result = ClientContext.ClientSession.Services.IntegrationServices.VerifyExternalCredential(
                        biometricDevice_,
                        face.ExternalCredentialDataId,
                        pluginGuid_,
                        biometricDevice_.ActualMinimumScanQuality_Face,
                        doVerify_); 
                }

                if (!result)
                {
                    XtraMessageBox.Show(TS.TranslateFS("Verification failed for {0}", newModel.Description()),
                        TS.Translate("Failed To Enrol"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lblWarning.Text = TS.Translate("Verification Failed");
                    lblWarning.ForeColor = Color.Red;
                    ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(
                        pluginGuid_,
                        biometricDevice_,
                        pendingId_,
                        face.ExternalCredentialDataId);
                    return;
                }
                else
                {
                    lblWarning.Text = TS.Translate("Verification Succeeded");
                    lblWarning.ForeColor = Color.Green;
                }
            }

            // The face passed every check. Assigning by key replaces any earlier face stored for
            // the same model.
            btnVerifyFace.Enabled = true;
            btnDiscardFace.Enabled = true;
            faces[newModel] = face;
            // Switching the combo to the returned model before the next line makes SelectedIndex
            // point at that model's item, so the correct item gets the enrolled icon.
            if (newModel != desiredModel)
            {
                cboFaceModel.EditValue = newModel;
            }

            cboFaceModel.Properties.Items[cboFaceModel.SelectedIndex].ImageIndex = 0;

            // Refreshes the enrolled count label to include the new face.
            LoadModels();
        }

        /// <summary>
        /// Generates the credential through the plugin client on this machine, passing the
        /// third-party id only when `thirdPartyEntityId_` is not null.
        /// </summary>
        private ExternalCredentialSummary GenerateFace_ClientSide(GenerateFaceCredentialParams desiredParams)
        {
            ExternalCredentialData credentialData = pluginClient_.GenerateCredential(
                deviceInfo_,
                desiredParams,
                verifyUser_,
                thirdPartyEntityId_?.ThirdPartyId
            ).GeneratedCredential;

            // For a pending device, the data gets a new Card with its changes accepted and takes
            // the pending id as its ID.
            if (pendingId_ != Guid.Empty)
            {
                credentialData.Card = new Card();
                credentialData.Card.AcceptChanges();
                credentialData.ID = pendingId_;
            }

            // Falls back to the requested card number when the plugin left ExternalCardNumber
            // null, empty or whitespace.
            if (string.IsNullOrWhiteSpace(credentialData.ExternalCardNumber))
            {
                credentialData.ExternalCardNumber = desiredCardNumber_;
            }

            // PendingSave keeps the generated data on the summary, so it can be saved later by the
            // caller.
            var summary = ExternalCredentialSummary.Create(credentialData);
            summary.PendingSave = credentialData;
            return summary;
        }

        /// <summary>
        /// Re-verifies the selected model's stored face. It only updates the warning label and
        /// never changes `faces`.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            lblWarning.Text = string.Empty;
            FaceModelType desiredModel = GetSelectedModel();
            // Nothing happens when the selected model has no face, or when its entry is null.
            if (!faces.TryGetValue(desiredModel, out ExternalCredentialSummary selectedFace) || selectedFace == null)
                return;

            bool result = false;
            using (new WaitFormScope(this, TS.Translate("Scanning Face"),
                       TS.Translate("Please verify " + desiredModel.Description() +
                                    " Face at the selected enrolment station.")))
            {
                result = ClientContext.ClientSession.Services.IntegrationServices.VerifyExternalCredential(
                    biometricDevice_,
                    selectedFace.ExternalCredentialDataId,
                    pluginGuid_,
                    biometricDevice_.ActualMinimumScanQuality_Face,
                    doVerify_);
            }

            if (!result)
            {
                XtraMessageBox.Show(TS.TranslateFS("Verification failed for {0}", desiredModel.Description()),
                    TS.Translate("Failed To Enrol"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblWarning.Text = TS.Translate("Verification Failed");
                lblWarning.ForeColor = Color.Red;
            }
            else
            {
                lblWarning.Text = TS.Translate("Verification Succeeded");
                lblWarning.ForeColor = Color.Green;
            }
        }

        /// <summary>
        /// Removes the selected model's credential through the service and then drops it from
        /// `faces`, so the count label and later max/min checks no longer include it.
        /// </summary>
        private void btnDiscardFace_Click(object sender, EventArgs e)
        {
            lblWarning.Text = string.Empty;
            FaceModelType desiredModel = GetSelectedModel();
            if (!faces.TryGetValue(desiredModel, out ExternalCredentialSummary selectedFace) || selectedFace == null)
                return;

            ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(
                pluginGuid_,
                biometricDevice_,
                pendingId_,
                selectedFace.ExternalCredentialDataId);

            faces.Remove(desiredModel);
            LoadModels();
            pictureEditFaceImage.SvgImage = null;
            lblScanQuality.Text = TS.Translate("Not Scanned");

            btnVerifyFace.Enabled = false;
            btnDiscardFace.Enabled = false;

            // Marks the selected combo item with image index 1 again, because its model now has no
            // face.
            cboFaceModel.Properties.Items[cboFaceModel.SelectedIndex].ImageIndex = 1;
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Example: minimum 2 with one face shows "1/2" in both the message box and the label,
            // and the dialog stays open.
            if (biometricDevice_.ActualMinimumEnrolledFaces > faces.Count)
            {
                XtraMessageBox.Show(
                    TS.TranslateFS("Minimum face enrollment not met.\r\n{0}/{1} Face registered", faces.Count,
                        biometricDevice_.ActualMinimumEnrolledFaces),
                    TS.Translate("Insufficient Faces Configured"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblWarning.Text = TS.TranslateFS("Minimum face enrollment not met. {0}/{1} faces registered.",
                    faces.Count, biometricDevice_.ActualMinimumEnrolledFaces);
                lblWarning.ForeColor = Color.Red;
            }
            else if (biometricDevice_.ActualMaximumEnrolledFaces < faces.Count)
            {
                lblWarning.Text =
                    TS.Translate("Maximum face enrollment exceeded.\r\n Please delete some to save.");
                return;
            }
            else
            {
                // Setting DialogResult to OK is what makes ShowEnrolFaceDialog return the enrolled
                // set instead of the initial one.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        
        
        /// <summary>
        /// Rebuilds the four summary labels from device settings and the current count. It is safe
        /// to call after any change to `faces`.
        /// </summary>
        private void LoadModels()
        {
            lblMinimumFaces.Text = TS.TranslateFS("Minimum Faces: {0}", biometricDevice_.ActualMinimumEnrolledFaces);
            // Shows "N/A" instead of a number when face quality checking is disabled on the
            // device.
            string scanQuality = biometricDevice_.ActualQualityCheckDisabledFace ? "N/A" : biometricDevice_.ActualMinimumScanQuality_Face.ToString();
            lblMinimumScanQuality.Text =
                TS.TranslateFS("Minimum Scan Quality: {0}", scanQuality);

            lblVerificationRequired.Text = TS.TranslateFS("Verification Required: {0}",
                biometricDevice_.ActualVerificationRequired_Face ? TS.Translate("Yes") : TS.Translate("No"));

            lblFacesEnrolled.Text = TS.TranslateFS("Faces Enrolled: {0}",
                faces.Values.Where(x => x != null).Count());
        }

        /// <summary>
        /// Builds the form, shows it modally and disposes it when it closes.
        /// </summary>
        public static HashSet<ExternalCredentialSummary> ShowEnrolFaceDialog(
            Guid pluginGuid,
            IExternalCredentialGenerator pluginClient,
            BiometricReaderDevice biometricDevice,
            DeviceInfo deviceInfo,
            Guid pendingId,
            string desiredCardNumber,
            HashSet<ExternalCredentialSummary> initialFaces,
            User user,
            ThirdPartyEntityId thirdPartyEntityId,
            bool doVerify)
        {
            using (EnrolFaceForm f = new EnrolFaceForm(
                       pluginGuid: pluginGuid,
                       pluginClient: pluginClient,
                       biometricDevice: biometricDevice,
                       deviceInfo: deviceInfo,
                       initialFaces: initialFaces,
                       pendingDeviceId: pendingId,
                       desiredCardNumber: desiredCardNumber,
                       user: user,
                       thirdPartyEntityId: thirdPartyEntityId,
                       doVerify: doVerify))
            {
                // Any close without OK, including the window's close box, returns the caller's
                // original set unchanged, even if faces were scanned or discarded in the dialog.
                if (f.ShowDialog() != DialogResult.OK)
                    return initialFaces;

                return f.GetEnrolledCredentials();
            }
        }
    }
}
