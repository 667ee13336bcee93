/*
 * Binds one Operator entity to a form of editors through a BindingSource, and handles its
 * authentication mode, passwords, OAuth enrolment status and two-factor enrolment. Setting
 * DataSource calls RefreshDisplay, which rebinds the editors, shows password boxes or a
 * change-password button depending on whether the entity is new, and records the current OAuth
 * provider as a baseline. UpdateOAuthStatus and GetMarginOptions compare against that baseline by
 * reference; if the provider differs at save time, the OpenId identifier is cleared. For a new
 * built-in operator, GetMarginOptions also checks that the two password boxes match, validates the
 * password against the security policy and stores a fresh salt and hash. The 2FA buttons call
 * server services or the Duo API and then act on the operator through ClientMetadataHolder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Duo;
using Duo2FA;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    public class OperatorEditorControl : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// The entity being edited; stays null until DataSource is given an Operator, and the event
        /// handlers assume it is set.
        /// </summary>
        private Operator m_operator;
        /// <summary>
        /// Baseline provider captured by RefreshDisplay. It is compared with ReferenceEquals, so
        /// any other object instance in OAuthProvider counts as a change.
        /// </summary>
        private ExternalAuthenticationProvider m_originalOAuthProvider;
        private IControlHighlighter m_highlighting;
        private IContainer components;
        private IRDataLayoutControl m_layout;
        private TextEdit m_txtConfirmPassword;
        private TextEdit m_txtPassword;
        private BindingSource m_bindingSource;
        private TextEdit UserNameTextEdit;
        private CheckEdit DisabledCheckEdit;
        private TextEdit NameTextEdit;
        private MemoEdit NotesMemoEdit;
        private SimpleButton btnChangePassword;
        private LayoutControlGroup Root;
        private LayoutControlItem ItemForUserName;
        private LayoutControlItem ItemForDisabled;
        private LayoutControlItem ItemForNotes;
        private LayoutControlItem ItemForName;
        private LayoutControlItem layoutPassword;
        private LayoutControlItem layoutConfirmPassword;
        private LayoutControlItem layoutChangePassword;
        private CheckEdit PasswordExpiredCheckEdit;
        private LayoutControlGroup grpOperatorDetails;
        private LayoutControlGroup grpAuthentication;
        private LayoutControlGroup grpNotes;
        private LayoutControlItem ItemForPasswordExpired;
        private IRHyperlinkEdit m_editUser;
        private LayoutControlItem layoutItemUser;
        private IRHyperlinkEdit m_editOperatorType;
        private LayoutControlItem layoutOperatorType;
        private IRHyperlinkEdit SiteIRHyperlinkEdit;
        private LayoutControlItem layoutControlItem1;
        private IRHyperlinkEdit hypLinkGateKeeperLayout;
        private IRHyperlinkEdit hypLinkSystemDesignerLayout;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlGroup layoutControlGroup2;
        private SpinEdit IDSpinEdit;
        private TextEdit ActorTextEdit;
        private TextEdit ThemeTextEdit;
        private CheckEdit AutoSaveOnCheckEdit;
        private LayoutControlItem ItemForAutoSaveOn;
        private LayoutControlItem ItemForTheme;
        private LayoutControlItem ItemForActor;
        private LayoutControlItem ItemForID;
        private SimpleButton btnEnrol2FA;
        private LayoutControlGroup grpTwoFactorAuth;
        private LayoutControlItem layoutChangePassword1;
        private SimpleButton btnRemoveEnrolment;
        private LayoutControlItem layoutControlItem4;
        private SimpleButton btnGenerateBackupCode;
        private LayoutControlItem layoutControlItem5;
        private ImageComboBoxEdit cboAuthenticationMode;
        private LayoutControlItem layoutItemAuthenticationMode;
        private SimpleLabelItem lblTwoFactorAuthStatus;
        private SpinEdit spnOperatorRank;
        private LayoutControlItem layoutItemRank;
        private SimpleLabelItem lblOAuthStatus;
        private LayoutControlGroup grpPassword;
        /// <summary>
        /// PKCE OAuth providers loaded in the constructor. They are the same objects used as combo
        /// item values, so an OAuth operator's combo value is always one of these instances.
        /// </summary>
        private readonly List<ExternalAuthenticationProvider> m_oauthProviders = new List<ExternalAuthenticationProvider>();

        public OperatorEditorControl()
        {
            InitializeComponent();
            // Adds every AuthenticationMode except OAuth. OAuth is instead offered as one item per
            // provider, so choosing a provider implies OAuth mode.
            ActionHelpers.PopulateEnumItems<AuthenticationMode>(cboAuthenticationMode.Properties, mode => mode != AuthenticationMode.OAuth);
            // Each provider of the PKCE authorization-code type becomes a combo item whose value
            // is the provider object itself, not an enum value.
            foreach (ExternalAuthenticationProvider provider in ClientContext.ClientSession.DataServices.CreateQuery<ExternalAuthenticationProvider>().Where(Filter.Equal("Type", ExternalAuthenticationProviderType.OAuth_Authorization_Code_flow_with_Proof_Key_for_Code_Exchange)).List())
            {
                m_oauthProviders.Add(provider);
                cboAuthenticationMode.Properties.Items.Add(new ImageComboBoxItem(provider.Name, provider));
            }
            // Re-raises the layout's customization event to outside listeners through
            // CustomizationShown.
            m_layout.ShowCustomization += new EventHandler(OnLayoutShowCustomization);
        }

        public event EventHandler CustomizationShown;

        private void OnLayoutShowCustomization(object sender, EventArgs e)
        {
            // The sender passed on is the customization form, not the layout control that raised
            // the original event.
            CustomizationShown?.Invoke(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        public object DataSource
        {
            get
            {
                return m_operator;
            }
            set
            {
                // A value that is not an Operator becomes null. RefreshDisplay then returns early,
                // so the editors keep showing the previous entity.
                m_operator = value as Operator;
                RefreshDisplay();
            }
        }

        private static SystemSettings GetSystemSettings()
        {
            // Takes the first settings row; callers rely on this single record for the security
            // policy and Duo keys.
            return ClientContext.ClientSession.DataServices.CreateQuery<SystemSettings>().FirstResult();
        }

        /// <summary>
        /// Saves the designer layout as the default before loading, so RestoreDefaultLayout2 can
        /// return to it after a saved layout is applied.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ((LayoutControl)m_layout).SetDefaultLayout();
            base.OnLoad(e);
        }

        public LayoutControl LayoutControl
        {
            get
            {
                return m_layout;
            }
        }

        public void RestoreDefaultLayout2()
        {
            ((LayoutControl)m_layout).RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
        }

        public void SetCustomizationAllowed(bool allowed)
        {
            ((LayoutControl)m_layout).AllowCustomization = allowed;
        }

        public void ToggleCustomizationForm()
        {
            // An open customization form means customization mode is on, so each call flips
            // between showing and hiding the form.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
            {
                ((LayoutControl)m_layout).ShowCustomizationForm();
                return;
            }
            ((LayoutControl)m_layout).HideCustomizationForm();
        }

        public IControlHighlighter HighLighting
        {
            get
            {
                return m_highlighting;
            }
            set
            {
                m_highlighting = value;
            }
        }

        public void RefreshBindings()
        {
            // Re-reads every bound property from the entity; false means the property list itself
            // is unchanged.
            m_bindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Rebuilds the whole display from m_operator. It is called on every DataSource assignment
        /// and again after 2FA enrolment is removed.
        /// </summary>
        private void RefreshDisplay()
        {
            if (m_operator == null)
            {
                return;
            }
            HighLighting?.ApplyToControls(m_layout.Controls.Cast<Control>());
            m_bindingSource.DataSource = m_operator;
            bool isNew = ORMUtilities.IsNew(m_operator);
            // A new operator types its first password here. A saved one uses the Change Password
            // dialog instead, so exactly one of the two is visible.
            layoutPassword.Visibility = isNew ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutConfirmPassword.Visibility = isNew ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutChangePassword.Visibility = !isNew ? LayoutVisibility.Always : LayoutVisibility.Never;
            TwoFactorAuthData twoFactorData = m_operator.TwoFactorAuthData;
            // Null 2FA data counts as not enrolled, which enables Enrol and disables Remove and
            // Backup Code.
            bool enrolled = twoFactorData != null && twoFactorData.Enrolled;
            // twoFactorData.Mode is read only in the enrolled branch, where twoFactorData is known
            // to be non-null.
            lblTwoFactorAuthStatus.Text = TS.TranslateFS("2FA Status: {0}", new object[] { enrolled ? TS.Translate("Enrolled with " + Misc.Description(twoFactorData.Mode)) : TS.Translate("Not Enrolled") });
            btnEnrol2FA.Enabled = !enrolled;
            btnRemoveEnrolment.Enabled = enrolled;
            btnGenerateBackupCode.Enabled = enrolled;
            // For OAuth, selects the loaded provider whose ID matches the operator's provider; if
            // none matches, the combo value becomes null. Any other mode selects its enum item.
            cboAuthenticationMode.EditValue = m_operator.AuthenticationMode == AuthenticationMode.OAuth
                ? m_oauthProviders.FirstOrDefault(provider => provider.ID == m_operator.OAuthProvider?.ID)
                : (object)m_operator.AuthenticationMode;
            // Captured after the combo is set. Every call resets the baseline, so a provider
            // change that has not been saved stops counting as a change once this runs again.
            m_originalOAuthProvider = m_operator.OAuthProvider;
            UpdateOAuthStatus();
        }

        private void UpdateOAuthStatus()
        {
            // Enrolment means a non-empty OpenId identifier. Example: baseline provider A with an
            // identifier, then provider B is chosen, so the status reads "Enrolled (will be
            // removed)".
            bool enrolled = !string.IsNullOrEmpty(m_operator.OpenIdIdentifier);
            lblOAuthStatus.Text = TS.TranslateFS("OAuth Status: {0}", new object[] { enrolled ? (ReferenceEquals(m_operator.OAuthProvider, m_originalOAuthProvider) ? TS.Translate("Enrolled") : TS.Translate("Enrolled (will be removed)")) : TS.Translate("Not Enrolled") });
        }

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            // The dialog receives the live entity. Bindings are reset afterwards so the editors
            // show whatever the dialog changed.
            using (ChangePasswordForm form = new ChangePasswordForm(m_operator))
            {
                form.ShowDialog();
            }
            m_bindingSource.ResetBindings(false);
        }

        private void m_editUser_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Delete clears the link and Ellipsis opens an entity picker; a cancelled picker
            // returns null and leaves the value as it was. The new value reaches the entity
            // through the data binding.
            HyperLinkEdit edit = (HyperLinkEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
                return;
            }
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                User user = FindEntityForm.SelectObject<User>((IEnumerable<FindEntityForm.EntityCategory>)null, FindEntityForm.CategoryLoadMode.Combined, (ControllerBase)null, 0);
                if (user != null)
                {
                    edit.EditValue = user;
                }
            }
        }

        /// <summary>
        /// Save step. It first drops the OAuth identifier if the provider changed, then prepares a
        /// password only for a new built-in operator; every other operator completes at once.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            // The identifier belonged to the original provider, so it is cleared once another
            // provider object is chosen.
            if (!ReferenceEquals(m_operator.OAuthProvider, m_originalOAuthProvider))
            {
                m_operator.OpenIdIdentifier = null;
                UpdateOAuthStatus();
            }
            // Existing operators change passwords through the dialog, and non-built-in modes need
            // no password here.
            if (!ORMUtilities.IsNew(m_operator) || m_operator.AuthenticationMode != AuthenticationMode.BuiltIn)
            {
                return SaveResult.Completed;
            }
            // Exact ordinal comparison. Two empty boxes match and go on to the policy check.
            if (!m_txtPassword.Text.Equals(m_txtConfirmPassword.Text))
            {
                MessageBox.Show(TS.Translate("Your Password could not be changed:\r\n\r\nThe new passwords you entered did not match"), "Error Changing Password", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                m_txtPassword.Focus();
                return SaveResult.Failed;
            }
            // The policy depends on both the system settings and the operator's type.
            SecurityPolicy policy = LoginParameters.DetermineRelevantSecurityPolicy(GetSystemSettings(), m_operator.OperatorType);
            LoginParameters.ValidatePasswordSecurity(m_operator, m_txtPassword.Text, policy);
            // A new salt is made on each save, and the hash is computed from that salt and the
            // typed text, so both must be written together.
            m_operator.PasswordSalt = LoginParameters.Make32ByteSalt();
            m_operator.PasswordHash = LoginParameters.ComputePasswordHash(m_operator.PasswordSalt, m_txtPassword.Text);
            m_operator.DateTimePasswordLastSet = DateTimeOffset.Now;
            return SaveResult.Completed;
        }

        /// <summary>
        /// No nested editors to refresh.
        /// </summary>
        public void RefreshNested()
        {
        }

        /// <summary>
        /// Validation always passes here; password checks happen in GetMarginOptions.
        /// </summary>
        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        /// <summary>
        /// No extra work for this save step.
        /// </summary>
        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }

        private void hypLinkLayout_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            HyperLinkEdit edit = (HyperLinkEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
                return;
            }
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                // The filter follows which editor raised the event: the GateKeeper link lists
                // GateKeeper layouts, and any other editor lists SystemDesigner layouts.
                PropertyExpression filter = Filter.Equal("ApplicationType", edit == hypLinkGateKeeperLayout ? ClientApplicationType.GateKeeper : ClientApplicationType.SystemDesigner);
                SystemLayout layout = FindEntityForm.SelectObject<SystemLayout>(new FindEntityForm.EntityCategory[] { new FindEntityForm.EntityCategory(TS.Translate("Layouts"), ImageResources.DBEdit_Layout_System, typeof(SystemLayout), filter, null) }, FindEntityForm.CategoryLoadMode.Exclusive, (ControllerBase)null, 0);
                if (layout != null)
                {
                    edit.EditValue = layout;
                }
            }
        }

        /// <summary>
        /// Enrolment requires a saved operator with no pending changes, because the 2FA prompt
        /// works on the stored record.
        /// </summary>
        private void btnEnrol2FA_Click(object sender, EventArgs e)
        {
            if (ORMUtilities.IsNew(m_operator))
            {
                MessageBox.Show(TS.Translate("Operator must be saved first before enrolling for 2FA."), TS.Translate("Unsaved Operator"));
                return;
            }
            if (ORMUtilities.HasChanges(m_operator))
            {
                MessageBox.Show(TS.Translate("Unsaved changes must be saved before enrolling for 2FA."), TS.Translate("Unsaved Changes"));
                return;
            }
            using (XtraForm form = TwoFactorAuthHelper.ShowTwoFactorPrompt(m_operator))
            {
                // A null form means 2FA is not enabled, so the user is told to turn on 2FA Login
                // in System Settings.
                if (form == null)
                {
                    MessageBox.Show(TS.Translate("2FA is not enabled, enable 2FA Login in System Settings"), TS.Translate("2FA Not Enabled"));
                    return;
                }
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Runs only after a confirmed enrolment; a cancelled dialog leaves everything
                    // unchanged.
                    ClientMetadataHolder.Instance.EditEntityItem(m_operator.GetType(), ORMUtilities.GetEntityIdentity(m_operator), true);
                }
            }
        }

        /// <summary>
        /// This button is enabled only when enrolled, so TwoFactorAuthData is non-null below.
        /// </summary>
        private void btnRemoveEnrolment_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(TS.Translate("WARNING: This will invalidate all existing 2FA app accounts that have been set up for this operator. Are you sure you want to continue?"), TS.Translate("Remove Enrolment"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                return;
            }
            // Duo enrolments also delete the remote Duo records; other modes only clear the local
            // data.
            if (m_operator.TwoFactorAuthData.Mode == TwoFactorAuthMode.Duo)
            {
                DuoTwoFactorAuthData duoData = m_operator.TwoFactorAuthData as DuoTwoFactorAuthData;
                SystemSettings settings = GetSystemSettings();
                // Copies the Duo keys from system settings into the process's app settings before
                // the Duo2faApi calls.
                ConfigurationManager.AppSettings.Set("DUO WebSDK ikey", settings.TwoFactorDuoAuthIKey);
                ConfigurationManager.AppSettings.Set("DUO WebSDK skey", settings.TwoFactorDuoAuthSKey);
                ConfigurationManager.AppSettings.Set("DUO WebSDK akey", settings.TwoFactorDuoHost);
                ConfigurationManager.AppSettings.Set("DUO admin API ikey", settings.TwoFactorDuoAdminIKey);
                ConfigurationManager.AppSettings.Set("DUO admin API skey", settings.TwoFactorDuoAdminSKey);
                ConfigurationManager.AppSettings.Set("DUO host", settings.TwoFactorDuoHost);
                // If no Duo user is found, remote deletion is skipped and only the local data is
                // cleared.
                DuoUser duoUser = Duo2faApi.GetUser(duoData.UserId);
                if (duoUser != null)
                {
                    DuoApi api = new DuoApi(settings.TwoFactorDuoAdminIKey, settings.TwoFactorDuoAdminSKey, settings.TwoFactorDuoHost);
                    try
                    {
                        if (duoUser.Phone != null)
                        {
                            // Detaches the phone from the user, deletes the phone, then deletes
                            // the user.
                            api.JSONApiCall<Dictionary<string, object>>("DELETE", "/admin/v1/users/" + duoUser.DuoUserId + "/phones/" + duoUser.Phone.DuoPhoneId, new Dictionary<string, string>());
                            api.JSONApiCall<Dictionary<string, object>>("DELETE", "/admin/v1/phones/" + duoUser.Phone.DuoPhoneId, new Dictionary<string, string>());
                        }
                        Duo2faApi.DeleteUser(duoData.UserId);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Error, ex, TS.Translate("Failed to delete User for Two Factor Authentication"));
                    }
                }
            }
            // Only the entity in memory changes; it takes effect when the operator is saved.
            // RefreshDisplay then updates the status text and buttons.
            m_operator.TwoFactorAuthData = null;
            RefreshDisplay();
        }

        /// <summary>
        /// Backup codes are generated on the server by operator ID, so any unsaved edits must be
        /// saved first.
        /// </summary>
        private void btnGenerateBackupCode_Click(object sender, EventArgs e)
        {
            if (ORMUtilities.HasChanges(m_operator))
            {
                MessageBox.Show(TS.Translate("Unsaved changes must be saved before generating a backup code."), TS.Translate("Unsaved Changes"));
                return;
            }
            // Asks for confirmation only when a backup code hash already exists.
            if (m_operator.TwoFactorAuthData != null && m_operator.TwoFactorAuthData.BackupCodeHash != null && MessageBox.Show("Are you sure you want to generate a new emergency backup code? This will invalidate your existing backup code.", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            TwoFactorMethodPicker picker = new TwoFactorMethodPicker();
            TwoFactorAuthMode mode = picker.GetInitialAuthMode();
            // A method picker appears only when no initial mode is found. If it is cancelled, the
            // mode stays None and the non-Duo path is used.
            if (mode == TwoFactorAuthMode.None && XtraDialog.Show(picker, "Select Two Factor Method", MessageBoxButtons.OK) == DialogResult.OK)
            {
                mode = picker.GetSelectedAuthMode();
            }
            string backupCode;
            // Duo operators get a Duo-specific code; every other mode uses the generic generator.
            if (mode == TwoFactorAuthMode.Duo)
            {
                backupCode = ClientContext.ClientSession.Services.OperatorAdmin.Generate2FABackupCodeDuo(m_operator.ID);
            }
            else
            {
                backupCode = ClientContext.ClientSession.Services.OperatorAdmin.Generate2FABackupCode(m_operator.ID);
            }
            using (BackupCodeForm form = new BackupCodeForm(backupCode))
            {
                form.ShowDialog(this);
            }
            // Calls EditEntityItem for the same operator after the code has been shown.
            ClientMetadataHolder.Instance.EditEntityItem(m_operator.GetType(), ORMUtilities.GetEntityIdentity(m_operator), true);
        }

        /// <summary>
        /// A provider value sets OAuth mode and that provider. An enum value sets that mode and
        /// clears the provider. A null value clears the provider and sets
        /// default(AuthenticationMode).
        /// </summary>
        private void cboAuthenticationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_operator.OAuthProvider = cboAuthenticationMode.EditValue as ExternalAuthenticationProvider;
            // Runs after the provider is assigned, so the label compares the new provider with the
            // baseline.
            UpdateOAuthStatus();
            m_operator.AuthenticationMode = cboAuthenticationMode.EditValue is ExternalAuthenticationProvider ? AuthenticationMode.OAuth : (cboAuthenticationMode.EditValue as AuthenticationMode?).GetValueOrDefault();
            // Passwords apply only to built-in mode, and the OAuth status label appears only in
            // OAuth mode.
            grpPassword.Visibility = m_operator.AuthenticationMode == AuthenticationMode.BuiltIn ? LayoutVisibility.Always : LayoutVisibility.Never;
            lblOAuthStatus.Visibility = m_operator.AuthenticationMode == AuthenticationMode.OAuth ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the BindingSource.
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
        /// Designer layout. Editors bind to Operator properties by name through m_bindingSource,
        /// while the password boxes and the authentication combo stay unbound and are handled in
        /// code. ID, Actor, Theme and AutoSaveOn start as hidden layout items.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OperatorEditorControl));
            m_layout = new IRDataLayoutControl();
            spnOperatorRank = new SpinEdit();
            m_bindingSource = new BindingSource(components);
            cboAuthenticationMode = new ImageComboBoxEdit();
            btnGenerateBackupCode = new SimpleButton();
            hypLinkGateKeeperLayout = new IRHyperlinkEdit();
            hypLinkSystemDesignerLayout = new IRHyperlinkEdit();
            SiteIRHyperlinkEdit = new IRHyperlinkEdit();
            m_editOperatorType = new IRHyperlinkEdit();
            m_editUser = new IRHyperlinkEdit();
            m_txtConfirmPassword = new TextEdit();
            m_txtPassword = new TextEdit();
            UserNameTextEdit = new TextEdit();
            DisabledCheckEdit = new CheckEdit();
            NameTextEdit = new TextEdit();
            NotesMemoEdit = new MemoEdit();
            btnChangePassword = new SimpleButton();
            PasswordExpiredCheckEdit = new CheckEdit();
            IDSpinEdit = new SpinEdit();
            ActorTextEdit = new TextEdit();
            ThemeTextEdit = new TextEdit();
            AutoSaveOnCheckEdit = new CheckEdit();
            btnEnrol2FA = new SimpleButton();
            btnRemoveEnrolment = new SimpleButton();
            ItemForAutoSaveOn = new LayoutControlItem();
            ItemForTheme = new LayoutControlItem();
            ItemForActor = new LayoutControlItem();
            ItemForID = new LayoutControlItem();
            Root = new LayoutControlGroup();
            grpOperatorDetails = new LayoutControlGroup();
            ItemForName = new LayoutControlItem();
            layoutItemUser = new LayoutControlItem();
            layoutControlItem1 = new LayoutControlItem();
            ItemForUserName = new LayoutControlItem();
            layoutOperatorType = new LayoutControlItem();
            layoutItemRank = new LayoutControlItem();
            ItemForDisabled = new LayoutControlItem();
            grpAuthentication = new LayoutControlGroup();
            layoutItemAuthenticationMode = new LayoutControlItem();
            lblOAuthStatus = new SimpleLabelItem();
            grpPassword = new LayoutControlGroup();
            layoutPassword = new LayoutControlItem();
            layoutConfirmPassword = new LayoutControlItem();
            layoutChangePassword = new LayoutControlItem();
            ItemForPasswordExpired = new LayoutControlItem();
            layoutControlGroup2 = new LayoutControlGroup();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            grpTwoFactorAuth = new LayoutControlGroup();
            layoutChangePassword1 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlItem5 = new LayoutControlItem();
            lblTwoFactorAuthStatus = new SimpleLabelItem();
            grpNotes = new LayoutControlGroup();
            ItemForNotes = new LayoutControlItem();
            ((ISupportInitialize)m_layout).BeginInit();
            m_layout.SuspendLayout();
            ((ISupportInitialize)spnOperatorRank.Properties).BeginInit();
            ((ISupportInitialize)m_bindingSource).BeginInit();
            ((ISupportInitialize)cboAuthenticationMode.Properties).BeginInit();
            ((ISupportInitialize)hypLinkGateKeeperLayout.Properties).BeginInit();
            ((ISupportInitialize)hypLinkSystemDesignerLayout.Properties).BeginInit();
            ((ISupportInitialize)SiteIRHyperlinkEdit.Properties).BeginInit();
            ((ISupportInitialize)m_editOperatorType.Properties).BeginInit();
            ((ISupportInitialize)m_editUser.Properties).BeginInit();
            ((ISupportInitialize)m_txtConfirmPassword.Properties).BeginInit();
            ((ISupportInitialize)m_txtPassword.Properties).BeginInit();
            ((ISupportInitialize)UserNameTextEdit.Properties).BeginInit();
            ((ISupportInitialize)DisabledCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)NameTextEdit.Properties).BeginInit();
            ((ISupportInitialize)NotesMemoEdit.Properties).BeginInit();
            ((ISupportInitialize)PasswordExpiredCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)IDSpinEdit.Properties).BeginInit();
            ((ISupportInitialize)ActorTextEdit.Properties).BeginInit();
            ((ISupportInitialize)ThemeTextEdit.Properties).BeginInit();
            ((ISupportInitialize)AutoSaveOnCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)ItemForAutoSaveOn).BeginInit();
            ((ISupportInitialize)ItemForTheme).BeginInit();
            ((ISupportInitialize)ItemForActor).BeginInit();
            ((ISupportInitialize)ItemForID).BeginInit();
            ((ISupportInitialize)Root).BeginInit();
            ((ISupportInitialize)grpOperatorDetails).BeginInit();
            ((ISupportInitialize)ItemForName).BeginInit();
            ((ISupportInitialize)layoutItemUser).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)ItemForUserName).BeginInit();
            ((ISupportInitialize)layoutOperatorType).BeginInit();
            ((ISupportInitialize)layoutItemRank).BeginInit();
            ((ISupportInitialize)ItemForDisabled).BeginInit();
            ((ISupportInitialize)grpAuthentication).BeginInit();
            ((ISupportInitialize)layoutItemAuthenticationMode).BeginInit();
            ((ISupportInitialize)lblOAuthStatus).BeginInit();
            ((ISupportInitialize)grpPassword).BeginInit();
            ((ISupportInitialize)layoutPassword).BeginInit();
            ((ISupportInitialize)layoutConfirmPassword).BeginInit();
            ((ISupportInitialize)layoutChangePassword).BeginInit();
            ((ISupportInitialize)ItemForPasswordExpired).BeginInit();
            ((ISupportInitialize)layoutControlGroup2).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)grpTwoFactorAuth).BeginInit();
            ((ISupportInitialize)layoutChangePassword1).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)lblTwoFactorAuthStatus).BeginInit();
            ((ISupportInitialize)grpNotes).BeginInit();
            ((ISupportInitialize)ItemForNotes).BeginInit();
            SuspendLayout();
            // 
            // m_layout
            // 
            m_layout.AllowCustomization = false;
            m_layout.Controls.Add(spnOperatorRank);
            m_layout.Controls.Add(cboAuthenticationMode);
            m_layout.Controls.Add(btnGenerateBackupCode);
            m_layout.Controls.Add(hypLinkGateKeeperLayout);
            m_layout.Controls.Add(hypLinkSystemDesignerLayout);
            m_layout.Controls.Add(SiteIRHyperlinkEdit);
            m_layout.Controls.Add(m_editOperatorType);
            m_layout.Controls.Add(m_editUser);
            m_layout.Controls.Add(m_txtConfirmPassword);
            m_layout.Controls.Add(m_txtPassword);
            m_layout.Controls.Add(UserNameTextEdit);
            m_layout.Controls.Add(DisabledCheckEdit);
            m_layout.Controls.Add(NameTextEdit);
            m_layout.Controls.Add(NotesMemoEdit);
            m_layout.Controls.Add(btnChangePassword);
            m_layout.Controls.Add(PasswordExpiredCheckEdit);
            m_layout.Controls.Add(IDSpinEdit);
            m_layout.Controls.Add(ActorTextEdit);
            m_layout.Controls.Add(ThemeTextEdit);
            m_layout.Controls.Add(AutoSaveOnCheckEdit);
            m_layout.Controls.Add(btnEnrol2FA);
            m_layout.Controls.Add(btnRemoveEnrolment);
            m_layout.Dock = DockStyle.Fill;
            m_layout.HiddenItems.AddRange(new BaseLayoutItem[] { ItemForAutoSaveOn, ItemForTheme, ItemForActor, ItemForID });
            m_layout.IsPerformingLayoutOperation = false;
            m_layout.Location = new Point(0, 0);
            m_layout.Name = "m_layout";
            m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2865, 138, 770, 894);
            m_layout.OptionsCustomizationForm.ShowLoadButton = false;
            m_layout.OptionsCustomizationForm.ShowSaveButton = false;
            m_layout.Root = Root;
            m_layout.Size = new Size(643, 808);
            m_layout.TabIndex = 0;
            m_layout.Text = TS.Translate("dataLayoutControl1");
            // 
            // spnOperatorRank
            // 
            spnOperatorRank.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Rank", true));
            spnOperatorRank.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            spnOperatorRank.Location = new Point(166, 165);
            spnOperatorRank.Margin = new System.Windows.Forms.Padding(2);
            spnOperatorRank.Name = "spnOperatorRank";
            spnOperatorRank.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            spnOperatorRank.Size = new Size(453, 20);
            spnOperatorRank.StyleController = m_layout;
            spnOperatorRank.TabIndex = 28;
            spnOperatorRank.ToolTip = resources.GetString("spnOperatorRank.ToolTip");
            // 
            // m_bindingSource
            // 
            m_bindingSource.DataSource = typeof(Operator);
            // 
            // cboAuthenticationMode
            // 
            cboAuthenticationMode.Location = new Point(166, 258);
            cboAuthenticationMode.Name = "cboAuthenticationMode";
            cboAuthenticationMode.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cboAuthenticationMode.Size = new Size(453, 20);
            cboAuthenticationMode.StyleController = m_layout;
            cboAuthenticationMode.TabIndex = 27;
            cboAuthenticationMode.ToolTip = "Select the authentication mode or OAuth provider that can be used to log in to this Operator account.";
            cboAuthenticationMode.SelectedIndexChanged += new EventHandler(cboAuthenticationMode_SelectedIndexChanged);
            // 
            // btnGenerateBackupCode
            // 
            btnGenerateBackupCode.Location = new Point(24, 461);
            btnGenerateBackupCode.Name = "btnGenerateBackupCode";
            btnGenerateBackupCode.Size = new Size(595, 22);
            btnGenerateBackupCode.StyleController = m_layout;
            btnGenerateBackupCode.TabIndex = 25;
            btnGenerateBackupCode.Text = TS.Translate("Generate Backup Code");
            btnGenerateBackupCode.Click += new EventHandler(btnGenerateBackupCode_Click);
            // 
            // hypLinkGateKeeperLayout
            // 
            hypLinkGateKeeperLayout.DataBindings.Add(new Binding("EditValue", m_bindingSource, "PreferredLayoutGateKeeper", true));
            hypLinkGateKeeperLayout.Location = new Point(166, 556);
            hypLinkGateKeeperLayout.Margin = new System.Windows.Forms.Padding(1);
            hypLinkGateKeeperLayout.Name = "hypLinkGateKeeperLayout";
            hypLinkGateKeeperLayout.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(), new EditorButton(ButtonPredefines.Delete) });
            hypLinkGateKeeperLayout.Properties.ReadOnly = false;
            hypLinkGateKeeperLayout.Size = new Size(453, 20);
            hypLinkGateKeeperLayout.StyleController = m_layout;
            hypLinkGateKeeperLayout.TabIndex = 29;
            hypLinkGateKeeperLayout.ButtonPressed += new ButtonPressedEventHandler(hypLinkLayout_ButtonPressed);
            // 
            // hypLinkSystemDesignerLayout
            // 
            hypLinkSystemDesignerLayout.DataBindings.Add(new Binding("EditValue", m_bindingSource, "PreferredLayoutSystemDesigner", true));
            hypLinkSystemDesignerLayout.Location = new Point(166, 532);
            hypLinkSystemDesignerLayout.Margin = new System.Windows.Forms.Padding(1);
            hypLinkSystemDesignerLayout.Name = "hypLinkSystemDesignerLayout";
            hypLinkSystemDesignerLayout.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(), new EditorButton(ButtonPredefines.Delete) });
            hypLinkSystemDesignerLayout.Properties.ReadOnly = false;
            hypLinkSystemDesignerLayout.Size = new Size(453, 20);
            hypLinkSystemDesignerLayout.StyleController = m_layout;
            hypLinkSystemDesignerLayout.TabIndex = 30;
            hypLinkSystemDesignerLayout.ButtonPressed += new ButtonPressedEventHandler(hypLinkLayout_ButtonPressed);
            // 
            // SiteIRHyperlinkEdit
            // 
            SiteIRHyperlinkEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Site", true));
            SiteIRHyperlinkEdit.Location = new Point(166, 141);
            SiteIRHyperlinkEdit.Margin = new System.Windows.Forms.Padding(1);
            SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            SiteIRHyperlinkEdit.Size = new Size(453, 20);
            SiteIRHyperlinkEdit.StyleController = m_layout;
            SiteIRHyperlinkEdit.TabIndex = 31;
            // 
            // m_editOperatorType
            // 
            m_editOperatorType.DataBindings.Add(new Binding("EditValue", m_bindingSource, "OperatorType", true));
            m_editOperatorType.Location = new Point(166, 93);
            m_editOperatorType.Margin = new System.Windows.Forms.Padding(1);
            m_editOperatorType.Name = "m_editOperatorType";
            m_editOperatorType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Delete), new EditorButton() });
            m_editOperatorType.Properties.ReadOnly = false;
            m_editOperatorType.Size = new Size(453, 20);
            m_editOperatorType.StyleController = m_layout;
            m_editOperatorType.TabIndex = 32;
            // 
            // m_editUser
            // 
            m_editUser.DataBindings.Add(new Binding("EditValue", m_bindingSource, "User", true));
            m_editUser.Location = new Point(166, 117);
            m_editUser.Margin = new System.Windows.Forms.Padding(1);
            m_editUser.Name = "m_editUser";
            m_editUser.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Delete), new EditorButton() });
            m_editUser.Properties.ReadOnly = false;
            m_editUser.Size = new Size(453, 20);
            m_editUser.StyleController = m_layout;
            m_editUser.TabIndex = 33;
            m_editUser.ButtonPressed += new ButtonPressedEventHandler(m_editUser_ButtonPressed);
            // 
            // m_txtConfirmPassword
            // 
            m_txtConfirmPassword.Location = new Point(465, 282);
            m_txtConfirmPassword.Name = "m_txtConfirmPassword";
            m_txtConfirmPassword.Properties.UseSystemPasswordChar = true;
            m_txtConfirmPassword.Size = new Size(154, 20);
            m_txtConfirmPassword.StyleController = m_layout;
            m_txtConfirmPassword.TabIndex = 13;
            m_txtConfirmPassword.ToolTip = "Re-enter the password for the Operator account.";
            // 
            // m_txtPassword
            // 
            m_txtPassword.Location = new Point(166, 282);
            m_txtPassword.Name = "m_txtPassword";
            m_txtPassword.Properties.UseSystemPasswordChar = true;
            m_txtPassword.Size = new Size(153, 20);
            m_txtPassword.StyleController = m_layout;
            m_txtPassword.TabIndex = 12;
            m_txtPassword.ToolTip = "Choose a password for the Operator account.";
            // 
            // UserNameTextEdit
            // 
            UserNameTextEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "UserName", true));
            UserNameTextEdit.Location = new Point(166, 69);
            UserNameTextEdit.Name = "UserNameTextEdit";
            UserNameTextEdit.Size = new Size(453, 20);
            UserNameTextEdit.StyleController = m_layout;
            UserNameTextEdit.TabIndex = 5;
            UserNameTextEdit.ToolTip = "The username used to log in to this operator account.";
            // 
            // DisabledCheckEdit
            // 
            DisabledCheckEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Disabled", true));
            DisabledCheckEdit.Location = new Point(24, 189);
            DisabledCheckEdit.Name = "DisabledCheckEdit";
            DisabledCheckEdit.Properties.Caption = TS.Translate("Account Disabled");
            DisabledCheckEdit.Size = new Size(595, 20);
            DisabledCheckEdit.StyleController = m_layout;
            DisabledCheckEdit.TabIndex = 6;
            DisabledCheckEdit.ToolTip = "Select whether the account is disabled and prevented from logging in.";
            // 
            // NameTextEdit
            // 
            NameTextEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Name", true));
            NameTextEdit.Location = new Point(166, 45);
            NameTextEdit.Name = "NameTextEdit";
            NameTextEdit.Size = new Size(453, 20);
            NameTextEdit.StyleController = m_layout;
            NameTextEdit.TabIndex = 9;
            NameTextEdit.ToolTip = "The name of this operator account.";
            // 
            // NotesMemoEdit
            // 
            NotesMemoEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Notes", true));
            NotesMemoEdit.Location = new Point(15, 616);
            NotesMemoEdit.Name = "NotesMemoEdit";
            NotesMemoEdit.Size = new Size(613, 177);
            NotesMemoEdit.StyleController = m_layout;
            NotesMemoEdit.TabIndex = 10;
            // 
            // btnChangePassword
            // 
            btnChangePassword.Location = new Point(24, 306);
            btnChangePassword.Name = "btnChangePassword";
            btnChangePassword.Size = new Size(595, 22);
            btnChangePassword.StyleController = m_layout;
            btnChangePassword.TabIndex = 11;
            btnChangePassword.Text = TS.Translate("Change Password");
            btnChangePassword.Click += new EventHandler(btnChangePassword_Click);
            // 
            // PasswordExpiredCheckEdit
            // 
            PasswordExpiredCheckEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "PasswordExpired", true));
            PasswordExpiredCheckEdit.Location = new Point(24, 332);
            PasswordExpiredCheckEdit.Name = "PasswordExpiredCheckEdit";
            PasswordExpiredCheckEdit.Properties.Caption = TS.Translate("Password Expired");
            PasswordExpiredCheckEdit.Size = new Size(595, 20);
            PasswordExpiredCheckEdit.StyleController = m_layout;
            PasswordExpiredCheckEdit.TabIndex = 14;
            PasswordExpiredCheckEdit.ToolTip = "Select whether the Operator will be required to change their password at the next login.";
            // 
            // IDSpinEdit
            // 
            IDSpinEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "ID", true));
            IDSpinEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            IDSpinEdit.Location = new Point(131, 489);
            IDSpinEdit.Name = "IDSpinEdit";
            IDSpinEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            IDSpinEdit.Size = new Size(404, 20);
            IDSpinEdit.StyleController = m_layout;
            IDSpinEdit.TabIndex = 19;
            // 
            // ActorTextEdit
            // 
            ActorTextEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Actor", true));
            ActorTextEdit.Location = new Point(131, 489);
            ActorTextEdit.Name = "ActorTextEdit";
            ActorTextEdit.Size = new Size(404, 20);
            ActorTextEdit.StyleController = m_layout;
            ActorTextEdit.TabIndex = 20;
            // 
            // ThemeTextEdit
            // 
            ThemeTextEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "Theme", true));
            ThemeTextEdit.Location = new Point(131, 512);
            ThemeTextEdit.Name = "ThemeTextEdit";
            ThemeTextEdit.Size = new Size(404, 20);
            ThemeTextEdit.StyleController = m_layout;
            ThemeTextEdit.TabIndex = 22;
            // 
            // AutoSaveOnCheckEdit
            // 
            AutoSaveOnCheckEdit.DataBindings.Add(new Binding("EditValue", m_bindingSource, "AutoSaveOn", true));
            AutoSaveOnCheckEdit.Location = new Point(12, 515);
            AutoSaveOnCheckEdit.Name = "AutoSaveOnCheckEdit";
            AutoSaveOnCheckEdit.Properties.Caption = TS.Translate("Auto Save On");
            AutoSaveOnCheckEdit.Size = new Size(523, 20);
            AutoSaveOnCheckEdit.StyleController = m_layout;
            AutoSaveOnCheckEdit.TabIndex = 23;
            // 
            // btnEnrol2FA
            // 
            btnEnrol2FA.Location = new Point(24, 435);
            btnEnrol2FA.Name = "btnEnrol2FA";
            btnEnrol2FA.Size = new Size(295, 22);
            btnEnrol2FA.StyleController = m_layout;
            btnEnrol2FA.TabIndex = 11;
            btnEnrol2FA.Text = TS.Translate("Enrol");
            btnEnrol2FA.Click += new EventHandler(btnEnrol2FA_Click);
            // 
            // btnRemoveEnrolment
            // 
            btnRemoveEnrolment.Location = new Point(323, 435);
            btnRemoveEnrolment.Name = "btnRemoveEnrolment";
            btnRemoveEnrolment.Size = new Size(296, 22);
            btnRemoveEnrolment.StyleController = m_layout;
            btnRemoveEnrolment.TabIndex = 24;
            btnRemoveEnrolment.Text = TS.Translate("Remove Enrolment");
            btnRemoveEnrolment.Click += new EventHandler(btnRemoveEnrolment_Click);
            // 
            // ItemForAutoSaveOn
            // 
            ItemForAutoSaveOn.Control = AutoSaveOnCheckEdit;
            ItemForAutoSaveOn.CustomizationFormText = TS.Translate("Auto Save On");
            ItemForAutoSaveOn.Location = new Point(0, 96);
            ItemForAutoSaveOn.Name = "ItemForAutoSaveOn";
            ItemForAutoSaveOn.Size = new Size(527, 23);
            ItemForAutoSaveOn.Text = TS.Translate("Auto Save On");
            ItemForAutoSaveOn.TextSize = new Size(0, 0);
            ItemForAutoSaveOn.TextVisible = false;
            // 
            // ItemForTheme
            // 
            ItemForTheme.Control = ThemeTextEdit;
            ItemForTheme.CustomizationFormText = TS.Translate("Theme");
            ItemForTheme.Location = new Point(0, 72);
            ItemForTheme.Name = "ItemForTheme";
            ItemForTheme.Size = new Size(527, 24);
            ItemForTheme.Text = TS.Translate("Theme");
            ItemForTheme.TextSize = new Size(50, 21);
            // 
            // ItemForActor
            // 
            ItemForActor.Control = ActorTextEdit;
            ItemForActor.CustomizationFormText = TS.Translate("Actor");
            ItemForActor.Location = new Point(0, 24);
            ItemForActor.Name = "ItemForActor";
            ItemForActor.Size = new Size(527, 24);
            ItemForActor.Text = TS.Translate("Actor");
            ItemForActor.TextSize = new Size(50, 21);
            // 
            // ItemForID
            // 
            ItemForID.Control = IDSpinEdit;
            ItemForID.CustomizationFormText = TS.Translate("ID");
            ItemForID.Location = new Point(0, 0);
            ItemForID.Name = "ItemForID";
            ItemForID.Size = new Size(527, 24);
            ItemForID.Text = TS.Translate("ID");
            ItemForID.TextSize = new Size(50, 21);
            // 
            // Root
            // 
            Root.CustomizationFormText = TS.Translate("layoutControlGroup1");
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.Items.AddRange(new BaseLayoutItem[] { grpOperatorDetails, grpAuthentication, layoutControlGroup2, grpTwoFactorAuth, grpNotes });
            Root.Name = "Root";
            Root.Size = new Size(643, 808);
            Root.TextVisible = false;
            // 
            // grpOperatorDetails
            // 
            grpOperatorDetails.Items.AddRange(new BaseLayoutItem[] { ItemForName, layoutItemUser, layoutControlItem1, ItemForUserName, layoutOperatorType, layoutItemRank, ItemForDisabled });
            grpOperatorDetails.Location = new Point(0, 0);
            grpOperatorDetails.Name = "grpOperatorDetails";
            grpOperatorDetails.Size = new Size(623, 213);
            grpOperatorDetails.Text = TS.Translate("Operator Details");
            // 
            // ItemForName
            // 
            ItemForName.Control = NameTextEdit;
            ItemForName.CustomizationFormText = TS.Translate("Name");
            ItemForName.Location = new Point(0, 0);
            ItemForName.Name = "ItemForName";
            ItemForName.Size = new Size(599, 24);
            ItemForName.Text = TS.Translate("Name");
            ItemForName.TextSize = new Size(130, 13);
            // 
            // layoutItemUser
            // 
            layoutItemUser.Control = m_editUser;
            layoutItemUser.CustomizationFormText = TS.Translate("User");
            layoutItemUser.Location = new Point(0, 72);
            layoutItemUser.Name = "layoutItemUser";
            layoutItemUser.Size = new Size(599, 24);
            layoutItemUser.Text = TS.Translate("User");
            layoutItemUser.TextSize = new Size(130, 13);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = SiteIRHyperlinkEdit;
            layoutControlItem1.CustomizationFormText = TS.Translate("Site");
            layoutControlItem1.Location = new Point(0, 96);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(599, 24);
            layoutControlItem1.Text = TS.Translate("Site");
            layoutControlItem1.TextSize = new Size(130, 13);
            // 
            // ItemForUserName
            // 
            ItemForUserName.Control = UserNameTextEdit;
            ItemForUserName.CustomizationFormText = TS.Translate("User Name");
            ItemForUserName.Location = new Point(0, 24);
            ItemForUserName.Name = "ItemForUserName";
            ItemForUserName.Size = new Size(599, 24);
            ItemForUserName.Text = TS.Translate("User Name");
            ItemForUserName.TextSize = new Size(130, 13);
            // 
            // layoutOperatorType
            // 
            layoutOperatorType.Control = m_editOperatorType;
            layoutOperatorType.CustomizationFormText = TS.Translate("Operator Type");
            layoutOperatorType.Location = new Point(0, 48);
            layoutOperatorType.Name = "layoutOperatorType";
            layoutOperatorType.Size = new Size(599, 24);
            layoutOperatorType.Text = TS.Translate("Operator Type");
            layoutOperatorType.TextSize = new Size(130, 13);
            // 
            // layoutItemRank
            // 
            layoutItemRank.Control = spnOperatorRank;
            layoutItemRank.Location = new Point(0, 120);
            layoutItemRank.Name = "layoutItemRank";
            layoutItemRank.Size = new Size(599, 24);
            layoutItemRank.Text = TS.Translate("Operator Rank");
            layoutItemRank.TextSize = new Size(130, 13);
            // 
            // ItemForDisabled
            // 
            ItemForDisabled.Control = DisabledCheckEdit;
            ItemForDisabled.CustomizationFormText = TS.Translate("Disabled");
            ItemForDisabled.Location = new Point(0, 144);
            ItemForDisabled.Name = "ItemForDisabled";
            ItemForDisabled.Size = new Size(599, 24);
            ItemForDisabled.Text = TS.Translate("Account Disabled");
            ItemForDisabled.TextSize = new Size(0, 0);
            ItemForDisabled.TextVisible = false;
            // 
            // grpAuthentication
            // 
            grpAuthentication.CustomizationFormText = TS.Translate("Authentication");
            grpAuthentication.Items.AddRange(new BaseLayoutItem[] { layoutItemAuthenticationMode, lblOAuthStatus, grpPassword });
            grpAuthentication.Location = new Point(0, 213);
            grpAuthentication.Name = "grpAuthentication";
            grpAuthentication.Size = new Size(623, 160);
            grpAuthentication.Text = TS.Translate("Authentication");
            // 
            // layoutItemAuthenticationMode
            // 
            layoutItemAuthenticationMode.Control = cboAuthenticationMode;
            layoutItemAuthenticationMode.Location = new Point(0, 0);
            layoutItemAuthenticationMode.Name = "layoutItemAuthenticationMode";
            layoutItemAuthenticationMode.Size = new Size(599, 24);
            layoutItemAuthenticationMode.Text = TS.Translate("Authentication Mode");
            layoutItemAuthenticationMode.TextSize = new Size(130, 13);
            // 
            // lblOAuthStatus
            // 
            lblOAuthStatus.AllowHotTrack = false;
            lblOAuthStatus.Location = new Point(0, 98);
            lblOAuthStatus.MaxSize = new Size(0, 17);
            lblOAuthStatus.MinSize = new Size(134, 17);
            lblOAuthStatus.Name = "lblOAuthStatus";
            lblOAuthStatus.Size = new Size(599, 17);
            lblOAuthStatus.SizeConstraintsType = SizeConstraintsType.Custom;
            lblOAuthStatus.Text = TS.Translate("OAuth Status: Not Enrolled");
            lblOAuthStatus.TextSize = new Size(130, 13);
            // 
            // grpPassword
            // 
            grpPassword.GroupBordersVisible = false;
            grpPassword.Items.AddRange(new BaseLayoutItem[] { layoutPassword, layoutConfirmPassword, layoutChangePassword, ItemForPasswordExpired });
            grpPassword.Location = new Point(0, 24);
            grpPassword.Name = "grpPassword";
            grpPassword.Size = new Size(599, 74);
            grpPassword.Text = TS.Translate("Password");
            // 
            // layoutPassword
            // 
            layoutPassword.Control = m_txtPassword;
            layoutPassword.CustomizationFormText = TS.Translate("Password");
            layoutPassword.Location = new Point(0, 0);
            layoutPassword.Name = "layoutPassword";
            layoutPassword.Size = new Size(299, 24);
            layoutPassword.Text = TS.Translate("Password");
            layoutPassword.TextSize = new Size(130, 13);
            // 
            // layoutConfirmPassword
            // 
            layoutConfirmPassword.Control = m_txtConfirmPassword;
            layoutConfirmPassword.CustomizationFormText = TS.Translate("Confirm Password");
            layoutConfirmPassword.Location = new Point(299, 0);
            layoutConfirmPassword.Name = "layoutConfirmPassword";
            layoutConfirmPassword.Size = new Size(300, 24);
            layoutConfirmPassword.Text = TS.Translate("Confirm Password");
            layoutConfirmPassword.TextSize = new Size(130, 13);
            // 
            // layoutChangePassword
            // 
            layoutChangePassword.Control = btnChangePassword;
            layoutChangePassword.CustomizationFormText = TS.Translate("Change Password");
            layoutChangePassword.Location = new Point(0, 24);
            layoutChangePassword.Name = "layoutChangePassword";
            layoutChangePassword.Size = new Size(599, 26);
            layoutChangePassword.Text = TS.Translate("Change Password");
            layoutChangePassword.TextSize = new Size(0, 0);
            layoutChangePassword.TextVisible = false;
            // 
            // ItemForPasswordExpired
            // 
            ItemForPasswordExpired.Control = PasswordExpiredCheckEdit;
            ItemForPasswordExpired.CustomizationFormText = TS.Translate("Password Expired");
            ItemForPasswordExpired.Location = new Point(0, 50);
            ItemForPasswordExpired.Name = "ItemForPasswordExpired";
            ItemForPasswordExpired.Size = new Size(599, 24);
            ItemForPasswordExpired.Text = TS.Translate("Password Expired");
            ItemForPasswordExpired.TextSize = new Size(0, 0);
            ItemForPasswordExpired.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.CustomizationFormText = TS.Translate("Preferred Layouts");
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { layoutControlItem2, layoutControlItem3 });
            layoutControlGroup2.Location = new Point(0, 487);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new Size(623, 93);
            layoutControlGroup2.Text = TS.Translate("Preferred Layouts");
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = hypLinkSystemDesignerLayout;
            layoutControlItem2.CustomizationFormText = TS.Translate("System Designer Layout");
            layoutControlItem2.Location = new Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(599, 24);
            layoutControlItem2.Text = TS.Translate("System Designer Layout");
            layoutControlItem2.TextSize = new Size(130, 13);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = hypLinkGateKeeperLayout;
            layoutControlItem3.CustomizationFormText = TS.Translate("Gate Keeper Layout");
            layoutControlItem3.Location = new Point(0, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(599, 24);
            layoutControlItem3.Text = TS.Translate("Gate Keeper Layout");
            layoutControlItem3.TextSize = new Size(130, 13);
            // 
            // grpTwoFactorAuth
            // 
            grpTwoFactorAuth.Items.AddRange(new BaseLayoutItem[] { layoutChangePassword1, layoutControlItem4, layoutControlItem5, lblTwoFactorAuthStatus });
            grpTwoFactorAuth.Location = new Point(0, 373);
            grpTwoFactorAuth.Name = "grpTwoFactorAuth";
            grpTwoFactorAuth.Size = new Size(623, 114);
            grpTwoFactorAuth.Text = TS.Translate("Two-Factor Authentication (2FA)");
            // 
            // layoutChangePassword1
            // 
            layoutChangePassword1.Control = btnEnrol2FA;
            layoutChangePassword1.ControlAlignment = ContentAlignment.TopLeft;
            layoutChangePassword1.CustomizationFormText = TS.Translate("Enrol");
            layoutChangePassword1.Location = new Point(0, 17);
            layoutChangePassword1.Name = "layoutChangePassword1";
            layoutChangePassword1.Size = new Size(299, 26);
            layoutChangePassword1.Text = TS.Translate("Enrol");
            layoutChangePassword1.TextSize = new Size(0, 0);
            layoutChangePassword1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = btnRemoveEnrolment;
            layoutControlItem4.Location = new Point(299, 17);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(300, 26);
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = btnGenerateBackupCode;
            layoutControlItem5.Location = new Point(0, 43);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new Size(599, 26);
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // lblTwoFactorAuthStatus
            // 
            lblTwoFactorAuthStatus.AllowHotTrack = false;
            lblTwoFactorAuthStatus.Location = new Point(0, 0);
            lblTwoFactorAuthStatus.MaxSize = new Size(0, 17);
            lblTwoFactorAuthStatus.MinSize = new Size(134, 17);
            lblTwoFactorAuthStatus.Name = "lblTwoFactorAuthStatus";
            lblTwoFactorAuthStatus.Size = new Size(599, 17);
            lblTwoFactorAuthStatus.SizeConstraintsType = SizeConstraintsType.Custom;
            lblTwoFactorAuthStatus.Text = TS.Translate("2FA Status: Not Enrolled");
            lblTwoFactorAuthStatus.TextSize = new Size(130, 13);
            // 
            // grpNotes
            // 
            grpNotes.CustomizationFormText = TS.Translate("grpNotes");
            grpNotes.Items.AddRange(new BaseLayoutItem[] { ItemForNotes });
            grpNotes.Location = new Point(0, 580);
            grpNotes.Name = "grpNotes";
            grpNotes.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            grpNotes.Size = new Size(623, 208);
            grpNotes.Text = TS.Translate("Notes");
            // 
            // ItemForNotes
            // 
            ItemForNotes.Control = NotesMemoEdit;
            ItemForNotes.CustomizationFormText = TS.Translate("Notes");
            ItemForNotes.Location = new Point(0, 0);
            ItemForNotes.Name = "ItemForNotes";
            ItemForNotes.Size = new Size(617, 181);
            ItemForNotes.Text = TS.Translate("Notes");
            ItemForNotes.TextSize = new Size(0, 0);
            ItemForNotes.TextVisible = false;
            // 
            // OperatorEditorControl
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_layout);
            Name = "EditOperator";
            Size = new Size(643, 808);
            ((ISupportInitialize)m_layout).EndInit();
            m_layout.ResumeLayout(false);
            ((ISupportInitialize)spnOperatorRank.Properties).EndInit();
            ((ISupportInitialize)m_bindingSource).EndInit();
            ((ISupportInitialize)cboAuthenticationMode.Properties).EndInit();
            ((ISupportInitialize)hypLinkGateKeeperLayout.Properties).EndInit();
            ((ISupportInitialize)hypLinkSystemDesignerLayout.Properties).EndInit();
            ((ISupportInitialize)SiteIRHyperlinkEdit.Properties).EndInit();
            ((ISupportInitialize)m_editOperatorType.Properties).EndInit();
            ((ISupportInitialize)m_editUser.Properties).EndInit();
            ((ISupportInitialize)m_txtConfirmPassword.Properties).EndInit();
            ((ISupportInitialize)m_txtPassword.Properties).EndInit();
            ((ISupportInitialize)UserNameTextEdit.Properties).EndInit();
            ((ISupportInitialize)DisabledCheckEdit.Properties).EndInit();
            ((ISupportInitialize)NameTextEdit.Properties).EndInit();
            ((ISupportInitialize)NotesMemoEdit.Properties).EndInit();
            ((ISupportInitialize)PasswordExpiredCheckEdit.Properties).EndInit();
            ((ISupportInitialize)IDSpinEdit.Properties).EndInit();
            ((ISupportInitialize)ActorTextEdit.Properties).EndInit();
            ((ISupportInitialize)ThemeTextEdit.Properties).EndInit();
            ((ISupportInitialize)AutoSaveOnCheckEdit.Properties).EndInit();
            ((ISupportInitialize)ItemForAutoSaveOn).EndInit();
            ((ISupportInitialize)ItemForTheme).EndInit();
            ((ISupportInitialize)ItemForActor).EndInit();
            ((ISupportInitialize)ItemForID).EndInit();
            ((ISupportInitialize)Root).EndInit();
            ((ISupportInitialize)grpOperatorDetails).EndInit();
            ((ISupportInitialize)ItemForName).EndInit();
            ((ISupportInitialize)layoutItemUser).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)ItemForUserName).EndInit();
            ((ISupportInitialize)layoutOperatorType).EndInit();
            ((ISupportInitialize)layoutItemRank).EndInit();
            ((ISupportInitialize)ItemForDisabled).EndInit();
            ((ISupportInitialize)grpAuthentication).EndInit();
            ((ISupportInitialize)layoutItemAuthenticationMode).EndInit();
            ((ISupportInitialize)lblOAuthStatus).EndInit();
            ((ISupportInitialize)grpPassword).EndInit();
            ((ISupportInitialize)layoutPassword).EndInit();
            ((ISupportInitialize)layoutConfirmPassword).EndInit();
            ((ISupportInitialize)layoutChangePassword).EndInit();
            ((ISupportInitialize)ItemForPasswordExpired).EndInit();
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)grpTwoFactorAuth).EndInit();
            ((ISupportInitialize)layoutChangePassword1).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)lblTwoFactorAuthStatus).EndInit();
            ((ISupportInitialize)grpNotes).EndInit();
            ((ISupportInitialize)ItemForNotes).EndInit();
            ResumeLayout(false);
        }
    }
}
