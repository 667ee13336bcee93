/*
 * Lets an operator attach fingerprint, face and hand credentials to a user's card on a biometric
 * reader, then hand the pending changes to the surrounding acquire flow. Initialize should run
 * before Device is assigned, because assigning Device runs OnDeviceChanged, whose card search
 * reads the generator's plugin id. OnDeviceChanged picks a card and clears the three credential
 * sets. LoadCardCredentials then fills the sets from the card's stored templates and, in server
 * run mode, opens an update session through ResetState. The enrol buttons pass each set to a
 * dialog that returns its replacement, and the clear buttons remove entries on the server within
 * the same session. GetCredentialData collects what is pending save, CanRefresh compares the sets
 * with snapshots taken when the session opened, and ResetState2 keeps the session alive.
 */
namespace App.Schematics
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Linq;
   using System.Windows.Forms;
   using IXLAVO.Integriti.DbObjects;
   using IXLAVO.Integriti.DbObjects.Integrations;
   using IXLAVO.Integriti.Integration.Client;
   using IXLAVO.Integriti.Integration.Interface;
   using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
   using IXLAVO.Integriti.Integration.IntegritiInterface;
   using IXLAVO.Util;

   /// <summary>
   /// An expiring control, so the base class drives session expiry through SetExpiry, ResetState2
   /// and CanRefresh.
   /// </summary>
   public class BiometricCredentialAcquireControl
      : ExpiringControlBase, IAcquireControl
   {
      #region Variables

      #region Private variables

      /// <summary>
      /// Holds null whenever the assigned device is not a BiometricReaderDevice, which keeps the
      /// whole layout disabled.
      /// </summary>
      private BiometricReaderDevice m_device;
      private User m_user;
      private Card m_card;
      /// <summary>
      /// Can be set without m_card, for example from the create-card dialog; HasCard treats either
      /// one as an assigned card.
      /// </summary>
      private string m_cardNumber;
      /// <summary>
      /// Cleared on every device change so the condition prompt is shown again for the new device.
      /// </summary>
      private bool m_conditionsAccepted;

      /// <summary>
      /// Working sets shown in the count labels; LoadCardCredentials and the enrol dialogs replace
      /// these instances rather than mutating them.
      /// </summary>
      private HashSet<ExternalCredentialSummary> m_fingerprints = new HashSet<ExternalCredentialSummary>();
      private HashSet<ExternalCredentialSummary> m_faces = new HashSet<ExternalCredentialSummary>();
      private HashSet<ExternalCredentialSummary> m_hands = new HashSet<ExternalCredentialSummary>();

      /// <summary>
      /// Snapshots of the working sets taken by ResetState, used only by CanRefresh to detect
      /// unsaved changes.
      /// </summary>
      private HashSet<ExternalCredentialSummary> m_originalFingerprints = new HashSet<ExternalCredentialSummary>();
      private HashSet<ExternalCredentialSummary> m_originalFaces = new HashSet<ExternalCredentialSummary>();
      private HashSet<ExternalCredentialSummary> m_originalHands = new HashSet<ExternalCredentialSummary>();

      #endregion

      #region Public Properties

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Type ModuleType
      {
         get
         {
            return typeof(BiometricReaderDevice);
         }
      }

      /// <summary>
      /// Builds a new list on every read, so callers may modify it freely.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public List<ExternalCredentialType> SupportedCredentialTypes
      {
         get
         {
            return new List<ExternalCredentialType>
            {
               ExternalCredentialType.Biometric_Fingerprint, ExternalCredentialType.Biometric_Face, ExternalCredentialType.Biometric_Hand
            };
         }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool SupportsImageCredentials
      {
         get
         {
            return false;
         }
      }

      /// <summary>
      /// Always true here, so ResetState always sets the expiry and snapshots the sets.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override bool IsExpiryEnabled
      {
         get
         {
            return true;
         }
      }

      /// <summary>
      /// Setting this re-runs card selection and credential loading; a device of another type is
      /// stored as null.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IntegratedDevice Device
      {
         get => m_device;
         set
         {
            m_device = value as BiometricReaderDevice;
            OnDeviceChanged();
         }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public DeviceInfo DeviceInfo { get; set; }

      #endregion

      #region Private Properties

      /// <summary>
      /// Stays Guid.Empty until ResetState opens a session, and that value is what the enrol and
      /// clear calls send until then.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Guid UpdateExternalCredentialSessionId { get; set; }

      /// <summary>
      /// Passed through to every enrol dialog; this control never sets it.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ThirdPartyEntityId ExistingThirdPartyUserId { get; set; }


      private IExternalCredentialGenerator m_credGen { get; set; }

      #endregion

      #endregion

      #region Construction

      /// <summary>
      /// The root group stays disabled until a biometric device is assigned.
      /// </summary>
      public BiometricCredentialAcquireControl()
      {
         InitializeComponent();
         Root.Enabled = false;
      }

      #endregion

      #region Implementation

      /// <summary>
      /// The parent control argument is accepted but not kept.
      /// </summary>
      public void Initialize(User user, IExternalCredentialGenerator credGen, ExternalCredentialAcquireControl parentControl)
      {
         this.m_user = user;
         m_credGen = credGen;
      }

      private void OnDeviceChanged()
      {
         {
            // Disables the layout when no device is assigned, and stops before any card or
            // credential work.
            Root.Enabled = this.m_device != null;
            if (this.m_device == null)
            {
               return;
            }

            m_conditionsAccepted = false;

            // A card chosen earlier, for example by creating one, is kept across device changes;
            // only the enabled state is refreshed, and the sets are neither cleared nor reloaded.
            if (m_cardNumber != null || m_card != null)
            {
               UpdateControlState();
               return;
            }

            // Picks the lowest-ID card holding encrypted biometric data made by this generator's
            // plugin; if none matches, m_card stays null, because both fields were null to get
            // here.
            m_card = m_user
                     ?.Cards?.Where(card => card.ExternalCredentials
                                                .Any(cred =>
                                                        cred.GeneratedBy_PluginID == m_credGen.PluginId
                                                        && cred is BiometricCredentialData
                                                        && cred.CredentialDataEncrypted != null)).OrderBy(card => card.ID)
                     .FirstOrDefault()
                     ?? this.m_card;
            this.m_cardNumber = this.m_card?.CardNumber ?? this.m_cardNumber;

            // Emptied first so a card without templates shows zero counts instead of the previous
            // device's entries.
            m_fingerprints.Clear();
            m_hands.Clear();
            m_faces.Clear();
         }
         LoadCardCredentials();
      }

      private void LoadCardCredentials()
      {
         {
            // Lazily evaluated query, enumerated once per Any and Where below; it yields null when
            // there is no card or no credential list.
            var biometricTemplates = this.m_card?.ExternalCredentials?.OfType<BiometricCredentialData>()
                                         .Where(data => data.CredentialDataEncrypted != null)
                                         .Select(data => ExternalCredentialSummary.Create(data));

            // With no stored templates the sets keep their current contents, which are empty when
            // called from OnDeviceChanged.
            if (biometricTemplates != null && biometricTemplates.Any())
            {
               m_fingerprints =
                  biometricTemplates.Where(summary => summary.CredentialType == ExternalCredentialType.Biometric_Fingerprint).ToHashSet();
               m_faces =
                  biometricTemplates.Where(summary => summary.CredentialType == ExternalCredentialType.Biometric_Face).ToHashSet();
               m_hands =
                  biometricTemplates.Where(summary => summary.CredentialType == ExternalCredentialType.Biometric_Hand).ToHashSet();
            }

            UpdateControlState();

            // Without a card no session is opened and the count labels are left untouched.
            if (!HasCard())
            {
               return;
            }

            // Only the server run mode opens a server update session here; ResetState adds the
            // server's summaries into the sets loaded above.
            if (IXLAVO.Integriti.Integration.Client.Util.GetPreferredGenerateExternalCredentialRunMode(m_credGen, DeviceInfo)
             == GenerateExternalCredentialRunMode.Server)
            {
               ResetState();
            }

            lblConfiguredFingerprints.Text = m_fingerprints.Count.ToString();
            lblConfiguredFaces.Text = m_faces.Count.ToString();
            lblConfiguredHands.Text = m_hands.Count.ToString();
         }
      }

      private void UpdateControlState()
      {
         {
            // A device that is not an ExternalCredentialEndpoint yields the default value, zero,
            // so no flag tests pass and every type group is disabled.
            var supportedCredentialTypes = (this.m_device as ExternalCredentialEndpoint)?.SupportedExternalCredentialTypes
                                        ?? default(ExternalCredentialType);


            btnCreateNewCard.Enabled = !HasCard();
            // Each group needs both a card and the device's flag, e.g. a device supporting
            // Fingerprint and Face with a card enables those two groups and leaves Hand disabled.
            layoutGroupFingerprint.Enabled = HasCard() && supportedCredentialTypes.HasFlag(ExternalCredentialType.Biometric_Fingerprint);
            layoutGroupFace.Enabled = HasCard() && supportedCredentialTypes.HasFlag(ExternalCredentialType.Biometric_Face);
            layoutGroupHand.Enabled = HasCard() && supportedCredentialTypes.HasFlag(ExternalCredentialType.Biometric_Hand);


            lblAssignedCard.Text = HasCard() ? this.m_cardNumber : TS.Translate("No Card Assigned");
         }
      }

      private bool HasCard()
      {
         // A card number alone counts as a card; the card ID then sent to the server is
         // Guid.Empty.
         return this.m_card != null || !string.IsNullOrEmpty(this.m_cardNumber);
      }

      /// <summary>
      /// Returns only summaries that carry pending save data, in the order faces, fingerprints,
      /// hands; untouched summaries contribute nothing.
      /// </summary>
      public List<ExternalCredentialData> GetCredentialData()
      {
         List<ExternalCredentialData> rval = new List<ExternalCredentialData>();

         rval.AddRange(m_faces.Select(summary => summary.PendingSave)
                              .Where(data => data != null));
         rval.AddRange(m_fingerprints.Select(summary => summary.PendingSave)
                                     .Where(data => data != null));
         rval.AddRange(m_hands.Select(summary => summary.PendingSave)
                              .Where(data => data != null));
         return rval;
      }

      public List<Guid> GetSessionIds()
      {
         return new List<Guid>();
      }

      public Guid EmptySessionId()
      {
         return Guid.Empty;
      }

      /// <summary>
      /// Starts a server update session for this user and card under a wait form, storing its id
      /// and routing each returned summary into its type's set; summaries of other types are
      /// dropped. Needs m_user and a device.
      /// </summary>
      public void ResetState()
      {
         {
            using (new WaitFormScope(TS.Translate("Loading Biometrics"), TS.Translate("Loading Existing Credentials")))
            {
               var (guid2, dateTimeOffset, externalCredentialSummaries) =
                  ClientContext.ClientSession.Services.IntegrationServices.StartUpdateExternalCredential(this.m_device,
                                                                                                         this.m_user.ID, m_card?.ID ?? Guid.Empty, m_cardNumber, IsExpiryEnabled);
               UpdateExternalCredentialSessionId = guid2;

               foreach (ExternalCredentialSummary externalCredentialSummary in externalCredentialSummaries)
               {
                  if (externalCredentialSummary.CredentialType == ExternalCredentialType.Biometric_Fingerprint)
                  {
                     m_fingerprints.Add(externalCredentialSummary);
                  }
                  else if (externalCredentialSummary.CredentialType == ExternalCredentialType.Biometric_Face)
                  {
                     m_faces.Add(externalCredentialSummary);
                  }
                  else if (externalCredentialSummary.CredentialType == ExternalCredentialType.Biometric_Hand)
                  {
                     m_hands.Add(externalCredentialSummary);
                  }
               }

               if (IsExpiryEnabled)
               {
                  SetExpiry(dateTimeOffset);

                  // Copies rather than references, so later edits to the working sets show up as
                  // differences in CanRefresh.
                  m_originalFingerprints = new HashSet<ExternalCredentialSummary>(m_fingerprints);
                  m_originalFaces = new HashSet<ExternalCredentialSummary>(m_faces);
                  m_originalHands = new HashSet<ExternalCredentialSummary>(m_hands);
               }
            }
         }
      }

      /// <summary>
      /// Extends the current update session on the server and applies the expiry it returns.
      /// </summary>
      public override void ResetState2()
      {
         SetExpiry(ClientContext.ClientSession.Services.IntegrationServices.KeepCredentialSessionAlive(Device,
             UpdateExternalCredentialSessionId));
      }

      /// <summary>
      /// True when any set differs from its snapshot in either direction, e.g. original faces {A,B}
      /// and current {A,C} give B missing and C added, so true; this relies on the summaries'
      /// equality.
      /// </summary>
      public override bool CanRefresh()
      {
         {
            return m_originalFaces.Except(m_faces).Any()
                || m_faces.Except(m_originalFaces).Any()
                || m_originalFingerprints.Except(m_fingerprints).Any()
                || m_fingerprints.Except(m_originalFingerprints).Any()
                || m_originalHands.Except(m_hands).Any()
                || m_hands.Except(m_originalHands).Any();
         }
      }


      /// <summary>
      /// Does nothing once a card is assigned, which matches the button being disabled in that
      /// state.
      /// </summary>
      private void btnCreateNewCard_Click(object sender, EventArgs e)
      {
         if (HasCard())
         {
            return;
         }

         // The returned tuple carries the card record and its number; either may be set on its
         // own, and HasCard accepts either.
         var newCard = CreateCardForm.PromptForNewCard(m_user, m_device);
         m_card = newCard.Item1;
         m_cardNumber = newCard.Item2;
         using (new WaitFormScope(this.ParentForm, TS.Translate("Updating Card, please wait"), ""))
         {
            // Reloads stored templates for the new card, refreshes enabled state and may open a
            // server session.
            LoadCardCredentials();
         }
      }

      /// <summary>
      /// Requires a device, a card and accepted conditions; the dialog receives the current set and
      /// returns the set that replaces it.
      /// </summary>
      private void btnEnrolFingerprint_Click(object sender, EventArgs e)
      {
         if (this.m_device == null || !HasCard() || !ConfirmBiometricConditions())
         {
            return;
         }

         Guid cardId = m_card?.ID ?? Guid.Empty;
         m_fingerprints = FingerprintEnrolForm.EnrolFingerprints(UpdateExternalCredentialSessionId,
             m_credGen,
             this.m_device, DeviceInfo, cardId, m_cardNumber, m_fingerprints, m_user, ExistingThirdPartyUserId, IsExpiryEnabled);
         lblConfiguredFingerprints.Text = TS.TranslateFS("{0}", m_fingerprints.Count);
      }

      /// <summary>
      /// Same flow as fingerprint enrolment, for faces.
      /// </summary>
      private void btnEnrolFace_Click(object sender, EventArgs e)
      {
         if (this.m_device == null || !HasCard() || !ConfirmBiometricConditions())
         {
            return;
         }

         Guid cardId = m_card?.ID ?? Guid.Empty;
         m_faces = EnrolFaceForm.ShowEnrolFaceDialog(UpdateExternalCredentialSessionId,
             m_credGen,
             this.m_device, DeviceInfo, cardId, m_cardNumber, m_faces, m_user, ExistingThirdPartyUserId, IsExpiryEnabled);
         lblConfiguredFaces.Text = TS.TranslateFS("{0}", m_faces.Count);
      }

      /// <summary>
      /// Same flow as fingerprint enrolment, for hands.
      /// </summary>
      private void btnEnrolHand_Click(object sender, EventArgs e)
      {
         if (this.m_device == null || !HasCard() || !ConfirmBiometricConditions())
         {
            return;
         }

         Guid cardId = m_card?.ID ?? Guid.Empty;
         m_hands = EnrolHandForm.EnrolHands(UpdateExternalCredentialSessionId, m_credGen,
             this.m_device, DeviceInfo, cardId, m_cardNumber, m_hands, m_user, ExistingThirdPartyUserId, IsExpiryEnabled);
         lblConfiguredHands.Text = TS.TranslateFS("{0}", m_hands.Count);
      }

      /// <summary>
      /// Removes each fingerprint on the server within the current session, then empties the local
      /// set; if a call throws, the local set is left unchanged.
      /// </summary>
      private void btnClearAllFingerprints_Click(object sender, EventArgs e)
      {
         foreach (ExternalCredentialSummary externalCredentialSummary in m_fingerprints)
         {
            ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(UpdateExternalCredentialSessionId, this.m_device,
                this.m_card?.ID ?? Guid.Empty,
                externalCredentialSummary.ExternalCredentialDataId);
         }

         m_fingerprints.Clear();
         lblConfiguredFingerprints.Text = TS.TranslateFS("{0}", m_fingerprints.Count);
      }

      /// <summary>
      /// Same removal flow as fingerprints, for faces.
      /// </summary>
      private void btnClearAllFaces_Click(object sender, EventArgs e)
      {
         foreach (ExternalCredentialSummary externalCredentialSummary in m_faces)
         {
            ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(UpdateExternalCredentialSessionId, this.m_device,
                this.m_card?.ID ?? Guid.Empty,
                externalCredentialSummary.ExternalCredentialDataId);
         }

         m_faces.Clear();
         lblConfiguredFaces.Text = TS.TranslateFS("{0}", m_faces.Count);
      }

      /// <summary>
      /// Same removal flow as fingerprints, for hands.
      /// </summary>
      private void btnClearAllHands_Click(object sender, EventArgs e)
      {
         foreach (ExternalCredentialSummary externalCredentialSummary in m_hands)
         {
            ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(UpdateExternalCredentialSessionId, this.m_device,
                this.m_card?.ID ?? Guid.Empty,
                externalCredentialSummary.ExternalCredentialDataId);
         }

         m_hands.Clear();
         lblConfiguredHands.Text = TS.TranslateFS("{0}", m_hands.Count);
      }

      /// <summary>
      /// Returns true straight away when the device has no condition text or the user has already
      /// accepted; otherwise it prompts with the user's name followed by the device text.
      /// </summary>
      private bool ConfirmBiometricConditions()
      {
         {
            if (string.IsNullOrWhiteSpace(this.m_device.ActualConditionDialog) || m_conditionsAccepted)
            {
               return true;
            }

            string prompt = this.m_user.FirstName + " " + this.m_user.SecondName + ",\n " + m_device.ActualConditionDialog;
            // Stores the answer, so a rejection leaves the flag false and the prompt returns on
            // the next enrol attempt.
            var accept = m_conditionsAccepted = ConditionPromptForm.ShowPrompt(prompt);
            string str = accept ? TS.Translate("Accepted") : TS.Translate("Rejected");
            var transitions = accept ? ReviewBase.Transitions.BiometricConditionsAccepted : ReviewBase.Transitions.BiometricConditionsRejected;
            string reason = TS.Translate("Biometric Conditions " + str + " for '" + m_device.Name + "' by '" +
                                      this.m_user.FirstName + " " + this.m_user.SecondName + "'");
            // Each answer, accepted or rejected, is saved as a review linked to the user's entity
            // and logged as well.
            Review o = new Review(DateTimeOffset.Now, null, transitions, ReviewBase.Levels.Normal, reason, null)
            {
               Entity_1_ID = this.m_user.EntityID
            };
            ClientContext.ClientSession.Services.UtilityServices.SaveReview(o);
            ClientContext.ClientSession.Services.UtilityServices.LogReview(reason, transitions, ReviewBase.Levels.Normal);
            return accept;
         }
      }

      /// <summary>
      /// Disposes the designer's component container before the base control is disposed.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }

         base.Dispose(disposing);
      }
      #endregion

      #region Component Designer generated code

      private System.ComponentModel.IContainer components = null;
      private DevExpress.XtraLayout.LayoutControl layoutControl1;
      private DevExpress.XtraEditors.SimpleButton btnEnrolFace;
      private DevExpress.XtraEditors.SimpleButton btnEnrolFingerprint;
      private DevExpress.XtraEditors.SimpleButton btnEnrolHand;
      private DevExpress.XtraEditors.SimpleButton btnCreateNewCard;
      private DevExpress.XtraLayout.LayoutControlGroup Root;
      private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
      private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
      private DevExpress.XtraLayout.LayoutControlGroup layoutGroupAssignedCardNumber;
      private DevExpress.XtraLayout.LayoutControlItem layoutItemCreateNewCard;
      private DevExpress.XtraLayout.SimpleLabelItem lblAssignedCardLabel;
      private DevExpress.XtraLayout.LayoutControlGroup layoutGroupFingerprint;
      private DevExpress.XtraLayout.LayoutControlItem layoutItemEnrolFingerprint;
      private DevExpress.XtraLayout.SimpleLabelItem lblConfiguredFingerprintsLabel;
      private DevExpress.XtraLayout.LayoutControlGroup layoutGroupFace;
      private DevExpress.XtraLayout.LayoutControlItem layoutItemEnrolFace;
      private DevExpress.XtraLayout.SimpleLabelItem lblConfiguredFacesLabel;
      private DevExpress.XtraLayout.LayoutControlGroup layoutGroupHand;
      private DevExpress.XtraLayout.LayoutControlItem layoutItemEnrolHand;
      private DevExpress.XtraLayout.SimpleLabelItem lblConfiguredHandsLabel;
      private DevExpress.XtraEditors.SimpleButton btnClearAllFaces;
      private DevExpress.XtraEditors.SimpleButton btnClearAllFingerprints;
      private DevExpress.XtraEditors.SimpleButton btnClearAllHands;
      private DevExpress.XtraLayout.LayoutControlItem layoutItemClearAllFingerprints;
      private DevExpress.XtraLayout.LayoutControlItem layoutItemClearAllFaces;
      private DevExpress.XtraLayout.LayoutControlItem layoutItemClearAllHands;
      private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
      private DevExpress.XtraLayout.SimpleSeparator simpleSeparator3;
      private DevExpress.XtraLayout.SimpleSeparator simpleSeparator4;
      private DevExpress.XtraLayout.SimpleLabelItem lblAssignedCard;
      private DevExpress.XtraLayout.SimpleLabelItem lblConfiguredFingerprints;
      private DevExpress.XtraLayout.SimpleLabelItem lblConfiguredFaces;
      private DevExpress.XtraLayout.SimpleLabelItem lblConfiguredHands;

      /// <summary>
      /// Designer-built layout holding a card column plus fingerprint, face and hand columns, each
      /// with an enrol button, a clear button and a count label; Root starts disabled here as well.
      /// </summary>
      private void InitializeComponent()
      {
         this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
         this.btnClearAllFaces = new DevExpress.XtraEditors.SimpleButton();
         this.btnClearAllFingerprints = new DevExpress.XtraEditors.SimpleButton();
         this.btnClearAllHands = new DevExpress.XtraEditors.SimpleButton();
         this.btnEnrolFace = new DevExpress.XtraEditors.SimpleButton();
         this.btnEnrolFingerprint = new DevExpress.XtraEditors.SimpleButton();
         this.btnEnrolHand = new DevExpress.XtraEditors.SimpleButton();
         this.btnCreateNewCard = new DevExpress.XtraEditors.SimpleButton();
         this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
         this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
         this.layoutGroupAssignedCardNumber = new DevExpress.XtraLayout.LayoutControlGroup();
         this.layoutItemCreateNewCard = new DevExpress.XtraLayout.LayoutControlItem();
         this.lblAssignedCardLabel = new DevExpress.XtraLayout.SimpleLabelItem();
         this.lblAssignedCard = new DevExpress.XtraLayout.SimpleLabelItem();
         this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
         this.layoutGroupFingerprint = new DevExpress.XtraLayout.LayoutControlGroup();
         this.layoutItemEnrolFingerprint = new DevExpress.XtraLayout.LayoutControlItem();
         this.lblConfiguredFingerprintsLabel = new DevExpress.XtraLayout.SimpleLabelItem();
         this.layoutItemClearAllFingerprints = new DevExpress.XtraLayout.LayoutControlItem();
         this.lblConfiguredFingerprints = new DevExpress.XtraLayout.SimpleLabelItem();
         this.layoutGroupFace = new DevExpress.XtraLayout.LayoutControlGroup();
         this.layoutItemEnrolFace = new DevExpress.XtraLayout.LayoutControlItem();
         this.lblConfiguredFacesLabel = new DevExpress.XtraLayout.SimpleLabelItem();
         this.layoutItemClearAllFaces = new DevExpress.XtraLayout.LayoutControlItem();
         this.lblConfiguredFaces = new DevExpress.XtraLayout.SimpleLabelItem();
         this.layoutGroupHand = new DevExpress.XtraLayout.LayoutControlGroup();
         this.layoutItemEnrolHand = new DevExpress.XtraLayout.LayoutControlItem();
         this.lblConfiguredHandsLabel = new DevExpress.XtraLayout.SimpleLabelItem();
         this.layoutItemClearAllHands = new DevExpress.XtraLayout.LayoutControlItem();
         this.lblConfiguredHands = new DevExpress.XtraLayout.SimpleLabelItem();
         this.simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
         this.simpleSeparator3 = new DevExpress.XtraLayout.SimpleSeparator();
         this.simpleSeparator4 = new DevExpress.XtraLayout.SimpleSeparator();
         ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
         this.layoutControl1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAssignedCardNumber)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemCreateNewCard)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblAssignedCardLabel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblAssignedCard)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutGroupFingerprint)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemEnrolFingerprint)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredFingerprintsLabel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearAllFingerprints)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredFingerprints)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutGroupFace)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemEnrolFace)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredFacesLabel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearAllFaces)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredFaces)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutGroupHand)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemEnrolHand)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredHandsLabel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearAllHands)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredHands)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).BeginInit();
         this.SuspendLayout();
         // 
         // layoutControl1
         // 
         this.layoutControl1.AllowCustomization = false;
         this.layoutControl1.Controls.Add(this.btnClearAllFaces);
         this.layoutControl1.Controls.Add(this.btnClearAllFingerprints);
         this.layoutControl1.Controls.Add(this.btnClearAllHands);
         this.layoutControl1.Controls.Add(this.btnEnrolFace);
         this.layoutControl1.Controls.Add(this.btnEnrolFingerprint);
         this.layoutControl1.Controls.Add(this.btnEnrolHand);
         this.layoutControl1.Controls.Add(this.btnCreateNewCard);
         this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.layoutControl1.Location = new System.Drawing.Point(0, 0);
         this.layoutControl1.Name = "layoutControl1";
         this.layoutControl1.Root = this.Root;
         this.layoutControl1.Size = new System.Drawing.Size(1282, 151);
         this.layoutControl1.TabIndex = 0;
         this.layoutControl1.Text = TS.Translate("layoutControl1");
         // 
         // btnClearAllFaces
         // 
         this.btnClearAllFaces.ImageOptions.SvgImage = ImageResources.Icon_Cross;
         this.btnClearAllFaces.Location = new System.Drawing.Point(733, 105);
         this.btnClearAllFaces.Name = "btnClearAllFaces";
         this.btnClearAllFaces.Size = new System.Drawing.Size(270, 40);
         this.btnClearAllFaces.StyleController = this.layoutControl1;
         this.btnClearAllFaces.TabIndex = 11;
         this.btnClearAllFaces.Text = TS.Translate("Clear All Faces");
         this.btnClearAllFaces.Click += new System.EventHandler(this.btnClearAllFaces_Click);
         // 
         // btnClearAllFingerprints
         // 
         this.btnClearAllFingerprints.ImageOptions.SvgImage = ImageResources.Icon_Cross;
         this.btnClearAllFingerprints.Location = new System.Drawing.Point(457, 105);
         this.btnClearAllFingerprints.Name = "btnClearAllFingerprints";
         this.btnClearAllFingerprints.Size = new System.Drawing.Size(270, 40);
         this.btnClearAllFingerprints.StyleController = this.layoutControl1;
         this.btnClearAllFingerprints.TabIndex = 10;
         this.btnClearAllFingerprints.Text = TS.Translate("Clear All Fingerprints");
         this.btnClearAllFingerprints.Click += new System.EventHandler(this.btnClearAllFingerprints_Click);
         // 
         // btnClearAllHands
         // 
         this.btnClearAllHands.ImageOptions.SvgImage = ImageResources.Icon_Cross;
         this.btnClearAllHands.Location = new System.Drawing.Point(1009, 105);
         this.btnClearAllHands.Name = "btnClearAllHands";
         this.btnClearAllHands.Size = new System.Drawing.Size(270, 40);
         this.btnClearAllHands.StyleController = this.layoutControl1;
         this.btnClearAllHands.TabIndex = 10;
         this.btnClearAllHands.Text = TS.Translate("Clear All Hands");
         this.btnClearAllHands.Click += new System.EventHandler(this.btnClearAllHands_Click);
         // 
         // btnEnrolFace
         // 
         this.btnEnrolFace.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
         this.btnEnrolFace.ImageOptions.ImageToTextIndent = 10;
         this.btnEnrolFace.ImageOptions.SvgImage = ImageResources.Icon_FaceSmily;
         this.btnEnrolFace.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
         this.btnEnrolFace.Location = new System.Drawing.Point(733, 37);
         this.btnEnrolFace.Name = "btnEnrolFace";
         this.btnEnrolFace.Size = new System.Drawing.Size(270, 64);
         this.btnEnrolFace.StyleController = this.layoutControl1;
         this.btnEnrolFace.TabIndex = 7;
         this.btnEnrolFace.Text = TS.Translate("Enrol Face");
         this.btnEnrolFace.Click += new System.EventHandler(this.btnEnrolFace_Click);
         // 
         // btnEnrolFingerprint
         // 
         this.btnEnrolFingerprint.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
         this.btnEnrolFingerprint.ImageOptions.ImageToTextIndent = 10;
         this.btnEnrolFingerprint.ImageOptions.SvgImage = ImageResources.Icon_Fingerprint;
         this.btnEnrolFingerprint.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
         this.btnEnrolFingerprint.Location = new System.Drawing.Point(457, 39);
         this.btnEnrolFingerprint.Name = "btnEnrolFingerprint";
         this.btnEnrolFingerprint.Size = new System.Drawing.Size(270, 62);
         this.btnEnrolFingerprint.StyleController = this.layoutControl1;
         this.btnEnrolFingerprint.TabIndex = 6;
         this.btnEnrolFingerprint.Text = TS.Translate("Enrol Fingerprint");
         this.btnEnrolFingerprint.Click += new System.EventHandler(this.btnEnrolFingerprint_Click);
         // 
         // btnEnrolHand
         // 
         this.btnEnrolHand.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
         this.btnEnrolHand.ImageOptions.ImageToTextIndent = 10;
         this.btnEnrolHand.ImageOptions.SvgImage = ImageResources.Icon_Hand;
         this.btnEnrolHand.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
         this.btnEnrolHand.Location = new System.Drawing.Point(1009, 37);
         this.btnEnrolHand.Name = "btnEnrolHand";
         this.btnEnrolHand.Size = new System.Drawing.Size(270, 64);
         this.btnEnrolHand.StyleController = this.layoutControl1;
         this.btnEnrolHand.TabIndex = 8;
         this.btnEnrolHand.Text = TS.Translate("Enrol Hand");
         this.btnEnrolHand.Click += new System.EventHandler(this.btnEnrolHand_Click);
         // 
         // btnCreateNewCard
         // 
         this.btnCreateNewCard.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
         this.btnCreateNewCard.ImageOptions.ImageToTextIndent = 10;
         this.btnCreateNewCard.ImageOptions.SvgImage = ImageResources.DBEdit_Card;
         this.btnCreateNewCard.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
         this.btnCreateNewCard.Location = new System.Drawing.Point(3, 37);
         this.btnCreateNewCard.Name = "btnCreateNewCard";
         this.btnCreateNewCard.Size = new System.Drawing.Size(341, 108);
         this.btnCreateNewCard.StyleController = this.layoutControl1;
         this.btnCreateNewCard.TabIndex = 5;
         this.btnCreateNewCard.Text = TS.Translate("Create New Card");
         this.btnCreateNewCard.Click += new System.EventHandler(this.btnCreateNewCard_Click);
         // 
         // Root
         // 
         this.Root.Enabled = false;
         this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
         this.Root.GroupBordersVisible = false;
         this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleSeparator1,
            this.layoutGroupAssignedCardNumber,
            this.layoutGroupFingerprint,
            this.layoutGroupFace,
            this.layoutGroupHand,
            this.simpleSeparator2,
            this.simpleSeparator3,
            this.simpleSeparator4});
         this.Root.Name = "Root";
         this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.Root.Size = new System.Drawing.Size(1282, 151);
         this.Root.TextVisible = false;
         // 
         // simpleSeparator1
         // 
         this.simpleSeparator1.AllowHotTrack = false;
         this.simpleSeparator1.Location = new System.Drawing.Point(0, 0);
         this.simpleSeparator1.Name = "simpleSeparator1";
         this.simpleSeparator1.Size = new System.Drawing.Size(1006, 1);
         // 
         // layoutGroupAssignedCardNumber
         // 
         this.layoutGroupAssignedCardNumber.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemCreateNewCard,
            this.lblAssignedCardLabel,
            this.lblAssignedCard,
            this.emptySpaceItem4});
         this.layoutGroupAssignedCardNumber.Location = new System.Drawing.Point(0, 1);
         this.layoutGroupAssignedCardNumber.Name = "layoutGroupAssignedCardNumber";
         this.layoutGroupAssignedCardNumber.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.layoutGroupAssignedCardNumber.Size = new System.Drawing.Size(454, 147);
         this.layoutGroupAssignedCardNumber.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.layoutGroupAssignedCardNumber.TextVisible = false;
         // 
         // layoutItemCreateNewCard
         // 
         this.layoutItemCreateNewCard.Control = this.btnCreateNewCard;
         this.layoutItemCreateNewCard.Location = new System.Drawing.Point(0, 33);
         this.layoutItemCreateNewCard.MinSize = new System.Drawing.Size(337, 83);
         this.layoutItemCreateNewCard.Name = "layoutItemCreateNewCard";
         this.layoutItemCreateNewCard.Size = new System.Drawing.Size(345, 112);
         this.layoutItemCreateNewCard.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.layoutItemCreateNewCard.TextSize = new System.Drawing.Size(0, 0);
         this.layoutItemCreateNewCard.TextVisible = false;
         // 
         // lblAssignedCardLabel
         // 
         this.lblAssignedCardLabel.AllowHotTrack = false;
         this.lblAssignedCardLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
         this.lblAssignedCardLabel.AppearanceItemCaption.Options.UseFont = true;
         this.lblAssignedCardLabel.Location = new System.Drawing.Point(0, 0);
         this.lblAssignedCardLabel.MaxSize = new System.Drawing.Size(0, 39);
         this.lblAssignedCardLabel.MinSize = new System.Drawing.Size(198, 31);
         this.lblAssignedCardLabel.Name = "lblAssignedCardLabel";
         this.lblAssignedCardLabel.Size = new System.Drawing.Size(202, 33);
         this.lblAssignedCardLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.lblAssignedCardLabel.Text = TS.Translate("Assigned Card Number: ");
         this.lblAssignedCardLabel.TextSize = new System.Drawing.Size(198, 19);
         // 
         // lblAssignedCard
         // 
         this.lblAssignedCard.AllowHotTrack = false;
         this.lblAssignedCard.Location = new System.Drawing.Point(202, 0);
         this.lblAssignedCard.MaxSize = new System.Drawing.Size(0, 39);
         this.lblAssignedCard.MinSize = new System.Drawing.Size(139, 31);
         this.lblAssignedCard.Name = "lblAssignedCard";
         this.lblAssignedCard.Size = new System.Drawing.Size(143, 33);
         this.lblAssignedCard.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.lblAssignedCard.Text = TS.Translate("No Card Assigned");
         this.lblAssignedCard.TextSize = new System.Drawing.Size(198, 19);
         // 
         // emptySpaceItem4
         // 
         this.emptySpaceItem4.AllowHotTrack = false;
         this.emptySpaceItem4.Location = new System.Drawing.Point(345, 0);
         this.emptySpaceItem4.MinSize = new System.Drawing.Size(103, 23);
         this.emptySpaceItem4.Name = "emptySpaceItem4";
         this.emptySpaceItem4.Size = new System.Drawing.Size(107, 145);
         this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
         // 
         // layoutGroupFingerprint
         // 
         this.layoutGroupFingerprint.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemEnrolFingerprint,
            this.lblConfiguredFingerprintsLabel,
            this.layoutItemClearAllFingerprints,
            this.lblConfiguredFingerprints});
         this.layoutGroupFingerprint.Location = new System.Drawing.Point(454, 1);
         this.layoutGroupFingerprint.Name = "layoutGroupFingerprint";
         this.layoutGroupFingerprint.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.layoutGroupFingerprint.Size = new System.Drawing.Size(276, 147);
         this.layoutGroupFingerprint.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.layoutGroupFingerprint.TextVisible = false;
         // 
         // layoutItemEnrolFingerprint
         // 
         this.layoutItemEnrolFingerprint.Control = this.btnEnrolFingerprint;
         this.layoutItemEnrolFingerprint.Location = new System.Drawing.Point(0, 35);
         this.layoutItemEnrolFingerprint.MinSize = new System.Drawing.Size(267, 63);
         this.layoutItemEnrolFingerprint.Name = "layoutItemEnrolFingerprint";
         this.layoutItemEnrolFingerprint.Size = new System.Drawing.Size(274, 66);
         this.layoutItemEnrolFingerprint.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.layoutItemEnrolFingerprint.TextSize = new System.Drawing.Size(0, 0);
         this.layoutItemEnrolFingerprint.TextVisible = false;
         // 
         // lblConfiguredFingerprintsLabel
         // 
         this.lblConfiguredFingerprintsLabel.AllowHotTrack = false;
         this.lblConfiguredFingerprintsLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
         this.lblConfiguredFingerprintsLabel.AppearanceItemCaption.Options.UseFont = true;
         this.lblConfiguredFingerprintsLabel.Location = new System.Drawing.Point(0, 0);
         this.lblConfiguredFingerprintsLabel.MaxSize = new System.Drawing.Size(0, 39);
         this.lblConfiguredFingerprintsLabel.MinSize = new System.Drawing.Size(205, 31);
         this.lblConfiguredFingerprintsLabel.Name = "lblConfiguredFingerprintsLabel";
         this.lblConfiguredFingerprintsLabel.Size = new System.Drawing.Size(211, 35);
         this.lblConfiguredFingerprintsLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.lblConfiguredFingerprintsLabel.Text = TS.Translate("Fingerprints Configured:");
         this.lblConfiguredFingerprintsLabel.TextSize = new System.Drawing.Size(198, 19);
         // 
         // layoutItemClearAllFingerprints
         // 
         this.layoutItemClearAllFingerprints.Control = this.btnClearAllFingerprints;
         this.layoutItemClearAllFingerprints.Location = new System.Drawing.Point(0, 101);
         this.layoutItemClearAllFingerprints.MaxSize = new System.Drawing.Size(0, 44);
         this.layoutItemClearAllFingerprints.MinSize = new System.Drawing.Size(267, 44);
         this.layoutItemClearAllFingerprints.Name = "layoutItemClearAllFingerprints";
         this.layoutItemClearAllFingerprints.Size = new System.Drawing.Size(274, 44);
         this.layoutItemClearAllFingerprints.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.layoutItemClearAllFingerprints.TextSize = new System.Drawing.Size(0, 0);
         this.layoutItemClearAllFingerprints.TextVisible = false;
         // 
         // lblConfiguredFingerprints
         // 
         this.lblConfiguredFingerprints.AllowHotTrack = false;
         this.lblConfiguredFingerprints.Location = new System.Drawing.Point(211, 0);
         this.lblConfiguredFingerprints.MaxSize = new System.Drawing.Size(0, 39);
         this.lblConfiguredFingerprints.MinSize = new System.Drawing.Size(61, 31);
         this.lblConfiguredFingerprints.Name = "lblConfiguredFingerprints";
         this.lblConfiguredFingerprints.Size = new System.Drawing.Size(63, 35);
         this.lblConfiguredFingerprints.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.lblConfiguredFingerprints.Text = TS.Translate("0");
         this.lblConfiguredFingerprints.TextSize = new System.Drawing.Size(198, 19);
         // 
         // layoutGroupFace
         // 
         this.layoutGroupFace.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemEnrolFace,
            this.lblConfiguredFacesLabel,
            this.layoutItemClearAllFaces,
            this.lblConfiguredFaces});
         this.layoutGroupFace.Location = new System.Drawing.Point(730, 1);
         this.layoutGroupFace.Name = "layoutGroupFace";
         this.layoutGroupFace.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.layoutGroupFace.Size = new System.Drawing.Size(276, 147);
         this.layoutGroupFace.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.layoutGroupFace.TextVisible = false;
         // 
         // layoutItemEnrolFace
         // 
         this.layoutItemEnrolFace.Control = this.btnEnrolFace;
         this.layoutItemEnrolFace.Location = new System.Drawing.Point(0, 33);
         this.layoutItemEnrolFace.MinSize = new System.Drawing.Size(267, 63);
         this.layoutItemEnrolFace.Name = "layoutItemEnrolFace";
         this.layoutItemEnrolFace.Size = new System.Drawing.Size(274, 68);
         this.layoutItemEnrolFace.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.layoutItemEnrolFace.TextSize = new System.Drawing.Size(0, 0);
         this.layoutItemEnrolFace.TextVisible = false;
         // 
         // lblConfiguredFacesLabel
         // 
         this.lblConfiguredFacesLabel.AllowHotTrack = false;
         this.lblConfiguredFacesLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
         this.lblConfiguredFacesLabel.AppearanceItemCaption.Options.UseFont = true;
         this.lblConfiguredFacesLabel.Location = new System.Drawing.Point(0, 0);
         this.lblConfiguredFacesLabel.MaxSize = new System.Drawing.Size(0, 39);
         this.lblConfiguredFacesLabel.MinSize = new System.Drawing.Size(205, 31);
         this.lblConfiguredFacesLabel.Name = "lblConfiguredFacesLabel";
         this.lblConfiguredFacesLabel.Size = new System.Drawing.Size(211, 33);
         this.lblConfiguredFacesLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.lblConfiguredFacesLabel.Text = TS.Translate("Faces Configured:");
         this.lblConfiguredFacesLabel.TextSize = new System.Drawing.Size(198, 19);
         // 
         // layoutItemClearAllFaces
         // 
         this.layoutItemClearAllFaces.Control = this.btnClearAllFaces;
         this.layoutItemClearAllFaces.Location = new System.Drawing.Point(0, 101);
         this.layoutItemClearAllFaces.Name = "layoutItemClearAllFaces";
         this.layoutItemClearAllFaces.Size = new System.Drawing.Size(274, 44);
         this.layoutItemClearAllFaces.TextSize = new System.Drawing.Size(0, 0);
         this.layoutItemClearAllFaces.TextVisible = false;
         // 
         // lblConfiguredFaces
         // 
         this.lblConfiguredFaces.AllowHotTrack = false;
         this.lblConfiguredFaces.Location = new System.Drawing.Point(211, 0);
         this.lblConfiguredFaces.MaxSize = new System.Drawing.Size(0, 39);
         this.lblConfiguredFaces.MinSize = new System.Drawing.Size(61, 31);
         this.lblConfiguredFaces.Name = "lblConfiguredFaces";
         this.lblConfiguredFaces.Size = new System.Drawing.Size(63, 33);
         this.lblConfiguredFaces.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.lblConfiguredFaces.Text = TS.Translate("0");
         this.lblConfiguredFaces.TextSize = new System.Drawing.Size(198, 19);
         // 
         // layoutGroupHand
         // 
         this.layoutGroupHand.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemEnrolHand,
            this.lblConfiguredHandsLabel,
            this.layoutItemClearAllHands,
            this.lblConfiguredHands});
         this.layoutGroupHand.Location = new System.Drawing.Point(1006, 0);
         this.layoutGroupHand.Name = "layoutGroupHand";
         this.layoutGroupHand.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.layoutGroupHand.Size = new System.Drawing.Size(276, 148);
         this.layoutGroupHand.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         this.layoutGroupHand.TextVisible = false;
         // 
         // layoutItemEnrolHand
         // 
         this.layoutItemEnrolHand.Control = this.btnEnrolHand;
         this.layoutItemEnrolHand.Location = new System.Drawing.Point(0, 34);
         this.layoutItemEnrolHand.MinSize = new System.Drawing.Size(267, 63);
         this.layoutItemEnrolHand.Name = "layoutItemEnrolFingerprint";
         this.layoutItemEnrolHand.Size = new System.Drawing.Size(274, 68);
         this.layoutItemEnrolHand.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.layoutItemEnrolHand.TextSize = new System.Drawing.Size(0, 0);
         this.layoutItemEnrolHand.TextVisible = false;
         // 
         // lblConfiguredHandsLabel
         // 
         this.lblConfiguredHandsLabel.AllowHotTrack = false;
         this.lblConfiguredHandsLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
         this.lblConfiguredHandsLabel.AppearanceItemCaption.Options.UseFont = true;
         this.lblConfiguredHandsLabel.Location = new System.Drawing.Point(0, 0);
         this.lblConfiguredHandsLabel.MaxSize = new System.Drawing.Size(0, 39);
         this.lblConfiguredHandsLabel.MinSize = new System.Drawing.Size(205, 31);
         this.lblConfiguredHandsLabel.Name = "lblConfiguredHandsLabel";
         this.lblConfiguredHandsLabel.Size = new System.Drawing.Size(211, 34);
         this.lblConfiguredHandsLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.lblConfiguredHandsLabel.Text = TS.Translate("Hands Configured:");
         this.lblConfiguredHandsLabel.TextSize = new System.Drawing.Size(198, 19);
         // 
         // layoutItemClearAllHands
         // 
         this.layoutItemClearAllHands.Control = this.btnClearAllHands;
         this.layoutItemClearAllHands.Location = new System.Drawing.Point(0, 102);
         this.layoutItemClearAllHands.MaxSize = new System.Drawing.Size(0, 44);
         this.layoutItemClearAllHands.MinSize = new System.Drawing.Size(267, 44);
         this.layoutItemClearAllHands.Name = "layoutItemClearAllHands";
         this.layoutItemClearAllHands.Size = new System.Drawing.Size(274, 44);
         this.layoutItemClearAllHands.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.layoutItemClearAllHands.TextSize = new System.Drawing.Size(0, 0);
         this.layoutItemClearAllHands.TextVisible = false;
         // 
         // lblConfiguredHands
         // 
         this.lblConfiguredHands.AllowHotTrack = false;
         this.lblConfiguredHands.Location = new System.Drawing.Point(211, 0);
         this.lblConfiguredHands.MaxSize = new System.Drawing.Size(0, 39);
         this.lblConfiguredHands.MinSize = new System.Drawing.Size(61, 31);
         this.lblConfiguredHands.Name = "lblConfiguredHands";
         this.lblConfiguredHands.Size = new System.Drawing.Size(63, 34);
         this.lblConfiguredHands.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
         this.lblConfiguredHands.Text = TS.Translate("0");
         this.lblConfiguredHands.TextSize = new System.Drawing.Size(198, 19);
         // 
         // simpleSeparator2
         // 
         this.simpleSeparator2.AllowHotTrack = false;
         this.simpleSeparator2.Location = new System.Drawing.Point(0, 150);
         this.simpleSeparator2.Name = "simpleSeparator2";
         this.simpleSeparator2.Size = new System.Drawing.Size(1282, 1);
         // 
         // simpleSeparator3
         // 
         this.simpleSeparator3.AllowHotTrack = false;
         this.simpleSeparator3.Location = new System.Drawing.Point(0, 148);
         this.simpleSeparator3.Name = "simpleSeparator3";
         this.simpleSeparator3.Size = new System.Drawing.Size(1282, 1);
         // 
         // simpleSeparator4
         // 
         this.simpleSeparator4.AllowHotTrack = false;
         this.simpleSeparator4.Location = new System.Drawing.Point(0, 149);
         this.simpleSeparator4.Name = "simpleSeparator4";
         this.simpleSeparator4.Size = new System.Drawing.Size(1282, 1);
         // 
         // BiometricCredentialAcquireControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.layoutControl1);
         this.MinimumSize = new System.Drawing.Size(1282, 151);
         this.Name = "ctlBiometricCredentialAcquire";
         this.Size = new System.Drawing.Size(1282, 151);
         ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
         this.layoutControl1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAssignedCardNumber)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemCreateNewCard)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblAssignedCardLabel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblAssignedCard)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutGroupFingerprint)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemEnrolFingerprint)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredFingerprintsLabel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearAllFingerprints)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredFingerprints)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutGroupFace)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemEnrolFace)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredFacesLabel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearAllFaces)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredFaces)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutGroupHand)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemEnrolHand)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredHandsLabel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.layoutItemClearAllHands)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lblConfiguredHands)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
