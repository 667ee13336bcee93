/*
 * Drives a modal dialog that enrols one operator for Duo two-factor authentication. The
 * constructor stores the Duo Auth and Admin keys from system settings and builds an Admin API
 * client. On load the form checks both key sets, creates or finds a Duo user for the operator,
 * creates and links a mobile phone, and shows that phone's activation QR code. The duoUserId and
 * duoPhoneId fields carry these Duo identifiers between handlers. Changing the platform or sending
 * an SMS reuses duoPhoneId, OK records duoUserId against the operator, and Cancel deletes the Duo
 * user and its phone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Util;
using DevExpress.XtraPrinting.BarCode;
using Duo;
using Duo2FA;

namespace App.Schematics
{
    public class TwoFactorEnrolmentForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Operator whose ID is sent together with duoUserId when OK is pressed.
        /// </summary>
        private Operator operatorToEnrol;
        /// <summary>
        /// Admin API client built once in the constructor from the admin keys and host; every raw
        /// /admin/v1 call in the form goes through it.
        /// </summary>
        private DuoApi duoAdminApi;
        /// <summary>
        /// Set by CreateDuoUserAndPhone from the created or matched Duo user, and stays null if
        /// neither succeeds; RemoveDuoUser and EnrolOperator both read it.
        /// </summary>
        private string duoUserId;
        /// <summary>
        /// Set when a phone is created or an existing one is found. The platform handler skips its
        /// Duo call while this is null; the other phone calls put it into their request paths.
        /// </summary>
        private string duoPhoneId;
        public TwoFactorEnrolmentForm(Operator enrolOperator, SystemSettings systemSettings)
        {
            operatorToEnrol = enrolOperator;
            InitializeComponent();
            // Copies the keys into the process's AppSettings collection before any Duo2faApi call
            // is made; those static calls take no keys as arguments.
            System.Configuration.ConfigurationManager.AppSettings.Set("DUO WebSDK ikey", systemSettings.TwoFactorDuoAuthIKey);
            System.Configuration.ConfigurationManager.AppSettings.Set("DUO WebSDK skey", systemSettings.TwoFactorDuoAuthSKey);
            System.Configuration.ConfigurationManager.AppSettings.Set("DUO WebSDK akey", systemSettings.TwoFactorDuoHost);

            System.Configuration.ConfigurationManager.AppSettings.Set("DUO admin API ikey", systemSettings.TwoFactorDuoAdminIKey);
            System.Configuration.ConfigurationManager.AppSettings.Set("DUO admin API skey", systemSettings.TwoFactorDuoAdminSKey);
            System.Configuration.ConfigurationManager.AppSettings.Set("DUO host", systemSettings.TwoFactorDuoHost);

            DuoApi d = new DuoApi(systemSettings.TwoFactorDuoAdminIKey, systemSettings.TwoFactorDuoAdminSKey, systemSettings.TwoFactorDuoHost);
            duoAdminApi = d;
        }
        #region Button Clicks
        /// <summary>
        /// Runs once when the form loads. Each of the two checks returns early on failure, leaving
        /// the form open with no Duo user or phone and an empty QR image. User and phone creation
        /// must finish before the QR step, because the activation request is built from duoPhoneId.
        /// </summary>
        private void frmEnrol2FADuo_Load(System.Object sender, System.EventArgs e)
        {
            imageComboBoxEditPhoneType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("iPhone/iOS", "apple ios"));
            imageComboBoxEditPhoneType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Google Android", "google android"));
            imageComboBoxEditPhoneType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Generic Smartphone", "generic smartphone"));
            // Selecting the first platform may raise EditValueChanged, but duoPhoneId is still
            // null at this point, so that handler makes no Duo call.
            imageComboBoxEditPhoneType.SelectedIndex = 0;

            try
            {
                // A failure here is reported as an Auth API key problem and the next one as an
                // Admin API key problem, so the order tells the user which key set to check.
                Duo2faApi.CheckCredentials();
            }
            catch(Exception authApiException)
            {
                MessageBox.Show(
                    TS.TranslateFS("Failed to Connect.\r\nPlease check the Duo Auth API Keys under System Settings.\r\n{0}", authApiException.Message), "Two-Factor Authentication Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                Duo2faApi.GetLoginAttemptsStatistics();
            }
            catch (Exception adminApiException)
            {
                MessageBox.Show(TS.TranslateFS("Failed to Connect.\r\nPlease check the Duo Admin API Keys under System Settings.\r\n{0}", adminApiException.Message), "Two-Factor Authentication Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            CreateDuoUserAndPhone();

            ShowActivationQRCode();
        }

        private void btnCancel_Click(System.Object sender, System.EventArgs e)
        {
            // The result is set before the Duo cleanup so the dialog reports Cancel, and the
            // cleanup runs before Close.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            RemoveDuoUser();
            Close();
        }

        private void btnOK_Click(System.Object sender, System.EventArgs e)
        {
            // Errors are handled inside; on failure the form stays open, so OK can be pressed
            // again or the enrolment cancelled.
            EnrolOperator();
        }
        #endregion

        private void EnrolOperator()
        {
            try
            {
                // Stores the Duo user ID against the operator's ID; the dialog closes with OK only
                // when this call succeeds.
                ClientContext.ClientSession.Services.OperatorAdmin.EnrolSomeoneElses2FADuoData(operatorToEnrol.ID, duoUserId);
                MessageBox.Show(TS.Translate("Operator has been enrolled for 2FA successfully."), "Enrolment Successful", MessageBoxButtons.OK);
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception enrolException)
            {
                MessageBox.Show(TS.TranslateFS("2FA Enrolment error:\r\n\r\n{0}",  enrolException.Message), "Two-Factor Authentication Error",                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Gets a Duo user for the operator, then a mobile phone, then links the two. Each step has
        /// its own try, so a later failure is logged and does not undo an earlier step.
        /// </summary>
        private void CreateDuoUserAndPhone()
        {
            DuoUser u = null;
            try
            {

                u = new DuoUser()
                {
                     IsEnrolled = false,
                    FirstName = operatorToEnrol.Name,
                     UserName = operatorToEnrol.UserName,
                 };
                // If creation throws for any reason, the catch searches the full user list for a
                // user name matching the operator's, ignoring case under the current culture, and
                // uses the first match.
                u = Duo2faApi.CreateNewUser(u);
            }
            catch (Exception createUserException)
            {
                Dictionary<string, DuoUser> users = Duo2faApi.GetUsers();
                foreach (KeyValuePair<string, DuoUser> t in users)
                {
                    if (String.Equals(t.Value.UserName, operatorToEnrol.UserName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        u = t.Value;
                        break;
                    }
                }

                // With no match the exception is logged and the method returns, so duoUserId stays
                // null and no phone is created or linked.
                if (u == null)
                {
                    IXLAVO.Logging.Log.WriteException(LogLevel.Error, createUserException, TS.Translate("Failed to create or get User for Two Step Authentication"));
                    return;
                }

            }
                duoUserId = u.DuoUserId;

            try
            {
                Dictionary<string, string> p = new Dictionary<string, string>();
                // The platform comes from the selected item's value, e.g. "google android" for the
                // second entry; the number is added only when the text box is not empty.
                p["type"] = "mobile";
                if (imageComboBoxEditPhoneType.SelectedItem is DevExpress.XtraEditors.Controls.ImageComboBoxItem platform)
                {
                    p.Add("platform", platform.Value.ToString());
                }

                if (!string.IsNullOrEmpty(txtPhoneNumber.Text))
                {
                    p.Add("number", txtPhoneNumber.Text);
                }

                Dictionary<string, object> rj = duoAdminApi.JSONApiCall<Dictionary<string, object>>("POST", "/admin/v1/phones", p);

                // A response without phone_id returns early, leaving duoPhoneId unset and skipping
                // the link step.
                if (!rj.ContainsKey("phone_id")) { return; }

                duoPhoneId = rj["phone_id"].ToString();
            }
            catch (Exception createPhoneException)
            {
                // Falls back to the phone already held on the user object, refreshed through
                // GetPhoneOfUser when one exists. An error from that refresh is ignored and the
                // held phone is kept; with no phone at all, the original error is logged.
                DuoAuthenDevice ph = u.Phone;
                if (ph != null)
                {
                    try
                    {
                        ph = Duo2faApi.GetPhoneOfUser(duoUserId);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (ph != null)
                {
                    duoPhoneId = ph.DuoPhoneId;
                }
                else
                {
                    IXLAVO.Logging.Log.WriteException(LogLevel.Error, createPhoneException, TS.Translate("Failed to create or get Phone for Two Step Authentication"));
                }
            }

            try
            {
                // Attaches the phone to the user; a failure is only logged, so loading continues
                // to the QR step.
                duoAdminApi.JSONApiCall<Object>("POST", "/admin/v1/users/" + duoUserId + "/phones", new Dictionary<string, string>() { { "phone_id", duoPhoneId } });
            }
            catch (Exception linkException)
            {
                IXLAVO.Logging.Log.WriteException(LogLevel.Error, linkException, TS.Translate("Failed to link User to Phone for Two Step Authentication"));
            }
        }

        /// <summary>
        /// Looks the user up again to find its current phone; a null user means nothing is removed.
        /// The unlink, the phone delete and the user delete share one try, so a failure in any of
        /// them is logged and the steps after it are skipped.
        /// </summary>
        private void RemoveDuoUser()
        {
            DuoUser u= Duo2faApi.GetUser(duoUserId);
            if (u != null)
            {
                try
                {

                    if (u.Phone != null)
                    {
                        // The phone is detached from the user before it is deleted, and the user
                        // itself is deleted last.
                        duoAdminApi.JSONApiCall<Dictionary<string, object>>("DELETE", "/admin/v1/users/" + u.DuoUserId + "/phones/" + u.Phone.DuoPhoneId, new Dictionary<string, string>());
                        duoAdminApi.JSONApiCall<Dictionary<string, object>>("DELETE", "/admin/v1/phones/" + u.Phone.DuoPhoneId, new Dictionary<string, string>());
                    }
                    Duo2faApi.DeleteUser(duoUserId);
                }
                catch(Exception removeException)
                {
                    IXLAVO.Logging.Log.WriteException(LogLevel.Error, removeException, TS.Translate("Failed to remove User to Phone for Two Step Authentication"));
                }
            }
        }

        /// <summary>
        /// Asks Duo for an activation URL for duoPhoneId and renders it as a QR image. If the
        /// request fails, rj stays the empty dictionary, the key check returns early and the
        /// previous image stays shown.
        /// </summary>
        private void ShowActivationQRCode()
        {
            Dictionary<string, object> rj = new Dictionary<string, object>();
            try
            {
                // Requests that the activation URL stay valid for 86400 seconds, which is one day.
                rj = duoAdminApi.JSONApiCall<Dictionary<string, object>>("POST", "/admin/v1/phones/" + duoPhoneId + "/activation_url", new Dictionary<string, string>() { { "valid_secs", "86400" } });
            }
            catch (Exception activationException)
            {
                IXLAVO.Logging.Log.WriteException(LogLevel.Error, activationException, TS.Translate("Failed to get barcode for Two Step Authentication"));
            }
            // Both keys are required, even though only activation_url is encoded.
            if (!rj.ContainsKey("activation_barcode") || !rj.ContainsKey("activation_url"))
            {
                return;
            }

            string activationUrl = rj["activation_url"].ToString();

            // Replaces the picture editor's default right-click menu with an empty one.
            imgQRCode.Properties.ContextMenuStrip = new ContextMenuStrip();

            string qrCodeText = activationUrl;

            // The QR is rendered at 256 by 256 pixels with automatic module sizing and no caption
            // text, and Byte compaction encodes the URL characters as raw bytes; the picture
            // editor then zooms the image to fit.
            BarCodeControl b = new DevExpress.XtraEditors.BarCodeControl() { Size = new System.Drawing.Size(256, 256) };

            QRCodeGenerator symbology = new QRCodeGenerator();
            symbology.CompactionMode = QRCodeCompactionMode.Byte;

            b.Symbology = symbology;
            b.AutoModule = true;
            b.ShowText = false;
            b.Text = qrCodeText;
            Image image2 = b.ExportToImage();

            imgQRCode.Image = image2;
        }
        /// <summary>
        /// Sends the newly chosen platform to the existing phone, then requests a fresh activation
        /// QR for it. The handler does nothing while no phone exists, and a failure in either call
        /// is logged without a message box.
        /// </summary>
        private void imageComboBoxEditPhoneType_EditValueChanged(System.Object sender, System.EventArgs e)
        {
            Dictionary<string, string> p = new Dictionary<string, string>();

            if (imageComboBoxEditPhoneType.SelectedItem is DevExpress.XtraEditors.Controls.ImageComboBoxItem platform)
            {
                p.Add("platform", platform.Value.ToString());
            }

            if (duoPhoneId != null)
            {
                try
                {
                    duoAdminApi.JSONApiCall<Dictionary<string, object>>("POST", "/admin/v1/phones/" + duoPhoneId, p);

                    ShowActivationQRCode();
               
                }
                catch (Exception platformException)
                {
                    IXLAVO.Logging.Log.WriteException(LogLevel.Error, platformException, TS.Translate("Failed to get Barcode for Two Step Authentication"));
                }
            }
        }

        private void btnSendSms_Click(System.Object sender, System.EventArgs e)
        {
            // Strips separators from the masked text, e.g. "+(61) 412-345-678" becomes
            // "+61412345678".
            string phoneNumber = NormalisePhoneNumber(txtPhoneNumber.Text);

            Dictionary<string, string> p = new Dictionary<string, string>() { { "number", phoneNumber } };
            try
            {
                // The number is stored on the phone first; if that call throws, the activation SMS
                // is not sent, and the user sees the error and can retry.
                duoAdminApi.JSONApiCall<Dictionary<string, object>>("POST", "/admin/v1/phones/" + duoPhoneId, p);

                duoAdminApi.JSONApiCall<Dictionary<string, object>>("POST", "/admin/v1/phones/" + duoPhoneId + "/send_sms_activation", new Dictionary<string, string>());
            }
            catch(Exception smsException)
            {
                MessageBox.Show(TS.TranslateFS("Failed to Send SMS. Please check Phone Number Format and try again.\r\n{0}",  smsException.Message), "Two-Factor Authentication Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                IXLAVO.Logging.Log.WriteException(LogLevel.Error, smsException, TS.Translate("Failed to get Send SMS for Two Step Authentication"));
            }
        }

        /// <summary>
        /// Returns the input with every space, parenthesis and hyphen removed, keeping all other
        /// characters, including '+', in order. An empty string returns empty, and a null argument
        /// throws when its Length is read.
        /// </summary>
        public static string NormalisePhoneNumber(string phoneNumber)
        {
            HashSet<char> separators = new HashSet<char>(" ()-");

            StringBuilder result = new StringBuilder(phoneNumber.Length);
            foreach (char ch in phoneNumber)
            {
                if (!separators.Contains(ch))
                {
                    result.Append(ch);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Disposes the components the form owns, then the base form.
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
        /// Builds and positions the controls. It also wires the Load handler, makes OK the Accept
        /// button and Cancel the Cancel button so Escape triggers Cancel, hides the control box,
        /// and masks the phone box as "+(99) 000-000-000".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.imageComboBoxEditPhoneType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.txtPhoneNumber = new DevExpress.XtraEditors.TextEdit();
            this.imgQRCode = new DevExpress.XtraEditors.PictureEdit();
            this.btnSendSms = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroupRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemOK = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPhoneType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditPhoneType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhoneNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgQRCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPhoneType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(3082, 146, 650, 400);
            this.layoutControl1.Controls.Add(this.imageComboBoxEditPhoneType);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.btnOK);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Controls.Add(this.txtPhoneNumber);
            this.layoutControl1.Controls.Add(this.imgQRCode);
            this.layoutControl1.Controls.Add(this.btnSendSms);
            this.layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroupRoot;
            this.layoutControl1.Size = new System.Drawing.Size(409, 485);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // imageComboBoxEditPhoneType
            // 
            this.imageComboBoxEditPhoneType.Location = new System.Drawing.Point(163, 198);
            this.imageComboBoxEditPhoneType.Name = "imageComboBoxEditPhoneType";
            this.imageComboBoxEditPhoneType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageComboBoxEditPhoneType.Size = new System.Drawing.Size(222, 20);
            this.imageComboBoxEditPhoneType.StyleController = this.layoutControl1;
            this.imageComboBoxEditPhoneType.TabIndex = 16;
            this.imageComboBoxEditPhoneType.EditValueChanged += new System.EventHandler(this.imageComboBoxEditPhoneType_EditValueChanged);
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(385, 78);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = TS.Translate("Enter Phone Number including country code to send details on how to setup the Duo app. \r\nor\r\nSelect Phone Type then Scan QR Code in the Duo Mobile Application.\r\n\r\nSelect OK to enroll");
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(232, 438);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(66, 23);
            this.btnOK.StyleController = this.layoutControl1;
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(319, 438);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(66, 23);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtPhoneNumber
            // 
            this.txtPhoneNumber.Location = new System.Drawing.Point(163, 127);
            this.txtPhoneNumber.Name = "txtPhoneNumber";
            this.txtPhoneNumber.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.SimpleMaskManager));
            this.txtPhoneNumber.Properties.MaskSettings.Set("MaskManagerSignature", "ignoreMaskBlank=True");
            this.txtPhoneNumber.Properties.MaskSettings.Set("mask", "+(99) 000-000-000");
            this.txtPhoneNumber.Properties.UseMaskAsDisplayFormat = true;
            this.txtPhoneNumber.Size = new System.Drawing.Size(144, 20);
            this.txtPhoneNumber.StyleController = this.layoutControl1;
            this.txtPhoneNumber.TabIndex = 14;
            txtPhoneNumber.ToolTip = "Include Country Code";
            // 
            // imgQRCode
            // 
            this.imgQRCode.Location = new System.Drawing.Point(163, 222);
            this.imgQRCode.Name = "imgQRCode";
            this.imgQRCode.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.imgQRCode.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.imgQRCode.Size = new System.Drawing.Size(222, 167);
            this.imgQRCode.StyleController = this.layoutControl1;
            this.imgQRCode.TabIndex = 4;
            // 
            // btnSendSms
            // 
            this.btnSendSms.Location = new System.Drawing.Point(311, 127);
            this.btnSendSms.Name = "btnSendSms";
            this.btnSendSms.Size = new System.Drawing.Size(74, 22);
            this.btnSendSms.StyleController = this.layoutControl1;
            this.btnSendSms.TabIndex = 17;
            this.btnSendSms.Text = TS.Translate("Send SMS");
            this.btnSendSms.Click += new System.EventHandler(this.btnSendSms_Click);
            // 
            // Root
            // 
            this.layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupRoot.GroupBordersVisible = false;
            this.layoutControlGroupRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlGroup4,
            this.rootGroup,
            this.layoutControlGroup3});
            this.layoutControlGroupRoot.Name = "Root";
            this.layoutControlGroupRoot.Size = new System.Drawing.Size(409, 485);
            this.layoutControlGroupRoot.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.labelControl1;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(389, 82);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemCancel,
            this.emptySpaceItem1,
            this.layoutControlItemOK,
            this.emptySpaceItem2});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 393);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(389, 72);
            this.layoutControlGroup4.Text = TS.Translate("Enrolment");
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.Control = this.btnCancel;
            this.layoutControlItemCancel.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemCancel.CustomizationFormText = TS.Translate("layoutControlItem2");
            this.layoutControlItemCancel.Location = new System.Drawing.Point(295, 0);
            this.layoutControlItemCancel.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancel.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancel.Name = "layoutControlItem3";
            this.layoutControlItemCancel.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemCancel.Text = TS.Translate("layoutControlItem2");
            this.layoutControlItemCancel.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = TS.Translate("emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(278, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(17, 27);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemOK
            // 
            this.layoutControlItemOK.Control = this.btnOK;
            this.layoutControlItemOK.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemOK.CustomizationFormText = TS.Translate("layoutControlItem1");
            this.layoutControlItemOK.Location = new System.Drawing.Point(208, 0);
            this.layoutControlItemOK.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.Name = "layoutControlItem2";
            this.layoutControlItemOK.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemOK.Text = TS.Translate("layoutControlItem1");
            this.layoutControlItemOK.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemOK.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOK.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = TS.Translate("emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(208, 27);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // rootGroup
            // 
            this.rootGroup.CustomizationFormText = TS.Translate("QR Code");
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItemPhoneType});
            this.rootGroup.Location = new System.Drawing.Point(0, 153);
            this.rootGroup.Name = "layoutControlGroup5";
            this.rootGroup.OptionsItemText.TextToControlDistance = 3;
            this.rootGroup.Size = new System.Drawing.Size(389, 240);
            this.rootGroup.Text = TS.Translate("QR Code");
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.imgQRCode;
            this.layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem6.CustomizationFormText = TS.Translate("QR Code");
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(365, 171);
            this.layoutControlItem6.Text = TS.Translate("QR Code");
            this.layoutControlItem6.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItemPhoneType
            // 
            this.layoutControlItemPhoneType.Control = this.imageComboBoxEditPhoneType;
            this.layoutControlItemPhoneType.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemPhoneType.Name = "layoutControlItemPhoneType";
            this.layoutControlItemPhoneType.Size = new System.Drawing.Size(365, 24);
            this.layoutControlItemPhoneType.Text = TS.Translate("Phone Platform (Required)");
            this.layoutControlItemPhoneType.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem4});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 82);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(389, 71);
            this.layoutControlGroup3.Text = TS.Translate("Send Code (Optional)");
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.txtPhoneNumber;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(287, 26);
            this.layoutControlItem1.Text = TS.Translate("Phone Number");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnSendSms;
            this.layoutControlItem4.Location = new System.Drawing.Point(287, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(78, 26);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // frmEnrol2FADuo
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(409, 485);
            this.ControlBox = false;
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEnrol2FADuo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = TS.Translate("Two-Factor Authentication Enrolment");
            this.Load += new System.EventHandler(this.frmEnrol2FADuo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditPhoneType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhoneNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgQRCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPhoneType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRoot;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOK;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraEditors.TextEdit txtPhoneNumber;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.PictureEdit imgQRCode;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditPhoneType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPhoneType;
        private DevExpress.XtraEditors.SimpleButton btnSendSms;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

    }
}
