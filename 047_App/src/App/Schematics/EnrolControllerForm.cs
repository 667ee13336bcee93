/*
 * Shows a dialog that enrols one discovered controller. The caller passes a Controller data
 * object, the DiscoveredController it came from and a discovery context. The form binds its
 * editors to the Controller and fills the IP fields from the discovery data. The Enrol button
 * builds a connection request, caches the Controller and its state with the client data services,
 * and sends the request through the context. The context's progress events then drive
 * SetEnrollmentStatus, which keeps the icon, spinner and button in step with the enrolment state.
 */
namespace App.Schematics
{
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraBars.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Filtering;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Registrator;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Controllers;
    using IXLAVO.Integriti.DbObjects.Messages;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.Util;
    using System;
    using System.Drawing;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class EnrolControllerForm : XtraForm
    {
        private Controller m_Controller;
        private DiscoveredController m_DiscoveredController;
        private IControllerDiscoveryContext m_DiscoveryContext;
        /// <summary>
        /// Starts at NotEnrolled. This matches the constructor's first status call, so that call
        /// only sets the message text.
        /// </summary>
        private EnrolmentProgressEventArgs.EnrollState m_Status = EnrolmentProgressEventArgs.EnrollState.NotEnrolled;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl m_layout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private EditController m_editConroller;
        private DevExpress.XtraLayout.LayoutControlGroup grpControllerConfiguration;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutEditController;
        private Panel pnlEnrollment;
        private DevExpress.XtraLayout.LayoutControlGroup grpEnrollment;
        private DevExpress.XtraLayout.LayoutControlItem layoutEnrollment;
        private TextEdit m_txtServerIP;
        private TextEdit m_txtControllerIP;
        private DevExpress.XtraLayout.LayoutControlGroup grpConnectionConfiguration;
        private DevExpress.XtraLayout.LayoutControlItem layoutControllerIP;
        private DevExpress.XtraLayout.LayoutControlItem layoutServerIP;
        private EnrollingAnimation m_enrollingAnimation;
        private LabelControl m_txtEnrollmentStatus;
        private LabelControl lblEnrollmentStatus;
        private SimpleButton btnEnrolServerWins;
        private Label m_lblStatusImage;
        private SimpleButton btnShowAdvanced;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        private TextEdit txtSerial;
        private TextEdit txtName;
        private System.Windows.Forms.BindingSource controllerBindingSource;
        private ImageComboBoxEdit cboConflictRule;
        private LabelControl labelControl3;

        /// <summary>
        /// Runs the designer setup first. It then opens the form slightly larger than MinimumSize:
        /// 570x460 becomes 575x465. That size leaves the hidden advanced groups out of the initial
        /// view.
        /// </summary>
        public EnrolControllerForm()
        {
            this.InitializeComponent();
            this.Icon = System.Drawing.Icon.FromHandle(ImageResources.DBEdit_Hardware_Generic_16x16.GetHicon());
            System.Drawing.Size size = base.MinimumSize;
            size.Height += 5;
            size.Width += 5;
            base.Size = size;
        }

        /// <summary>
        /// Chains to the parameterless constructor so every control exists before the fields and
        /// bindings are assigned here.
        /// </summary>
        public EnrolControllerForm(Controller controller, DiscoveredController discoveredController, IControllerDiscoveryContext discoveryContext) : this()
        {
            this.m_Controller = controller;
            this.m_DiscoveredController = discoveredController;
            this.m_DiscoveryContext = discoveryContext;
            // The grid editor and the binding source share the same Controller instance. Edits in
            // txtName, txtSerial and cboConflictRule write into m_Controller through the designer
            // bindings.
            m_editConroller.DataSource = m_Controller;
            // Fills the combo with the enum values before the binding source gets its data. The
            // bound ConflictResolutionMode then has a matching item to select.
            ActionHelpers.PopulateEnumItems(
                cboConflictRule, typeof(Controller.ConflictResolutionModes));
            controllerBindingSource.DataSource = m_Controller;
            this.m_txtControllerIP.Text = discoveredController.ControllerPublicIP.ToString();
            this.m_txtServerIP.Text = discoveredController.ServerPublicIP.ToString();
            this.Text = TS.TranslateFS("Enrol New Controller ({0})", new object[] { discoveredController.SerialNumber });

            // Removed again in the FormClosed handler, so the context stops calling into a closed
            // form.
            this.m_DiscoveryContext.EnrolmentProgress += new EventHandler<EnrolmentProgressEventArgs>(this.m_DiscoveryContext_eventEnrolmentProgress);
            this.SetEnrollmentStatus(EnrolmentProgressEventArgs.EnrollState.NotEnrolled, TS.Translate("Not Enrolled\r\n\r\nPress the \"Enrol\" button below to attempt to connect to this controller."));
        }

        /// <summary>
        /// Only a change of state rebuilds the visuals. A repeated state only replaces the message
        /// text. Only NotEnrolled and EnrollmentFailed re-enable the Enrol button, which allows a
        /// retry after a failure.
        /// </summary>
        private void SetEnrollmentStatus(EnrolmentProgressEventArgs.EnrollState state, string message)
        {
            if (this.m_Status != state)
            {
                bool enabled = false;
                this.m_Status = state;
                switch (state)
                {
                    case EnrolmentProgressEventArgs.EnrollState.NotEnrolled:
                        this.m_enrollingAnimation.Visible = false;
                        m_enrollingAnimation.IsActive = false;
                        m_lblStatusImage.Image = ImageResources.DBEdit_Enrollment_NotEnrolled_48x48;
                        m_lblStatusImage.Visible = true;
                        enabled = true;
                        break;

                    case EnrolmentProgressEventArgs.EnrollState.Enrolling:
                        this.m_enrollingAnimation.Visible = true;
                        m_enrollingAnimation.IsActive = true;
                        m_lblStatusImage.Visible = false;
                        enabled = false;
                        break;

                    case EnrolmentProgressEventArgs.EnrollState.EnrollmentFailed:
                        this.m_enrollingAnimation.Visible = false;
                        m_enrollingAnimation.IsActive = false;
                        m_lblStatusImage.Image = ImageResources.DBEdit_Enrollment_Failed_48x48;
                        m_lblStatusImage.Visible = true;
                        enabled = true;
                        break;

                    case EnrolmentProgressEventArgs.EnrollState.Enrolled:
                        this.m_enrollingAnimation.Visible = false;
                        m_enrollingAnimation.IsActive = false;
                        m_lblStatusImage.Image = ImageResources.DBEdit_Enrollment_Enrolled_48X48;
                        m_lblStatusImage.Visible = true;
                        enabled = false;
                        // Because the object is enrolled we never expect any changes, also changes to these values
                        // do not do anything, so disable them so we don't confuse users.
                        this.txtName.Enabled = false;
                        this.txtSerial.Enabled = false;
                        this.cboConflictRule.Enabled = false;
                        break;
                }
                // Enrolling and Enrolled leave the button disabled, so a second request cannot be
                // sent while one is pending or after success.
                this.btnEnrolServerWins.Enabled = enabled;
            }
            // Runs for every call, including those where the state did not change, so progress
            // descriptions still reach the screen.
            this.m_txtEnrollmentStatus.Text = message;
        }

        private void btnEnrolServerWins_Click(object sender, EventArgs e)
        {
            this.AttemptEnrollment();
        }

        /// <summary>
        /// Builds and sends the connection request. The controller and its state are written to the
        /// client cache before the request is sent, so the client has both objects when progress
        /// arrives. Text that IPAddress cannot parse is reported and nothing is sent; the edit masks
        /// limit input to dotted quads with each part 0-255, but a partly typed value can still
        /// fail here.
        /// </summary>
        private void AttemptEnrollment()
        {
            ActionHelpers.ResetActiveControl(this);

            IPAddress serverIP, controllerIP;
            // Both addresses must parse. The || stops at the first failure and shows the same
            // warning either way.
            if (!IPAddress.TryParse(this.m_txtServerIP.Text, out serverIP) || !IPAddress.TryParse(this.m_txtControllerIP.Text, out controllerIP))
            {
                XtraMessageBox.Show(this, TS.Translate("Please enter a complete Controller IP and Server IP address."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Ethernet is the only path used. The same value goes into both the request and the
            // ControllerState.
            Controller.ConnectionTypes path = Controller.ConnectionTypes.Ethernet;

			MsgConnectRequest item = new MsgConnectRequest();
            item.Path = path;
            item.ServerID = this.m_DiscoveredController.ServerID;
            item.ServerIPAddress = serverIP.ToString();
                      
            item.ControllerIPAddress = controllerIP.ToString();

			// These assignments overwrite any serial number typed into txtSerial with the
			// discovered one before the entity is saved.
			this.m_Controller.Site = NavigationState.Instance.FocussedSite;
            this.m_Controller.FirmwareVersionFormatted = this.m_DiscoveredController.Version;
            this.m_Controller.SerialNumber = this.m_DiscoveredController.SerialNumber;

            // Ensure that the Controller data object is in the client data cache.
            ClientContext.ClientSession.DataServices.SaveEntity(this.m_Controller);

            // Load or Create the ControllerState Object
            ControllerState controllerState = ClientContext.ClientSession.DataServices.GetObjectById<ControllerState>(m_Controller.ID);
            // Reuses an existing state with the controller's ID when there is one; otherwise it
            // creates a new state from the controller.
            if (controllerState == null)
                controllerState = new ControllerState(this.m_Controller);

            // Setup the initial state
            controllerState.CurrentConnectionType = path;
            controllerState.CurrentAddress = m_DiscoveredController.ControllerPublicIP.ToString();

            // Cache for the client to load in its state.
            ClientContext.ClientSession.DataServices.SaveEntity(controllerState);


            // Needed to identify the Controller to delete if it fails to connect
            item.ControllerID = this.m_Controller.ID;
            item.ControllerSerialNumber = this.m_Controller.SerialNumber;
            // Optional
            item.ControllerName = txtName.Text;

            // The status is set to Enrolling before the send, so the button is already disabled if
            // progress arrives quickly.
            this.SetEnrollmentStatus(EnrolmentProgressEventArgs.EnrollState.Enrolling, TS.Translate("Attempting to contact Controller"));
            m_DiscoveryContext.SendConnectionRequest(item);
        }

        /// <summary>
        /// Progress may be raised off the UI thread. BeginInvoke queues this same method on the
        /// form's thread, where InvokeRequired is false, and the call does not block the sender.
        /// </summary>
        private void m_DiscoveryContext_eventEnrolmentProgress(object sender, EnrolmentProgressEventArgs e)
        {
            if (this.InvokeRequired)
            {
                base.BeginInvoke(new System.EventHandler<EnrolmentProgressEventArgs>(
                    m_DiscoveryContext_eventEnrolmentProgress), new object[] { sender, e });
            }
            else
                this.SetEnrollmentStatus(e.State, e.Description);
        }

        private void m_DiscoveryContext_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new delegate for the same target and method compares equal, so this removes the
            // handler added in the constructor.
            this.m_DiscoveryContext.EnrolmentProgress -= new EventHandler<EnrolmentProgressEventArgs>(this.m_DiscoveryContext_eventEnrolmentProgress);
        }

        /// <summary>
        /// Reveals the controller grid and the IP fields, then hides the button so this runs only
        /// once. Raising MinimumSize to 900x550 makes the form grow to fit the wider layout.
        /// Suspending the layout batches these changes into one re-layout.
        /// </summary>
        private void ShowAdvanced(object sender, EventArgs e)
        {
            this.m_layout.SuspendLayout();
            this.grpControllerConfiguration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.grpConnectionConfiguration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.btnShowAdvanced.Visible = false;
            this.MinimumSize = new System.Drawing.Size(900, 550);
            this.m_editConroller.BestFitGrid();
            this.m_layout.ResumeLayout();
        }

        private void frmEnrollController_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the form's Shown event, so the name is selected and focused once the form is
        /// visible.
        /// </summary>
        private void txtName_Shown(object sender, EventArgs e)
        {
            this.txtName.SelectAll();
            this.txtName.Focus();
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then defers to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. The enrollment panel sits in the left group. The controller grid
        /// on the right and the IP fields below start as OnlyInCustomization, which keeps them
        /// hidden until ShowAdvanced sets them to Always. txtName, txtSerial and cboConflictRule
        /// bind EditValue to Name, SerialNumber and ConflictResolutionMode through
        /// controllerBindingSource.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_layout = new DevExpress.XtraLayout.LayoutControl();
            this.m_txtServerIP = new DevExpress.XtraEditors.TextEdit();
            this.m_txtControllerIP = new DevExpress.XtraEditors.TextEdit();
            this.pnlEnrollment = new System.Windows.Forms.Panel();
            this.btnShowAdvanced = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtSerial = new DevExpress.XtraEditors.TextEdit();
            this.controllerBindingSource = new System.Windows.Forms.BindingSource();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.cboConflictRule = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.m_txtEnrollmentStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblEnrollmentStatus = new DevExpress.XtraEditors.LabelControl();
            this.btnEnrolServerWins = new DevExpress.XtraEditors.SimpleButton();
            this.m_lblStatusImage = new System.Windows.Forms.Label();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.grpEnrollment = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutEnrollment = new DevExpress.XtraLayout.LayoutControlItem();
            this.grpControllerConfiguration = new DevExpress.XtraLayout.LayoutControlGroup();
            this.grpConnectionConfiguration = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControllerIP = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutServerIP = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_editConroller = new EditController();
            this.m_enrollingAnimation = new EnrollingAnimation();
            this.m_layoutEditController = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtServerIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtControllerIP.Properties)).BeginInit();
            this.pnlEnrollment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSerial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.controllerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboConflictRule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEnrollment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEnrollment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpControllerConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpConnectionConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControllerIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutServerIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutEditController)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add(this.m_txtServerIP);
            this.m_layout.Controls.Add(this.m_txtControllerIP);
            this.m_layout.Controls.Add(this.m_editConroller);
            this.m_layout.Controls.Add(this.pnlEnrollment);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1092, 399, 462, 578);
            this.m_layout.Root = this.layoutControlGroup1;
            this.m_layout.Size = new System.Drawing.Size(897, 534);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // m_txtServerIP
            // 
            this.m_txtServerIP.Location = new System.Drawing.Point(77, 500);
            this.m_txtServerIP.Name = "m_txtServerIP";
            this.m_txtServerIP.Properties.Mask.EditMask = "(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))";
            this.m_txtServerIP.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.m_txtServerIP.Size = new System.Drawing.Size(392, 20);
            this.m_txtServerIP.StyleController = this.m_layout;
            this.m_txtServerIP.TabIndex = 7;
            // 
            // m_txtControllerIP
            // 
            this.m_txtControllerIP.Location = new System.Drawing.Point(77, 476);
            this.m_txtControllerIP.Name = "m_txtControllerIP";
            this.m_txtControllerIP.Properties.Mask.EditMask = "(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))";
            this.m_txtControllerIP.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.m_txtControllerIP.Size = new System.Drawing.Size(392, 20);
            this.m_txtControllerIP.StyleController = this.m_layout;
            this.m_txtControllerIP.TabIndex = 6;
            // 
            // pnlEnrollment
            // 
            this.pnlEnrollment.Controls.Add(this.btnShowAdvanced);
            this.pnlEnrollment.Controls.Add(this.labelControl2);
            this.pnlEnrollment.Controls.Add(this.labelControl1);
            this.pnlEnrollment.Controls.Add(this.txtSerial);
            this.pnlEnrollment.Controls.Add(this.txtName);
            this.pnlEnrollment.Controls.Add(this.cboConflictRule);
            this.pnlEnrollment.Controls.Add(this.labelControl3);
            this.pnlEnrollment.Controls.Add(this.m_txtEnrollmentStatus);
            this.pnlEnrollment.Controls.Add(this.lblEnrollmentStatus);
            this.pnlEnrollment.Controls.Add(this.btnEnrolServerWins);
            this.pnlEnrollment.Controls.Add(this.m_lblStatusImage);
            this.pnlEnrollment.Controls.Add(this.m_enrollingAnimation);
            this.pnlEnrollment.Location = new System.Drawing.Point(5, 23);
            this.pnlEnrollment.Name = "pnlEnrollment";
            this.pnlEnrollment.Size = new System.Drawing.Size(473, 416);
            this.pnlEnrollment.TabIndex = 5;
            // 
            // btnShowAdvanced
            // 
            this.btnShowAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnShowAdvanced.Location = new System.Drawing.Point(349, 390);
            this.btnShowAdvanced.Name = "btnShowAdvanced";
            this.btnShowAdvanced.Size = new System.Drawing.Size(121, 23);
            this.btnShowAdvanced.TabIndex = 1;
            this.btnShowAdvanced.Text = IXLAVO.Util.TS.Translate("Advanced Options >>");
            this.btnShowAdvanced.Click += new System.EventHandler(this.ShowAdvanced);
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(15, 223);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(224, 20);
            this.labelControl2.TabIndex = 21;
            this.labelControl2.Text = IXLAVO.Util.TS.Translate("Serial Number:");
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(15, 197);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(224, 20);
            this.labelControl1.TabIndex = 20;
            this.labelControl1.Text = IXLAVO.Util.TS.Translate("Name:");
            // 
            // txtSerial
            // 
            this.txtSerial.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSerial.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controllerBindingSource, "SerialNumber", true));
            this.txtSerial.Location = new System.Drawing.Point(245, 223);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(216, 20);
            this.txtSerial.TabIndex = 19;
            // 
            // controllerBindingSource
            // 
            this.controllerBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Controller);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controllerBindingSource, "Name", true));
            this.txtName.Location = new System.Drawing.Point(245, 197);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(215, 20);
            this.txtName.TabIndex = 18;
            // 
            // cboConflictRule
            // 
            this.cboConflictRule.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboConflictRule.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controllerBindingSource, "ConflictResolutionMode", true));
            this.cboConflictRule.Location = new System.Drawing.Point(384, 272);
            this.cboConflictRule.Name = "cboConflictRule";
            this.cboConflictRule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboConflictRule.Size = new System.Drawing.Size(76, 20);
            this.cboConflictRule.TabIndex = 17;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(16, 261);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(362, 41);
            this.labelControl3.TabIndex = 16;
            this.labelControl3.Text = IXLAVO.Util.TS.Translate("What should happen if global entities clash during enrollment?");
            // 
            // m_txtEnrollmentStatus
            // 
            this.m_txtEnrollmentStatus.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtEnrollmentStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.m_txtEnrollmentStatus.Appearance.Options.UseFont = true;
            this.m_txtEnrollmentStatus.Appearance.Options.UseTextOptions = true;
            this.m_txtEnrollmentStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_txtEnrollmentStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.m_txtEnrollmentStatus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.m_txtEnrollmentStatus.AutoEllipsis = true;
            this.m_txtEnrollmentStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.m_txtEnrollmentStatus.Location = new System.Drawing.Point(13, 110);
            this.m_txtEnrollmentStatus.Name = "m_txtEnrollmentStatus";
            this.m_txtEnrollmentStatus.Size = new System.Drawing.Size(449, 85);
            this.m_txtEnrollmentStatus.TabIndex = 7;
            this.m_txtEnrollmentStatus.Text = IXLAVO.Util.TS.Translate("Not Enrolled\r\n\r\nPress the \"Enrol\" button below to attempt to connect to this controller." +
                    "");
            // 
            // lblEnrollmentStatus
            // 
            this.lblEnrollmentStatus.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEnrollmentStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lblEnrollmentStatus.Appearance.Options.UseFont = true;
            this.lblEnrollmentStatus.Appearance.Options.UseTextOptions = true;
            this.lblEnrollmentStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblEnrollmentStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblEnrollmentStatus.Location = new System.Drawing.Point(13, 87);
            this.lblEnrollmentStatus.Name = "lblEnrollmentStatus";
            this.lblEnrollmentStatus.Size = new System.Drawing.Size(449, 13);
            this.lblEnrollmentStatus.TabIndex = 5;
            this.lblEnrollmentStatus.Text = IXLAVO.Util.TS.Translate("Enrollment Status\r\n");
            // 
            // btnEnrolServerWins
            // 
            this.btnEnrolServerWins.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top));
            this.btnEnrolServerWins.ImageOptions.Image = ImageResources.DBEdit_OK_16x16;
            this.btnEnrolServerWins.Location = new System.Drawing.Point(160, 325);
            this.btnEnrolServerWins.Name = "btnEnrolServerWins";
            this.btnEnrolServerWins.Size = new System.Drawing.Size(163, 49);
            this.btnEnrolServerWins.TabIndex = 2;
            this.btnEnrolServerWins.Text = IXLAVO.Util.TS.Translate("Enrol\r\n Controller");
            this.btnEnrolServerWins.Click += new System.EventHandler(this.btnEnrolServerWins_Click);
            // 
            // m_lblStatusImage
            // 
            this.m_lblStatusImage.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblStatusImage.Image = ImageResources.DBEdit_Enrollment_NotEnrolled_48x48;
            this.m_lblStatusImage.Location = new System.Drawing.Point(12, 15);
            this.m_lblStatusImage.Name = "m_lblStatusImage";
            this.m_lblStatusImage.Size = new System.Drawing.Size(448, 48);
            this.m_lblStatusImage.TabIndex = 8;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutRoot");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.grpEnrollment,
            this.grpControllerConfiguration,
            this.grpConnectionConfiguration});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(897, 534);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // grpEnrollment
            // 
            this.grpEnrollment.CustomizationFormText = IXLAVO.Util.TS.Translate("Enrollment");
            this.grpEnrollment.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutEnrollment});
            this.grpEnrollment.Location = new System.Drawing.Point(0, 0);
            this.grpEnrollment.Name = "grpEnrollment";
            this.grpEnrollment.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.grpEnrollment.Size = new System.Drawing.Size(483, 444);
            this.grpEnrollment.Text = IXLAVO.Util.TS.Translate("Enrollment");
            // 
            // layoutEnrollment
            // 
            this.layoutEnrollment.Control = this.pnlEnrollment;
            this.layoutEnrollment.CustomizationFormText = IXLAVO.Util.TS.Translate("Enrollment");
            this.layoutEnrollment.Location = new System.Drawing.Point(0, 0);
            this.layoutEnrollment.MinSize = new System.Drawing.Size(104, 24);
            this.layoutEnrollment.Name = "layoutEnrollment";
            this.layoutEnrollment.Size = new System.Drawing.Size(477, 420);
            this.layoutEnrollment.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutEnrollment.Text = IXLAVO.Util.TS.Translate("Enrollment");
            this.layoutEnrollment.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutEnrollment.TextSize = new System.Drawing.Size(0, 0);
            this.layoutEnrollment.TextVisible = false;
            // 
            // grpControllerConfiguration
            // 
            this.grpControllerConfiguration.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
            this.grpControllerConfiguration.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutEditController});
            this.grpControllerConfiguration.Location = new System.Drawing.Point(483, 0);
            this.grpControllerConfiguration.Name = "grpControllerConfiguration";
            this.grpControllerConfiguration.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.grpControllerConfiguration.Size = new System.Drawing.Size(414, 534);
            this.grpControllerConfiguration.Text = IXLAVO.Util.TS.Translate("Controller Configuration");
            this.grpControllerConfiguration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // grpConnectionConfiguration
            // 
            this.grpConnectionConfiguration.CustomizationFormText = IXLAVO.Util.TS.Translate("Connection Configuration");
            this.grpConnectionConfiguration.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControllerIP,
            this.layoutServerIP});
            this.grpConnectionConfiguration.Location = new System.Drawing.Point(0, 444);
            this.grpConnectionConfiguration.Name = "grpConnectionConfiguration";
            this.grpConnectionConfiguration.Size = new System.Drawing.Size(483, 90);
            this.grpConnectionConfiguration.Text = IXLAVO.Util.TS.Translate("Connection Configuration");
            this.grpConnectionConfiguration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // layoutControllerIP
            // 
            this.layoutControllerIP.Control = this.m_txtControllerIP;
            this.layoutControllerIP.CustomizationFormText = IXLAVO.Util.TS.Translate("Controller IP");
            this.layoutControllerIP.Location = new System.Drawing.Point(0, 0);
            this.layoutControllerIP.Name = "layoutControllerIP";
            this.layoutControllerIP.Size = new System.Drawing.Size(459, 24);
            this.layoutControllerIP.Text = IXLAVO.Util.TS.Translate("Controller IP");
            this.layoutControllerIP.TextSize = new System.Drawing.Size(60, 13);
            // 
            // layoutServerIP
            // 
            this.layoutServerIP.Control = this.m_txtServerIP;
            this.layoutServerIP.CustomizationFormText = IXLAVO.Util.TS.Translate("Server IP");
            this.layoutServerIP.Location = new System.Drawing.Point(0, 24);
            this.layoutServerIP.Name = "layoutServerIP";
            this.layoutServerIP.Size = new System.Drawing.Size(459, 24);
            this.layoutServerIP.Text = IXLAVO.Util.TS.Translate("Server IP");
            this.layoutServerIP.TextSize = new System.Drawing.Size(60, 13);
            // 
            // m_editConroller
            // 
            this.m_editConroller.HighLighting = null;
            this.m_editConroller.Location = new System.Drawing.Point(488, 23);
            this.m_editConroller.Name = "m_editConroller";
            this.m_editConroller.Size = new System.Drawing.Size(404, 506);
            this.m_editConroller.TabIndex = 4;
            // 
            // m_enrollingAnimation
            // 
            this.m_enrollingAnimation.IsActive = false;
            this.m_enrollingAnimation.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_enrollingAnimation.SpokeColor = System.Drawing.Color.Gray;
            this.m_enrollingAnimation.SpokeCount = 13;
            this.m_enrollingAnimation.Location = new System.Drawing.Point(14, 14);
            this.m_enrollingAnimation.Name = "m_enrollingAnimation";
            this.m_enrollingAnimation.SpokeThickness = 12;
            this.m_enrollingAnimation.OuterRadius = 20;
            this.m_enrollingAnimation.Radius = 70;
            this.m_enrollingAnimation.Size = new System.Drawing.Size(444, 48);
            this.m_enrollingAnimation.InnerRadius = 4;
            this.m_enrollingAnimation.TabIndex = 6;
            this.m_enrollingAnimation.Visible = false;
            // 
            // m_layoutEditController
            // 
            this.m_layoutEditController.Control = this.m_editConroller;
            this.m_layoutEditController.CustomizationFormText = IXLAVO.Util.TS.Translate("Edit Controller");
            this.m_layoutEditController.Location = new System.Drawing.Point(0, 0);
            this.m_layoutEditController.Name = "layoutEditController";
            this.m_layoutEditController.Size = new System.Drawing.Size(408, 510);
            this.m_layoutEditController.Text = IXLAVO.Util.TS.Translate("Edit Controller");
            this.m_layoutEditController.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutEditController.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutEditController.TextVisible = false;
            // 
            // frmEnrollController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(897, 534);
            this.Controls.Add(this.m_layout);
            this.MinimumSize = new System.Drawing.Size(570, 460);
            this.Name = "frmEnrollController";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Enrol Controller");
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.m_DiscoveryContext_FormClosed);
            this.Load += new System.EventHandler(this.frmEnrollController_Load);
            this.Shown += new System.EventHandler(this.txtName_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtServerIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtControllerIP.Properties)).EndInit();
            this.pnlEnrollment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSerial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.controllerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboConflictRule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEnrollment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEnrollment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpControllerConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpConnectionConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControllerIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutServerIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutEditController)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
