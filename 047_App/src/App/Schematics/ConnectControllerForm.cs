/*
 * Collects the details for connecting to a controller into one MsgConnectRequest and sends it
 * through a controller discovery context. The form's editors are bound to that request through
 * messageBindingSource, so user edits land in it directly. Code that changes the request must call
 * ResetBindings to refresh the editors. The optional controller ID constructor pre-fills the
 * request from the stored controller and its state. Progress events from the context drive the
 * Connection Status area. A single discovery form is reused: its closing is cancelled and it is
 * hidden, until this form's FormClosed sets m_bDontClose and lets it close for real.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.RPC;
using IXLAVO.Util;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout.Utils;

namespace App.Schematics
{
    public class ConnectControllerForm : XtraForm
    {
        /// <summary>
        /// Created in the constructor and released in FormClosed. It sends the connect and abort
        /// requests and raises EnrolmentProgress.
        /// </summary>
        private IControllerDiscoveryContext m_HwContext;
        /// <summary>
        /// The full list of server addresses, queried once.
        /// m_lookupControllerServer_EditValueChanged filters it per selected server.
        /// </summary>
        private List<ServerIPAddress> m_ServerIPAddressesAvailable;
        /// <summary>
        /// Created once and shown again on every Discover click. Its FormClosing handler hides it
        /// instead of letting it close.
        /// </summary>
        private DiscoverControllerForm m_frmDiscoverControllers;
        /// <summary>
        /// Set only in FormClosed, so that the discovery form's FormClosing handler stops
        /// cancelling and the form can really close.
        /// </summary>
        private bool m_bDontClose;
        /// <summary>
        /// The single request object bound to the editors. EstablishCommunication fills in the
        /// remaining fields right before sending it.
        /// </summary>
        private MsgConnectRequest m_ConnectionDetails;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.CheckEdit m_rbAuto;
        private DevExpress.XtraEditors.CheckEdit m_rbManual;
        private DevExpress.XtraEditors.TextEdit m_txtServerIPAddress;
        private DevExpress.XtraEditors.LookUpEdit m_lookupServerIPAddress;
        private DevExpress.XtraEditors.SimpleButton btnConnect;
        private System.Windows.Forms.BindingSource m_ServerIPAddressSource;
        private DevExpress.XtraEditors.LookUpEdit m_lookupControllerServer;
        private System.Windows.Forms.BindingSource m_ServerInstanceSource;
        private DevExpress.XtraEditors.TextEdit m_txtSerialNumber;
        private DevExpress.XtraEditors.ComboBoxEdit m_cboModemCOMPort;
        private DevExpress.XtraEditors.TextEdit m_txtModemInitString;
        private DevExpress.XtraEditors.TextEdit m_txtModemPhoneNumber;
        private EnrollingAnimation m_waitAnimation;
        private DevExpress.XtraEditors.LabelControl m_lblIconComplete;
        private DevExpress.XtraEditors.SimpleButton btnEnrollController;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboDataSyncPolicy;
        private DevExpress.XtraEditors.TextEdit m_txtSkyPassword;
        private DevExpress.XtraEditors.MemoEdit m_txtDataSyncPolicyDescription;
        private DevExpress.XtraEditors.TextEdit m_editControllerName;
        private IRHyperlinkEdit m_editSite;
        private System.Windows.Forms.BindingSource messageBindingSource;
        private DevExpress.XtraEditors.TextEdit m_txtPin;
        private DevExpress.XtraEditors.TextEdit m_txtUserName;
        private DevExpress.XtraEditors.CheckEdit chkPersistCredentials;
        private DevExpress.XtraEditors.SimpleButton btnHangUp;
        private DevExpress.XtraEditors.ComboBoxEdit m_cboSerialModemType;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemControllerServer;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSite;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemControllerName;
        private DevExpress.XtraLayout.LayoutControlGroup m_layoutGroupAuthentication;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemUserName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPin;
        private DevExpress.XtraLayout.LayoutControlGroup m_grpDataSyncPolicy;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDataSyncPolicy;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDataSyncDescription;
        private DevExpress.XtraEditors.TextEdit m_txtControllerIPAddress;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup m_grpCtrlConnectionStatus;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutControlItemWaitAnimation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPersistLogin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemConnect;
        private DevExpress.XtraEditors.LabelControl m_lblConnectionProgress;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIconComplete;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutItemConnectionProgress;
        private DevExpress.XtraLayout.TabbedControlGroup m_tabControl;
        private DevExpress.XtraLayout.LayoutControlGroup m_layoutGroupSkytunnel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemControllerSN;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSkyTunnelPasword;
        private DevExpress.XtraLayout.LayoutControlGroup m_layoutControlGroupPhysicalComms;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemComPort;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemTelephoneNumber;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemInitializationString;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlGroup m_layoutGroupServerIPAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemServerIpLookup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemServerIpAuto;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIpAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemManualServer;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemServerIpText;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDiscoverControllers;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupServerIP;

        public ConnectControllerForm()
        {
            InitializeComponent();

            m_HwContext = ClientContext.ClientSession.Services.HardwareServices.CreateControllerDiscovery();
            m_HwContext.EnrolmentProgress += m_HwContext_EnrolmentProgress;

            m_frmDiscoverControllers = new DiscoverControllerForm(DiscoverControllerForm.PickerMode.Select);
            m_frmDiscoverControllers.FormClosing += m_frmDiscoverControllers_FormClosing;

            // EstablishCommunication later casts this value to SiteKeyword and reads its ID.
            m_editSite.EditValue = NavigationState.Instance.FocussedSite;

            // Must be loaded before a server is selected below. Selecting a server raises
            // EditValueChanged, which filters this list.
            m_ServerIPAddressesAvailable = ClientContext.ClientSession.DataServices.Query<ServerIPAddress>().ToList();

            List<ServerInstance> instances = ClientContext.ClientSession.Services.UtilityServices.GetControllerServersForControllerEnrolment();
            m_ServerInstanceSource.DataSource = instances;
            // With no instances, no server is selected. EstablishCommunication then returns
            // without sending anything or showing a message.
            if (instances.Count > 0)
                m_lookupControllerServer.EditValue = instances[0];

            // m_rbAuto starts checked in the designer, so the lookup starts enabled and the manual
            // text box starts disabled.
            serverIPAddressSourceAutoPopulation();

            m_cboDataSyncPolicy.Properties.Items.AddEnum(typeof(Controller.ConflictResolutionModes));
            m_cboModemCOMPort.Properties.Items.AddRange(SerialPort.GetPortNames());

            // The Authentication group (user name and PIN) is shown only when the client has
            // access to the server.
            m_layoutGroupAuthentication.Visibility = AuthenticationSettings.HasAccessToIntegritiServer()
                ? LayoutVisibility.Always : LayoutVisibility.Never;

            // Defaults for a new connection: the TCP/IP path with persisted credentials. The data
            // sync mode is set to ConflictAlert only when the client has server access.
            m_ConnectionDetails = new MsgConnectRequest()
            {
                Path = Controller.ConnectionTypes.TCPIP,
                PersistLoginCredentials = true
            };
            if (AuthenticationSettings.HasAccessToIntegritiServer())
                m_ConnectionDetails.DataSyncMode = Controller.ConflictResolutionModes.ConflictAlert;

            // Replaces the typeof(MsgConnectRequest) placeholder set in InitializeComponent with
            // the real instance, so the bound editors now read and write m_ConnectionDetails.
            messageBindingSource.DataSource = m_ConnectionDetails;
        }

        /// <summary>
        /// Runs the default constructor first, then overwrites the request with stored values. The
        /// controller and its state are looked up separately, and either may be null.
        /// </summary>
        public ConnectControllerForm(int controllerID)
            : this()
        {
            Controller controller = ClientContext.ClientSession.DataServices.GetObjectById<Controller>(controllerID);
            ControllerState status = ClientContext.ClientSession.DataServices.GetObjectById<ControllerState>(controllerID);

            if (status != null)
            {
                string address = !string.IsNullOrEmpty(status.CurrentAddress) && status.CurrentAddress.Contains(':')
                    ? status.CurrentAddress.Substring(0, status.CurrentAddress.LastIndexOf(':'))
                    : status.CurrentAddress;
                // An empty or null current address leaves ControllerIPAddress unset.
                if (status != null && !string.IsNullOrEmpty(status.CurrentAddress))
                {
                    m_ConnectionDetails.ControllerIPAddress = address;
                }
            }

            if (controller != null)
            {
                m_ConnectionDetails.ControllerName = controller.Name;
                m_ConnectionDetails.ControllerSerialNumber = controller.SerialNumber;
                m_ConnectionDetails.COMPort = controller.ModemPort;
                m_ConnectionDetails.TelephoneNumber = controller.ModemPhoneNumber;
                m_ConnectionDetails.ConfigurationString = controller.ModemConfigurationString;
                m_ConnectionDetails.Path = controller.PrimaryConnectionType;
                m_ConnectionDetails.ControllerID = controller.ID;
                m_ConnectionDetails.SkyPassword = controller.SkyTunnelPairingCode;
                m_ConnectionDetails.UserName = controller.Username;
                m_ConnectionDetails.PIN = controller.PIN;

                m_ConnectionDetails.PersistLoginCredentials = controller.PersistCredentialsChecked;
                m_ConnectionDetails.DataSyncMode = controller.ConflictResolutionMode;
                m_ConnectionDetails.ServerPortForwardPort = controller.PortForwardPort;
                // Any failure here is ignored. The server address lookup then keeps whatever the
                // server selection preselected.
                try
                {
                    System.Net.IPEndPoint reconnectIP = ClientContext.ClientSession.Services.UtilityServices.GetReconnectionAddress(controller.ID);
                    // Searches only the list already filtered for the selected server. The match
                    // is a substring test on the IPAddress text, and the first hit is used.
                    ServerIPAddress ip = ((System.Collections.IEnumerable)m_ServerIPAddressSource.DataSource).OfType<ServerIPAddress>().Where(a => a.IPAddress.Contains(reconnectIP.Address.ToString())).FirstOrDefault();
                    if (ip != null)
                        m_lookupServerIPAddress.EditValue = ip;
                }
                catch (Exception)
                {
                }

                // Selects the tab that GetCurrentSelectedConnectionType maps back to this path.
                // The modem type indexes 0, 1 and 2 follow the designer item order: Internal
                // Modem, External Modem, Serial Connection.
                switch (m_ConnectionDetails.Path)
                {
                    case Controller.ConnectionTypes.TCPIP:
                        m_tabControl.SelectedTabPage = m_layoutGroupServerIPAddress;
                        break;
                    case Controller.ConnectionTypes.DirectIP:
                        m_tabControl.SelectedTabPage = m_layoutGroupSkytunnel;
                        break;
                    case Controller.ConnectionTypes.ExternalModem:
                        m_tabControl.SelectedTabPage = m_layoutControlGroupPhysicalComms;
                        m_cboSerialModemType.SelectedIndex = 1;
                        break;
                    case Controller.ConnectionTypes.InternalModem:
                        m_tabControl.SelectedTabPage = m_layoutControlGroupPhysicalComms;
                        m_cboSerialModemType.SelectedIndex = 0;
                        break;
                    case Controller.ConnectionTypes.DirectSerial:
                        m_tabControl.SelectedTabPage = m_layoutControlGroupPhysicalComms;
                        m_cboSerialModemType.SelectedIndex = 2;
                        break;
                }
            }
            // The values above were assigned straight to the request object. This refreshes every
            // bound editor so that they show them.
            messageBindingSource.ResetBindings(false);
        }

        private void m_rbAuto_CheckStateChanged(object sender, EventArgs e)
        {
            serverIPAddressSourceAutoPopulation();
        }

        /// <summary>
        /// Both radio buttons share RadioGroupIndex 1 and this handler. Only the editor belonging
        /// to the checked option is enabled.
        /// </summary>
        private void serverIPAddressSourceAutoPopulation()
        {
            m_lookupServerIPAddress.Enabled = m_rbAuto.Checked;
            m_txtServerIPAddress.Enabled = m_rbManual.Checked;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // SkyTunnel needs a serial number. The check reads the editor text, not the bound
            // property.
            if(GetCurrentSelectedConnectionType() == Controller.ConnectionTypes.DirectIP &&
               m_txtSerialNumber.Text == string.Empty)
            {
                MessageBox.Show(TS.Translate("Please enter a serial number"), TS.Translate("Error"));
                return;
            }

            try
            {
                // Exceptions thrown while building or sending the request, such as a missing
                // server address in Auto mode, are shown as the message box text.
                EstablishCommunication();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, TS.Translate("Could Not Connect to Controller"));
            }
        }
        
        /// <summary>
        /// Derives the path from the visible tab. On the Dialup / Serial tab, index -1 (nothing
        /// selected) and index 0 both mean InternalModem, 1 means ExternalModem, and any other
        /// value means DirectSerial. An unrecognised tab falls back to TCPIP.
        /// </summary>
        private Controller.ConnectionTypes GetCurrentSelectedConnectionType()
        {
            if (m_tabControl.SelectedTabPage == m_layoutGroupServerIPAddress)
                return Controller.ConnectionTypes.TCPIP;
            if (m_tabControl.SelectedTabPage == m_layoutGroupSkytunnel)
                return Controller.ConnectionTypes.DirectIP;
            if (m_tabControl.SelectedTabPage == m_layoutControlGroupPhysicalComms)
            {
                // nothing is selected
                if (m_cboSerialModemType.SelectedIndex == -1)
                    return Controller.ConnectionTypes.InternalModem;
                if (m_cboSerialModemType.SelectedIndex == 0)
                    return Controller.ConnectionTypes.InternalModem;
                if (m_cboSerialModemType.SelectedIndex == 1)
                    return Controller.ConnectionTypes.ExternalModem;
                return Controller.ConnectionTypes.DirectSerial;
            }
            return Controller.ConnectionTypes.TCPIP;
        }

        private void EstablishCommunication()
        {
            // Each attempt gets a new ID.
            m_ConnectionDetails.ID = Guid.NewGuid();
            // The path is taken from the UI at send time, so it overrides the value loaded from
            // the controller.
            m_ConnectionDetails.Path = GetCurrentSelectedConnectionType();

            ServerInstance si = m_lookupControllerServer.EditValue as ServerInstance;
            if (si == null)
                return;

            // If the site value is null or not a SiteKeyword, this throws. btnConnect_Click
            // catches it and reports it in a message box.
            m_ConnectionDetails.SiteID = (m_editSite.EditValue as SiteKeyword).ID;
            m_ConnectionDetails.AuthType = AuthenticationSettings.HasAccessToIntegritiServer()
                ? MsgConnectRequest.AuthenticationType.Integriti
                : MsgConnectRequest.AuthenticationType.Direct;

            // get the controller IP
            m_ConnectionDetails.ControllerIPAddress = m_txtControllerIPAddress.Text;

            // While in auto, the server ip address is that of Integriti server
            if (m_rbAuto.Checked)
            {
                // In Auto mode a server address must be selected from the filtered lookup.
                // Otherwise a translated error is thrown and no request is sent.
                if (!(m_lookupServerIPAddress.EditValue is ServerIPAddress))
                    throw new Exception(TS.Translate("The Integriti server does not appear to have an IP address.  Please ensure the Integriti server has an IP address and then restart the Integriti Controller service or manually enter the server IP Address."));

                m_ConnectionDetails.ServerIPAddress = ((ServerIPAddress)m_lookupServerIPAddress.EditValue).IPAddress;
            }
            else if (m_rbManual.Checked)
            {
                // the serve rip address is entered manually
                m_ConnectionDetails.ServerIPAddress = m_txtServerIPAddress.Text;
            }

            // If neither radio button is checked, ServerIPAddress keeps its earlier value. The
            // outcome comes back later through EnrolmentProgress.
            m_HwContext.SendConnectionRequest(m_ConnectionDetails);
        }

        /// <summary>
        /// The event may be raised off the UI thread. In that case it is re-posted to the UI thread
        /// with BeginInvoke and the current call returns. States other than Success, Initialising
        /// and Fail are ignored.
        /// </summary>
        void m_HwContext_EnrolmentProgress(object sender, EnrolmentProgressEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<EnrolmentProgressEventArgs>(m_HwContext_EnrolmentProgress), new object[]{sender, e});
                return;
            }

            switch (e.State)
            {
                case EnrolmentProgressEventArgs.EnrollState.Success:
                    StateCompleted(e.Description);
                    break;
                case EnrolmentProgressEventArgs.EnrollState.Initialising:
                    StateConnectingEnrolling(e.Description);
                    break;
                case EnrolmentProgressEventArgs.EnrollState.Fail:
                    StateFailed(e.Description);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Failure shows the error icon, stops and hides the spinner, and shows the description.
        /// </summary>
        void StateFailed(string sDescription)
        {
            m_lblIconComplete.ImageOptions.Image = ImageResources.DBEdit_Error_16x16;
            m_layoutItemConnectionProgress.ContentVisible = true;
            m_waitAnimation.IsActive = false;
            m_layoutControlItemWaitAnimation.ContentVisible = false;
            m_lblConnectionProgress.Text = sDescription;
        }
        /// <summary>
        /// Success shows the controller icon as a 32x32 SVG, stops and hides the spinner, and shows
        /// the description.
        /// </summary>
        void StateCompleted(string sDescription)
        {
            m_lblIconComplete.ImageOptions.SvgImage = ImageResources.DBEdit_Controller_Add;
            m_lblIconComplete.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            m_layoutItemConnectionProgress.ContentVisible = true;
            m_waitAnimation.IsActive = false;
            m_layoutControlItemWaitAnimation.ContentVisible = false;
            m_lblConnectionProgress.Text = sDescription;
        }
        /// <summary>
        /// Shows the spinner and keeps it running until a Success or Fail state arrives.
        /// </summary>
        void StateConnectingEnrolling(string sDescription)
        {
            m_layoutItemConnectionProgress.ContentVisible = true;
            m_waitAnimation.IsActive = true;
            m_layoutControlItemWaitAnimation.ContentVisible = true;
            m_lblConnectionProgress.Text = sDescription;
        }

        /// <summary>
        /// Measures the height the read-only description text needs at the current width, then adds
        /// the border. A vertical scrollbar is shown only when that height exceeds the editor's
        /// height.
        /// </summary>
        private void m_layoutControlMain_Resize(object sender, EventArgs e)
        {
            MemoEditViewInfo viewInfo = m_txtDataSyncPolicyDescription.GetViewInfo() as MemoEditViewInfo;
            GraphicsCache cache = new GraphicsCache(m_txtDataSyncPolicyDescription.CreateGraphics());
         
            // Calculate height
            int nHeight = ((IHeightAdaptable)viewInfo).CalcHeight(cache, viewInfo.MaskBoxRect.Width);

            DevExpress.Utils.Drawing.ObjectInfoArgs args = new DevExpress.Utils.Drawing.ObjectInfoArgs();
            args.Bounds = new System.Drawing.Rectangle(0, 0, viewInfo.ClientRect.Width, nHeight);
            Rectangle calcRectangle = viewInfo.BorderPainter.CalcBoundsByClientRectangle(args);

            // The graphics cache is disposed as soon as the measuring is done.
            cache.Dispose();
            
            // Show label scrollbar if necessary
            m_txtDataSyncPolicyDescription.Properties.ScrollBars = calcRectangle.Height > m_txtDataSyncPolicyDescription.Height
                ? ScrollBars.Vertical
                : System.Windows.Forms.ScrollBars.None;
        }

        private void ConnectControllerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the remote discovery context created in the constructor.
            IXLAVO.RPC.Util.ReleaseRemoteObject(m_HwContext);
            // Must be set before Close, or the discovery form's FormClosing handler would cancel
            // the close and only hide it.
            m_bDontClose = true;
            m_frmDiscoverControllers.Close();
        }

        private void m_lookupControllerServer_EditValueChanged(object sender, EventArgs e)
        {
            // A null or non-server value leaves the address list as it is.
            ServerInstance selectedServer = m_lookupControllerServer.EditValue as ServerInstance;
            if (selectedServer == null)
                return;

            List<ServerIPAddress> addresses = m_ServerIPAddressesAvailable
                .Where(a => a.ServerInstance != null && a.ServerInstance.ID.Equals(selectedServer.ID))
                .ToList();
            // Only addresses tied to the selected server are offered, and the first one is
            // preselected. An empty result clears the EditValue.
            m_ServerIPAddressSource.DataSource = addresses;
            // Only addresses tied to the selected server are offered, and the first one is
            // preselected. An empty result clears the selection.
            m_lookupServerIPAddress.EditValue = addresses.Count > 0 ? addresses[0] : null;
        }

        private void btnEnrollController_Click(object sender, EventArgs e)
        {   
            // Shown modeless and owned by this form. The same instance is reused on every click.
            m_frmDiscoverControllers.Show(this);
            m_frmDiscoverControllers.BringToFront();
        }

        private void m_frmDiscoverControllers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // During this form's shutdown the close is allowed to proceed.
            if (m_bDontClose)
                return;

            // On OK, the chosen controller's public IP and serial number are copied into the
            // request and the editors are refreshed.
            if (m_frmDiscoverControllers.DialogResult == DialogResult.OK)
            {
                m_ConnectionDetails.ControllerIPAddress = m_frmDiscoverControllers.ChosenControllerDetails.ControllerPublicIP.ToString();
                m_ConnectionDetails.ControllerSerialNumber = m_frmDiscoverControllers.ChosenControllerDetails.SerialNumber;
                messageBindingSource.ResetBindings(false);

                List<ServerInstance> instances = m_ServerInstanceSource.DataSource as List<ServerInstance>;
                if (instances != null)
                {
                    // Selecting the matching server raises EditValueChanged, which refilters and
                    // preselects the server addresses. If no server matches, the current selection
                    // is kept.
                    ServerInstance instance = instances.Find(s => s.ID == m_frmDiscoverControllers.ChosenControllerDetails.ServerID);

                    if (instance != null)
                    {
                        m_lookupControllerServer.EditValue = instance;
                    }
                }
            }

            // Any result other than OK just hides the form. Cancelling the close keeps the
            // instance alive for the next Discover click.
            m_frmDiscoverControllers.Hide();
            e.Cancel = true;
        }

        private void m_cboDataSyncPolicy_EditValueChanged(object sender, EventArgs e)
        {
            // Unboxes the bound enum value and shows the matching description text.
            Controller.ConflictResolutionModes d = (Controller.ConflictResolutionModes)m_cboDataSyncPolicy.EditValue;

            m_txtDataSyncPolicyDescription.Text = Controller.GetDataSyncPolicyDescription(d);
        }

        private void m_btnHangUp_Click(object sender, EventArgs e)
        {
            // The abort message gets a new ID, the path taken from the current tab, and the COM
            // port text.
            MsgAbortConnectRequest msg = new MsgAbortConnectRequest();
            msg.ID = Guid.NewGuid();
            msg.Path = GetCurrentSelectedConnectionType();
            msg.COMPort = m_cboModemCOMPort.Text;
            m_HwContext.SendAbortConnectionRequest(msg);
        }

        private void m_editSite_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ButtonEdit be = (ButtonEdit)sender;
            // Only the ellipsis button opens the site picker. A cancelled pick returns null and
            // leaves the current site unchanged.
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                SiteKeyword site = FindEntityForm.SelectObject<SiteKeyword>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
                if (site != null)
                    be.EditValue = site;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container, which holds the binding sources created in
            // InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and layout. Each data binding maps an editor's EditValue to the
        /// request property of the same name: COMPort, ConfigurationString, SkyPassword,
        /// ControllerSerialNumber, TelephoneNumber, ControllerIPAddress, PersistLoginCredentials,
        /// DataSyncMode, PIN, UserName and ControllerName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectControllerForm));
            this.m_rbAuto = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnHangUp = new DevExpress.XtraEditors.SimpleButton();
            this.m_cboSerialModemType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_cboModemCOMPort = new DevExpress.XtraEditors.ComboBoxEdit();
            this.messageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_txtModemInitString = new DevExpress.XtraEditors.TextEdit();
            this.m_txtSkyPassword = new DevExpress.XtraEditors.TextEdit();
            this.m_txtSerialNumber = new DevExpress.XtraEditors.TextEdit();
            this.m_txtModemPhoneNumber = new DevExpress.XtraEditors.TextEdit();
            this.btnEnrollController = new DevExpress.XtraEditors.SimpleButton();
            this.m_txtServerIPAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_rbManual = new DevExpress.XtraEditors.CheckEdit();
            this.m_lookupServerIPAddress = new DevExpress.XtraEditors.LookUpEdit();
            this.m_ServerIPAddressSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_txtControllerIPAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_lblConnectionProgress = new DevExpress.XtraEditors.LabelControl();
            this.btnConnect = new DevExpress.XtraEditors.SimpleButton();
            this.chkPersistCredentials = new DevExpress.XtraEditors.CheckEdit();
            this.m_waitAnimation = new EnrollingAnimation();
            this.m_lblIconComplete = new DevExpress.XtraEditors.LabelControl();
            this.m_txtDataSyncPolicyDescription = new DevExpress.XtraEditors.MemoEdit();
            this.m_cboDataSyncPolicy = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_txtPin = new DevExpress.XtraEditors.TextEdit();
            this.m_txtUserName = new DevExpress.XtraEditors.TextEdit();
            this.m_editSite = new IRHyperlinkEdit();
            this.m_editControllerName = new DevExpress.XtraEditors.TextEdit();
            this.m_lookupControllerServer = new DevExpress.XtraEditors.LookUpEdit();
            this.m_ServerInstanceSource = new System.Windows.Forms.BindingSource(this.components);
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemControllerServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemControllerName = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutGroupAuthentication = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemPin = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemUserName = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_grpDataSyncPolicy = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemDataSyncPolicy = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDataSyncDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_tabControl = new DevExpress.XtraLayout.TabbedControlGroup();
            this.m_layoutGroupServerIPAddress = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemIpAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDiscoverControllers = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupServerIP = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemServerIpLookup = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemServerIpAuto = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemManualServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemServerIpText = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutGroupSkytunnel = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemControllerSN = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemSkyTunnelPasword = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutControlGroupPhysicalComms = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemComPort = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemTelephoneNumber = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemInitializationString = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemType = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPersistLogin = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemConnect = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_grpCtrlConnectionStatus = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_layoutControlItemWaitAnimation = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutItemConnectionProgress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIconComplete = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup2 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_rbAuto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboSerialModemType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboModemCOMPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.messageBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtModemInitString.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSkyPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSerialNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtModemPhoneNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtServerIPAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rbManual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lookupServerIPAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ServerIPAddressSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtControllerIPAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPersistCredentials.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDataSyncPolicyDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboDataSyncPolicy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtPin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editControllerName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lookupControllerServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ServerInstanceSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemControllerServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemControllerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutGroupAuthentication)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpDataSyncPolicy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDataSyncPolicy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDataSyncDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutGroupServerIPAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDiscoverControllers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupServerIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemServerIpLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemServerIpAuto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemManualServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemServerIpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutGroupSkytunnel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemControllerSN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSkyTunnelPasword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControlGroupPhysicalComms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTelephoneNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemInitializationString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPersistLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpCtrlConnectionStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControlItemWaitAnimation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutItemConnectionProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIconComplete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_rbAuto
            // 
            this.m_rbAuto.EditValue = true;
            this.m_rbAuto.Location = new System.Drawing.Point(40, 202);
            this.m_rbAuto.Margin = new System.Windows.Forms.Padding(4);
            this.m_rbAuto.Name = "m_rbAuto";
            this.m_rbAuto.Properties.Caption = TS.Translate("Auto");
            this.m_rbAuto.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.m_rbAuto.Properties.RadioGroupIndex = 1;
            this.m_rbAuto.Size = new System.Drawing.Size(92, 27);
            this.m_rbAuto.StyleController = this.layoutControl1;
            this.m_rbAuto.TabIndex = 3;
            this.m_rbAuto.CheckStateChanged += new System.EventHandler(this.m_rbAuto_CheckStateChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.btnHangUp);
            this.layoutControl1.Controls.Add(this.m_cboSerialModemType);
            this.layoutControl1.Controls.Add(this.m_cboModemCOMPort);
            this.layoutControl1.Controls.Add(this.m_txtModemInitString);
            this.layoutControl1.Controls.Add(this.m_txtSkyPassword);
            this.layoutControl1.Controls.Add(this.m_txtSerialNumber);
            this.layoutControl1.Controls.Add(this.m_txtModemPhoneNumber);
            this.layoutControl1.Controls.Add(this.btnEnrollController);
            this.layoutControl1.Controls.Add(this.m_txtServerIPAddress);
            this.layoutControl1.Controls.Add(this.m_rbManual);
            this.layoutControl1.Controls.Add(this.m_rbAuto);
            this.layoutControl1.Controls.Add(this.m_lookupServerIPAddress);
            this.layoutControl1.Controls.Add(this.m_txtControllerIPAddress);
            this.layoutControl1.Controls.Add(this.m_lblConnectionProgress);
            this.layoutControl1.Controls.Add(this.btnConnect);
            this.layoutControl1.Controls.Add(this.chkPersistCredentials);
            this.layoutControl1.Controls.Add(this.m_waitAnimation);
            this.layoutControl1.Controls.Add(this.m_lblIconComplete);
            this.layoutControl1.Controls.Add(this.m_txtDataSyncPolicyDescription);
            this.layoutControl1.Controls.Add(this.m_cboDataSyncPolicy);
            this.layoutControl1.Controls.Add(this.m_txtPin);
            this.layoutControl1.Controls.Add(this.m_txtUserName);
            this.layoutControl1.Controls.Add(this.m_editSite);
            this.layoutControl1.Controls.Add(this.m_editControllerName);
            this.layoutControl1.Controls.Add(this.m_lookupControllerServer);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(4);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.RightToLeftMirroringApplied = true;
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1004, 797);
            this.layoutControl1.TabIndex = 30;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // btnHangUp
            // 
            this.btnHangUp.Location = new System.Drawing.Point(881, 239);
            this.btnHangUp.Margin = new System.Windows.Forms.Padding(4);
            this.btnHangUp.Name = "btnHangUp";
            this.btnHangUp.Size = new System.Drawing.Size(99, 32);
            this.btnHangUp.StyleController = this.layoutControl1;
            this.btnHangUp.TabIndex = 7;
            this.btnHangUp.Text = TS.Translate("Hang Up");
            this.btnHangUp.Click += new System.EventHandler(this.m_btnHangUp_Click);
            // 
            // m_cboSerialModemType
            // 
            this.m_cboSerialModemType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_cboSerialModemType.EditValue = "Internal Modem";
            this.m_cboSerialModemType.Location = new System.Drawing.Point(188, 209);
            this.m_cboSerialModemType.Margin = new System.Windows.Forms.Padding(4);
            this.m_cboSerialModemType.Name = "m_cboSerialModemType";
            this.m_cboSerialModemType.Properties.AutoComplete = false;
            this.m_cboSerialModemType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboSerialModemType.Properties.DropDownRows = 3;
            this.m_cboSerialModemType.Properties.Items.AddRange(new object[] {
            "Internal Modem",
            "External Modem",
            "Serial Connection"});
            this.m_cboSerialModemType.Size = new System.Drawing.Size(792, 26);
            this.m_cboSerialModemType.StyleController = this.layoutControl1;
            this.m_cboSerialModemType.TabIndex = 9;
            // 
            // m_cboModemCOMPort
            // 
            this.m_cboModemCOMPort.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_cboModemCOMPort.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "COMPort", true));
            this.m_cboModemCOMPort.Location = new System.Drawing.Point(188, 119);
            this.m_cboModemCOMPort.Margin = new System.Windows.Forms.Padding(4);
            this.m_cboModemCOMPort.Name = "m_cboModemCOMPort";
            this.m_cboModemCOMPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboModemCOMPort.Size = new System.Drawing.Size(792, 26);
            this.m_cboModemCOMPort.StyleController = this.layoutControl1;
            this.m_cboModemCOMPort.TabIndex = 1;
            // 
            // messageBindingSource
            // 
            this.messageBindingSource.DataSource = typeof(MsgConnectRequest);
            // 
            // m_txtModemInitString
            // 
            this.m_txtModemInitString.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtModemInitString.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "ConfigurationString", true));
            this.m_txtModemInitString.Location = new System.Drawing.Point(188, 179);
            this.m_txtModemInitString.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtModemInitString.Name = "m_txtModemInitString";
            this.m_txtModemInitString.Size = new System.Drawing.Size(792, 26);
            this.m_txtModemInitString.StyleController = this.layoutControl1;
            this.m_txtModemInitString.TabIndex = 5;
            // 
            // m_txtSkyPassword
            // 
            this.m_txtSkyPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtSkyPassword.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "SkyPassword", true));
            this.m_txtSkyPassword.Location = new System.Drawing.Point(188, 149);
            this.m_txtSkyPassword.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtSkyPassword.Name = "m_txtSkyPassword";
            this.m_txtSkyPassword.Size = new System.Drawing.Size(792, 26);
            this.m_txtSkyPassword.StyleController = this.layoutControl1;
            this.m_txtSkyPassword.TabIndex = 3;
            // 
            // m_txtSerialNumber
            // 
            this.m_txtSerialNumber.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtSerialNumber.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "ControllerSerialNumber", true));
            this.m_txtSerialNumber.Location = new System.Drawing.Point(188, 119);
            this.m_txtSerialNumber.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtSerialNumber.Name = "m_txtSerialNumber";
            this.m_txtSerialNumber.Size = new System.Drawing.Size(792, 26);
            this.m_txtSerialNumber.StyleController = this.layoutControl1;
            this.m_txtSerialNumber.TabIndex = 1;
            // 
            // m_txtModemPhoneNumber
            // 
            this.m_txtModemPhoneNumber.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtModemPhoneNumber.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "TelephoneNumber", true));
            this.m_txtModemPhoneNumber.Location = new System.Drawing.Point(188, 149);
            this.m_txtModemPhoneNumber.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtModemPhoneNumber.Name = "m_txtModemPhoneNumber";
            this.m_txtModemPhoneNumber.Size = new System.Drawing.Size(792, 26);
            this.m_txtModemPhoneNumber.StyleController = this.layoutControl1;
            this.m_txtModemPhoneNumber.TabIndex = 3;
            // 
            // btnEnrollController
            // 
            this.btnEnrollController.Appearance.Options.UseTextOptions = true;
            this.btnEnrollController.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnEnrollController.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnEnrollController.ImageOptions.Image")));
            this.btnEnrollController.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btnEnrollController.Location = new System.Drawing.Point(797, 120);
            this.btnEnrollController.Margin = new System.Windows.Forms.Padding(4);
            this.btnEnrollController.Name = "btnEnrollController";
            this.btnEnrollController.Size = new System.Drawing.Size(182, 163);
            this.btnEnrollController.StyleController = this.layoutControl1;
            this.btnEnrollController.TabIndex = 7;
            this.btnEnrollController.Text = TS.Translate("Discover Controllers ...");
            this.btnEnrollController.Click += new System.EventHandler(this.btnEnrollController_Click);
            // 
            // m_txtServerIPAddress
            // 
            this.m_txtServerIPAddress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtServerIPAddress.Location = new System.Drawing.Point(136, 237);
            this.m_txtServerIPAddress.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtServerIPAddress.Name = "m_txtServerIPAddress";
            this.m_txtServerIPAddress.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
            this.m_txtServerIPAddress.Properties.MaskSettings.Set("allowBlankInput", true);
            this.m_txtServerIPAddress.Properties.MaskSettings.Set("mask", "(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))");
            this.m_txtServerIPAddress.Size = new System.Drawing.Size(646, 26);
            this.m_txtServerIPAddress.StyleController = this.layoutControl1;
            this.m_txtServerIPAddress.TabIndex = 6;
            // 
            // m_rbManual
            // 
            this.m_rbManual.Location = new System.Drawing.Point(40, 237);
            this.m_rbManual.Margin = new System.Windows.Forms.Padding(4);
            this.m_rbManual.Name = "m_rbManual";
            this.m_rbManual.Properties.Caption = TS.Translate("Manual");
            this.m_rbManual.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.m_rbManual.Properties.RadioGroupIndex = 1;
            this.m_rbManual.Size = new System.Drawing.Size(92, 27);
            this.m_rbManual.StyleController = this.layoutControl1;
            this.m_rbManual.TabIndex = 5;
            this.m_rbManual.TabStop = false;
            this.m_rbManual.CheckStateChanged += new System.EventHandler(this.m_rbAuto_CheckStateChanged);
            // 
            // m_lookupServerIPAddress
            // 
            this.m_lookupServerIPAddress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_lookupServerIPAddress.Location = new System.Drawing.Point(136, 202);
            this.m_lookupServerIPAddress.Margin = new System.Windows.Forms.Padding(4);
            this.m_lookupServerIPAddress.Name = "m_lookupServerIPAddress";
            this.m_lookupServerIPAddress.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_lookupServerIPAddress.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ServerName", "Server Name", 214, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("IPAddress", "IP Address", 180, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.m_lookupServerIPAddress.Properties.DataSource = this.m_ServerIPAddressSource;
            this.m_lookupServerIPAddress.Size = new System.Drawing.Size(646, 26);
            this.m_lookupServerIPAddress.StyleController = this.layoutControl1;
            this.m_lookupServerIPAddress.TabIndex = 4;
            // 
            // m_ServerIPAddressSource
            // 
            this.m_ServerIPAddressSource.DataSource = typeof(ServerIPAddress);
            // 
            // m_txtControllerIPAddress
            // 
            this.m_txtControllerIPAddress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtControllerIPAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "ControllerIPAddress", true));
            this.m_txtControllerIPAddress.Location = new System.Drawing.Point(188, 119);
            this.m_txtControllerIPAddress.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtControllerIPAddress.Name = "m_txtControllerIPAddress";
            this.m_txtControllerIPAddress.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
            this.m_txtControllerIPAddress.Properties.MaskSettings.Set("allowBlankInput", true);
            this.m_txtControllerIPAddress.Properties.MaskSettings.Set("mask", "(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))");
            this.m_txtControllerIPAddress.Size = new System.Drawing.Size(597, 26);
            this.m_txtControllerIPAddress.StyleController = this.layoutControl1;
            this.m_txtControllerIPAddress.TabIndex = 1;
            // 
            // m_lblConnectionProgress
            // 
            this.m_lblConnectionProgress.Appearance.Options.UseTextOptions = true;
            this.m_lblConnectionProgress.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.m_lblConnectionProgress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.m_lblConnectionProgress.Location = new System.Drawing.Point(130, 673);
            this.m_lblConnectionProgress.Margin = new System.Windows.Forms.Padding(4);
            this.m_lblConnectionProgress.Name = "m_lblConnectionProgress";
            this.m_lblConnectionProgress.Size = new System.Drawing.Size(850, 64);
            this.m_lblConnectionProgress.StyleController = this.layoutControl1;
            this.m_lblConnectionProgress.TabIndex = 29;
            // 
            // btnConnect
            // 
            this.btnConnect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnConnect.Location = new System.Drawing.Point(765, 753);
            this.btnConnect.Margin = new System.Windows.Forms.Padding(4);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(227, 32);
            this.btnConnect.StyleController = this.layoutControl1;
            this.btnConnect.TabIndex = 11;
            this.btnConnect.Text = TS.Translate("Connect");
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // chkPersistCredentials
            // 
            this.chkPersistCredentials.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "PersistLoginCredentials", true));
            this.chkPersistCredentials.EditValue = true;
            this.chkPersistCredentials.Location = new System.Drawing.Point(12, 753);
            this.chkPersistCredentials.Margin = new System.Windows.Forms.Padding(4);
            this.chkPersistCredentials.Name = "chkPersistCredentials";
            this.chkPersistCredentials.Properties.Caption = TS.Translate("Persist login credentials");
            this.chkPersistCredentials.Size = new System.Drawing.Size(323, 27);
            this.chkPersistCredentials.StyleController = this.layoutControl1;
            this.chkPersistCredentials.TabIndex = 28;
            // 
            // m_waitAnimation
            // 
            this.m_waitAnimation.IsActive = false;
            this.m_waitAnimation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_waitAnimation.BackColor = System.Drawing.Color.Transparent;
            this.m_waitAnimation.SpokeColor = System.Drawing.Color.DarkGray;
            this.m_waitAnimation.InnerRadius = 5;
            this.m_waitAnimation.Location = new System.Drawing.Point(73, 673);
            this.m_waitAnimation.Margin = new System.Windows.Forms.Padding(4);
            this.m_waitAnimation.Name = "m_waitAnimation";
            this.m_waitAnimation.OuterRadius = 10;
            this.m_waitAnimation.SpokeCount = 8;
            this.m_waitAnimation.RotationInterval = 100;
            this.m_waitAnimation.Size = new System.Drawing.Size(53, 64);
            this.m_waitAnimation.SpokeThickness = 2;
            this.m_waitAnimation.TabIndex = 10;
            this.m_waitAnimation.Text = TS.Translate("label");
            this.m_waitAnimation.Visible = false;
            // 
            // m_lblIconComplete
            // 
            this.m_lblIconComplete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_lblIconComplete.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.m_lblIconComplete.Location = new System.Drawing.Point(24, 673);
            this.m_lblIconComplete.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblIconComplete.Name = "m_lblIconComplete";
            this.m_lblIconComplete.Size = new System.Drawing.Size(45, 64);
            this.m_lblIconComplete.StyleController = this.layoutControl1;
            this.m_lblIconComplete.TabIndex = 4;
            // 
            // m_txtDataSyncPolicyDescription
            // 
            this.m_txtDataSyncPolicyDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtDataSyncPolicyDescription.EditValue = resources.GetString("m_txtDataSyncPolicyDescription.EditValue");
            this.m_txtDataSyncPolicyDescription.Location = new System.Drawing.Point(24, 460);
            this.m_txtDataSyncPolicyDescription.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtDataSyncPolicyDescription.Name = "m_txtDataSyncPolicyDescription";
            this.m_txtDataSyncPolicyDescription.Properties.ReadOnly = true;
            this.m_txtDataSyncPolicyDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtDataSyncPolicyDescription.Size = new System.Drawing.Size(956, 153);
            this.m_txtDataSyncPolicyDescription.StyleController = this.layoutControl1;
            this.m_txtDataSyncPolicyDescription.TabIndex = 13;
            // 
            // m_cboDataSyncPolicy
            // 
            this.m_cboDataSyncPolicy.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_cboDataSyncPolicy.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "DataSyncMode", true));
            this.m_cboDataSyncPolicy.Location = new System.Drawing.Point(24, 430);
            this.m_cboDataSyncPolicy.Margin = new System.Windows.Forms.Padding(4);
            this.m_cboDataSyncPolicy.Name = "m_cboDataSyncPolicy";
            this.m_cboDataSyncPolicy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboDataSyncPolicy.Size = new System.Drawing.Size(956, 26);
            this.m_cboDataSyncPolicy.StyleController = this.layoutControl1;
            this.m_cboDataSyncPolicy.TabIndex = 12;
            this.m_cboDataSyncPolicy.EditValueChanged += new System.EventHandler(this.m_cboDataSyncPolicy_EditValueChanged);
            // 
            // m_txtPin
            // 
            this.m_txtPin.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtPin.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "PIN", true));
            this.m_txtPin.Location = new System.Drawing.Point(674, 344);
            this.m_txtPin.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtPin.Name = "m_txtPin";
            this.m_txtPin.Properties.UseSystemPasswordChar = true;
            this.m_txtPin.Size = new System.Drawing.Size(306, 26);
            this.m_txtPin.StyleController = this.layoutControl1;
            this.m_txtPin.TabIndex = 12;
            // 
            // m_txtUserName
            // 
            this.m_txtUserName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtUserName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "UserName", true));
            this.m_txtUserName.Location = new System.Drawing.Point(188, 344);
            this.m_txtUserName.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtUserName.Name = "m_txtUserName";
            this.m_txtUserName.Size = new System.Drawing.Size(318, 26);
            this.m_txtUserName.StyleController = this.layoutControl1;
            this.m_txtUserName.TabIndex = 11;
            // 
            // m_editSite
            // 
            this.m_editSite.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_editSite.Location = new System.Drawing.Point(562, 13);
            this.m_editSite.Margin = new System.Windows.Forms.Padding(4);
            this.m_editSite.Name = "m_editSite";
            this.m_editSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editSite.Properties.ReadOnly = false;
            this.m_editSite.Size = new System.Drawing.Size(429, 26);
            this.m_editSite.StyleController = this.layoutControl1;
            this.m_editSite.TabIndex = 27;
            this.m_editSite.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_editSite_ButtonPressed);
            // 
            // m_editControllerName
            // 
            this.m_editControllerName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_editControllerName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.messageBindingSource, "ControllerName", true));
            this.m_editControllerName.Location = new System.Drawing.Point(176, 44);
            this.m_editControllerName.Margin = new System.Windows.Forms.Padding(4);
            this.m_editControllerName.Name = "m_editControllerName";
            this.m_editControllerName.Size = new System.Drawing.Size(816, 26);
            this.m_editControllerName.StyleController = this.layoutControl1;
            this.m_editControllerName.TabIndex = 22;
            // 
            // m_lookupControllerServer
            // 
            this.m_lookupControllerServer.Location = new System.Drawing.Point(176, 12);
            this.m_lookupControllerServer.Margin = new System.Windows.Forms.Padding(4);
            this.m_lookupControllerServer.Name = "m_lookupControllerServer";
            this.m_lookupControllerServer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_lookupControllerServer.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("HostName", "Host Name", 93, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ServiceName", "Service Name", 112, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.m_lookupControllerServer.Properties.DataSource = this.m_ServerInstanceSource;
            this.m_lookupControllerServer.Properties.DisplayMember = "HostName";
            this.m_lookupControllerServer.Size = new System.Drawing.Size(323, 26);
            this.m_lookupControllerServer.StyleController = this.layoutControl1;
            this.m_lookupControllerServer.TabIndex = 1;
            this.m_lookupControllerServer.EditValueChanged += new System.EventHandler(this.m_lookupControllerServer_EditValueChanged);
            // 
            // m_ServerInstanceSource
            // 
            this.m_ServerInstanceSource.DataSource = typeof(ServerInstance);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemControllerServer,
            this.layoutControlItemControllerName,
            this.m_layoutGroupAuthentication,
            this.m_grpDataSyncPolicy,
            this.m_tabControl,
            this.layoutControlItemSite,
            this.layoutControlItemPersistLogin,
            this.emptySpaceItem1,
            this.layoutControlItemConnect,
            this.m_grpCtrlConnectionStatus});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1004, 797);
            this.Root.TextVisible = false;
            // 
            // layoutControlItemControllerServer
            // 
            this.layoutControlItemControllerServer.Control = this.m_lookupControllerServer;
            this.layoutControlItemControllerServer.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemControllerServer.Name = "layoutControlItemControllerServer";
            this.layoutControlItemControllerServer.Size = new System.Drawing.Size(491, 32);
            this.layoutControlItemControllerServer.Text = TS.Translate("Controller Server");
            this.layoutControlItemControllerServer.TextSize = new System.Drawing.Size(152, 19);
            // 
            // layoutControlItemControllerName
            // 
            this.layoutControlItemControllerName.Control = this.m_editControllerName;
            this.layoutControlItemControllerName.Location = new System.Drawing.Point(0, 32);
            this.layoutControlItemControllerName.Name = "layoutControlItemControllerName";
            this.layoutControlItemControllerName.Size = new System.Drawing.Size(984, 30);
            this.layoutControlItemControllerName.Text = TS.Translate("Controller Name");
            this.layoutControlItemControllerName.TextSize = new System.Drawing.Size(152, 19);
            // 
            // m_layoutGroupAuthentication
            // 
            this.m_layoutGroupAuthentication.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemPin,
            this.layoutControlItemUserName});
            this.m_layoutGroupAuthentication.Location = new System.Drawing.Point(0, 288);
            this.m_layoutGroupAuthentication.Name = "m_grpAuthentication";
            this.m_layoutGroupAuthentication.Size = new System.Drawing.Size(984, 86);
            this.m_layoutGroupAuthentication.Text = TS.Translate("Authentication");
            // 
            // layoutControlItemPin
            // 
            this.layoutControlItemPin.Control = this.m_txtPin;
            this.layoutControlItemPin.Location = new System.Drawing.Point(486, 0);
            this.layoutControlItemPin.Name = "layoutControlItemPin";
            this.layoutControlItemPin.Size = new System.Drawing.Size(474, 30);
            this.layoutControlItemPin.Text = TS.Translate("PIN");
            this.layoutControlItemPin.TextSize = new System.Drawing.Size(152, 19);
            // 
            // layoutControlItemUserName
            // 
            this.layoutControlItemUserName.Control = this.m_txtUserName;
            this.layoutControlItemUserName.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemUserName.Name = "layoutControlItemUserName";
            this.layoutControlItemUserName.Size = new System.Drawing.Size(486, 30);
            this.layoutControlItemUserName.Text = TS.Translate("User Name");
            this.layoutControlItemUserName.TextSize = new System.Drawing.Size(152, 19);
            // 
            // m_grpDataSyncPolicy
            // 
            this.m_grpDataSyncPolicy.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemDataSyncPolicy,
            this.layoutControlItemDataSyncDescription});
            this.m_grpDataSyncPolicy.Location = new System.Drawing.Point(0, 374);
            this.m_grpDataSyncPolicy.Name = "m_grpDataSyncPolicy";
            this.m_grpDataSyncPolicy.Size = new System.Drawing.Size(984, 243);
            this.m_grpDataSyncPolicy.Text = TS.Translate("Data Synchronization Policy");
            // 
            // layoutControlItemDataSyncPolicy
            // 
            this.layoutControlItemDataSyncPolicy.Control = this.m_cboDataSyncPolicy;
            this.layoutControlItemDataSyncPolicy.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemDataSyncPolicy.Name = "layoutControlItemDataSyncPolicy";
            this.layoutControlItemDataSyncPolicy.Size = new System.Drawing.Size(960, 30);
            this.layoutControlItemDataSyncPolicy.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDataSyncPolicy.TextVisible = false;
            // 
            // layoutControlItemDataSyncDescription
            // 
            this.layoutControlItemDataSyncDescription.Control = this.m_txtDataSyncPolicyDescription;
            this.layoutControlItemDataSyncDescription.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItemDataSyncDescription.Name = "layoutControlItemDataSyncDescription";
            this.layoutControlItemDataSyncDescription.Size = new System.Drawing.Size(960, 157);
            this.layoutControlItemDataSyncDescription.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDataSyncDescription.TextVisible = false;
            // 
            // m_tabControl
            // 
            this.m_tabControl.Location = new System.Drawing.Point(0, 62);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPage = this.m_layoutGroupServerIPAddress;
            this.m_tabControl.Size = new System.Drawing.Size(984, 226);
            this.m_tabControl.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutGroupServerIPAddress,
            this.m_layoutGroupSkytunnel,
            this.m_layoutControlGroupPhysicalComms});
            // 
            // m_layoutGroupServerIPAddress
            // 
            this.m_layoutGroupServerIPAddress.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemIpAddress,
            this.layoutControlItemDiscoverControllers,
            this.layoutControlGroupServerIP});
            this.m_layoutGroupServerIPAddress.Location = new System.Drawing.Point(0, 0);
            this.m_layoutGroupServerIPAddress.Name = "tabIP";
            this.m_layoutGroupServerIPAddress.Size = new System.Drawing.Size(960, 169);
            this.m_layoutGroupServerIPAddress.Text = TS.Translate("TCP / IP");
            // 
            // layoutControlItemIpAddress
            // 
            this.layoutControlItemIpAddress.Control = this.m_txtControllerIPAddress;
            this.layoutControlItemIpAddress.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemIpAddress.MinSize = new System.Drawing.Size(252, 35);
            this.layoutControlItemIpAddress.Name = "layoutControlItemIpAddress";
            this.layoutControlItemIpAddress.Size = new System.Drawing.Size(765, 35);
            this.layoutControlItemIpAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemIpAddress.Text = TS.Translate("Controller IP Address");
            this.layoutControlItemIpAddress.TextSize = new System.Drawing.Size(152, 19);
            // 
            // layoutControlItemDiscoverControllers
            // 
            this.layoutControlItemDiscoverControllers.Control = this.btnEnrollController;
            this.layoutControlItemDiscoverControllers.Location = new System.Drawing.Point(765, 0);
            this.layoutControlItemDiscoverControllers.MinSize = new System.Drawing.Size(183, 83);
            this.layoutControlItemDiscoverControllers.Name = "layoutControlItemDiscoverControllers";
            this.layoutControlItemDiscoverControllers.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 3, 3, 3);
            this.layoutControlItemDiscoverControllers.Size = new System.Drawing.Size(195, 169);
            this.layoutControlItemDiscoverControllers.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemDiscoverControllers.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDiscoverControllers.TextVisible = false;
            // 
            // layoutControlGroupServerIP
            // 
            this.layoutControlGroupServerIP.AppearanceGroup.BackColor = System.Drawing.Color.Transparent;
            this.layoutControlGroupServerIP.AppearanceGroup.Options.UseBackColor = true;
            this.layoutControlGroupServerIP.AppearanceItemCaption.ForeColor = System.Drawing.Color.Gray;
            this.layoutControlGroupServerIP.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutControlGroupServerIP.AppearanceTabPage.Header.BackColor = System.Drawing.Color.Transparent;
            this.layoutControlGroupServerIP.AppearanceTabPage.Header.ForeColor = System.Drawing.Color.White;
            this.layoutControlGroupServerIP.AppearanceTabPage.Header.Options.UseBackColor = true;
            this.layoutControlGroupServerIP.AppearanceTabPage.Header.Options.UseForeColor = true;
            this.layoutControlGroupServerIP.GroupStyle = DevExpress.Utils.GroupStyle.Title;
            this.layoutControlGroupServerIP.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemServerIpLookup,
            this.layoutControlItemServerIpAuto,
            this.layoutControlItemManualServer,
            this.layoutControlItemServerIpText});
            this.layoutControlGroupServerIP.Location = new System.Drawing.Point(0, 35);
            this.layoutControlGroupServerIP.Name = "layoutControlGroupServerIP";
            this.layoutControlGroupServerIP.OptionsItemText.TextToControlDistance = 3;
            this.layoutControlGroupServerIP.Padding = new DevExpress.XtraLayout.Utils.Padding(13, 0, 13, 13);
            this.layoutControlGroupServerIP.Size = new System.Drawing.Size(765, 134);
            this.layoutControlGroupServerIP.Text = TS.Translate("Server IP Address");
            // 
            // layoutControlItemServerIpLookup
            // 
            this.layoutControlItemServerIpLookup.Control = this.m_lookupServerIPAddress;
            this.layoutControlItemServerIpLookup.Location = new System.Drawing.Point(96, 0);
            this.layoutControlItemServerIpLookup.MinSize = new System.Drawing.Size(105, 35);
            this.layoutControlItemServerIpLookup.Name = "layoutControlItemServerIpLookup";
            this.layoutControlItemServerIpLookup.Size = new System.Drawing.Size(650, 35);
            this.layoutControlItemServerIpLookup.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemServerIpLookup.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemServerIpLookup.TextVisible = false;
            // 
            // layoutControlItemServerIpAuto
            // 
            this.layoutControlItemServerIpAuto.Control = this.m_rbAuto;
            this.layoutControlItemServerIpAuto.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemServerIpAuto.MinSize = new System.Drawing.Size(75, 35);
            this.layoutControlItemServerIpAuto.Name = "layoutControlItemServerIpAuto";
            this.layoutControlItemServerIpAuto.Size = new System.Drawing.Size(96, 35);
            this.layoutControlItemServerIpAuto.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemServerIpAuto.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemServerIpAuto.TextVisible = false;
            // 
            // layoutControlItemManualServer
            // 
            this.layoutControlItemManualServer.Control = this.m_rbManual;
            this.layoutControlItemManualServer.Location = new System.Drawing.Point(0, 35);
            this.layoutControlItemManualServer.MinSize = new System.Drawing.Size(91, 35);
            this.layoutControlItemManualServer.Name = "layoutControlItemManualServer";
            this.layoutControlItemManualServer.Size = new System.Drawing.Size(96, 35);
            this.layoutControlItemManualServer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemManualServer.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemManualServer.TextVisible = false;
            // 
            // layoutControlItemServerIpText
            // 
            this.layoutControlItemServerIpText.Control = this.m_txtServerIPAddress;
            this.layoutControlItemServerIpText.Location = new System.Drawing.Point(96, 35);
            this.layoutControlItemServerIpText.MinSize = new System.Drawing.Size(81, 35);
            this.layoutControlItemServerIpText.Name = "layoutControlItemServerIpText";
            this.layoutControlItemServerIpText.Size = new System.Drawing.Size(650, 35);
            this.layoutControlItemServerIpText.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemServerIpText.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemServerIpText.TextVisible = false;
            // 
            // m_layoutGroupSkytunnel
            // 
            this.m_layoutGroupSkytunnel.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemControllerSN,
            this.emptySpaceItem2,
            this.layoutControlItemSkyTunnelPasword});
            this.m_layoutGroupSkytunnel.Location = new System.Drawing.Point(0, 0);
            this.m_layoutGroupSkytunnel.Name = "tabSkytunnel";
            this.m_layoutGroupSkytunnel.Size = new System.Drawing.Size(960, 169);
            this.m_layoutGroupSkytunnel.Text = TS.Translate("SkyTunnel");
            // 
            // layoutControlItemControllerSN
            // 
            this.layoutControlItemControllerSN.Control = this.m_txtSerialNumber;
            this.layoutControlItemControllerSN.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemControllerSN.Name = "layoutControlItemControllerSN";
            this.layoutControlItemControllerSN.Size = new System.Drawing.Size(960, 30);
            this.layoutControlItemControllerSN.Text = TS.Translate("Controller S/N");
            this.layoutControlItemControllerSN.TextSize = new System.Drawing.Size(152, 19);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 60);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(960, 109);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemSkyTunnelPasword
            // 
            this.layoutControlItemSkyTunnelPasword.Control = this.m_txtSkyPassword;
            this.layoutControlItemSkyTunnelPasword.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItemSkyTunnelPasword.Name = "layoutControlItemSkyTunnelPasword";
            this.layoutControlItemSkyTunnelPasword.Size = new System.Drawing.Size(960, 30);
            this.layoutControlItemSkyTunnelPasword.Text = TS.Translate("SkyTunnel Password");
            this.layoutControlItemSkyTunnelPasword.TextSize = new System.Drawing.Size(152, 19);
            // 
            // m_layoutControlGroupPhysicalComms
            // 
            this.m_layoutControlGroupPhysicalComms.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemComPort,
            this.layoutControlItemTelephoneNumber,
            this.layoutControlItemInitializationString,
            this.layoutControlItemType,
            this.emptySpaceItem4,
            this.layoutControlItem2});
            this.m_layoutControlGroupPhysicalComms.Location = new System.Drawing.Point(0, 0);
            this.m_layoutControlGroupPhysicalComms.Name = "tabModem";
            this.m_layoutControlGroupPhysicalComms.Size = new System.Drawing.Size(960, 169);
            this.m_layoutControlGroupPhysicalComms.Text = TS.Translate("Dialup / Serial");
            // 
            // layoutControlItemComPort
            // 
            this.layoutControlItemComPort.Control = this.m_cboModemCOMPort;
            this.layoutControlItemComPort.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemComPort.Name = "layoutControlItemComPort";
            this.layoutControlItemComPort.Size = new System.Drawing.Size(960, 30);
            this.layoutControlItemComPort.Text = TS.Translate("COM Port");
            this.layoutControlItemComPort.TextSize = new System.Drawing.Size(152, 19);
            // 
            // layoutControlItemTelephoneNumber
            // 
            this.layoutControlItemTelephoneNumber.Control = this.m_txtModemPhoneNumber;
            this.layoutControlItemTelephoneNumber.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItemTelephoneNumber.Name = "layoutControlItemTelephoneNumber";
            this.layoutControlItemTelephoneNumber.Size = new System.Drawing.Size(960, 30);
            this.layoutControlItemTelephoneNumber.Text = TS.Translate("Telphone Number");
            this.layoutControlItemTelephoneNumber.TextSize = new System.Drawing.Size(152, 19);
            // 
            // layoutControlItemInitializationString
            // 
            this.layoutControlItemInitializationString.Control = this.m_txtModemInitString;
            this.layoutControlItemInitializationString.Location = new System.Drawing.Point(0, 60);
            this.layoutControlItemInitializationString.Name = "layoutControlItemInitializationString";
            this.layoutControlItemInitializationString.Size = new System.Drawing.Size(960, 30);
            this.layoutControlItemInitializationString.Text = TS.Translate("Initialization String");
            this.layoutControlItemInitializationString.TextSize = new System.Drawing.Size(152, 19);
            // 
            // layoutControlItemType
            // 
            this.layoutControlItemType.Control = this.m_cboSerialModemType;
            this.layoutControlItemType.Location = new System.Drawing.Point(0, 90);
            this.layoutControlItemType.Name = "layoutControlItemType";
            this.layoutControlItemType.Size = new System.Drawing.Size(960, 30);
            this.layoutControlItemType.Text = TS.Translate("Type");
            this.layoutControlItemType.TextSize = new System.Drawing.Size(152, 19);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 120);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(857, 49);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnHangUp;
            this.layoutControlItem2.Location = new System.Drawing.Point(857, 120);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(103, 49);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItemSite
            // 
            this.layoutControlItemSite.Control = this.m_editSite;
            this.layoutControlItemSite.Location = new System.Drawing.Point(491, 0);
            this.layoutControlItemSite.Name = "layoutControlItemSite";
            this.layoutControlItemSite.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 3, 3, 3);
            this.layoutControlItemSite.Size = new System.Drawing.Size(493, 32);
            this.layoutControlItemSite.Text = TS.Translate("Site");
            this.layoutControlItemSite.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItemSite.TextSize = new System.Drawing.Size(26, 19);
            this.layoutControlItemSite.TextToControlDistance = 25;
            // 
            // layoutControlItemPersistLogin
            // 
            this.layoutControlItemPersistLogin.Control = this.chkPersistCredentials;
            this.layoutControlItemPersistLogin.Location = new System.Drawing.Point(0, 741);
            this.layoutControlItemPersistLogin.Name = "layoutControlItemPersistLogin";
            this.layoutControlItemPersistLogin.Size = new System.Drawing.Size(327, 36);
            this.layoutControlItemPersistLogin.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemPersistLogin.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(327, 741);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(426, 36);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemConnect
            // 
            this.layoutControlItemConnect.Control = this.btnConnect;
            this.layoutControlItemConnect.Location = new System.Drawing.Point(753, 741);
            this.layoutControlItemConnect.Name = "layoutControlItemConnect";
            this.layoutControlItemConnect.Size = new System.Drawing.Size(231, 36);
            this.layoutControlItemConnect.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemConnect.TextVisible = false;
            // 
            // m_grpCtrlConnectionStatus
            // 
            this.m_grpCtrlConnectionStatus.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutControlItemWaitAnimation,
            this.m_layoutItemConnectionProgress,
            this.layoutControlItemIconComplete});
            this.m_grpCtrlConnectionStatus.Location = new System.Drawing.Point(0, 617);
            this.m_grpCtrlConnectionStatus.Name = "m_grpCtrlConnectionStatus";
            this.m_grpCtrlConnectionStatus.Size = new System.Drawing.Size(984, 124);
            this.m_grpCtrlConnectionStatus.Text = TS.Translate("Connection Status");
            // 
            // m_layoutControlItemWaitAnimation
            // 
            this.m_layoutControlItemWaitAnimation.ContentVisible = false;
            this.m_layoutControlItemWaitAnimation.Control = this.m_waitAnimation;
            this.m_layoutControlItemWaitAnimation.Location = new System.Drawing.Point(49, 0);
            this.m_layoutControlItemWaitAnimation.MinSize = new System.Drawing.Size(36, 35);
            this.m_layoutControlItemWaitAnimation.Name = "layoutControlItemWaitAnimation";
            this.m_layoutControlItemWaitAnimation.Size = new System.Drawing.Size(57, 68);
            this.m_layoutControlItemWaitAnimation.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutControlItemWaitAnimation.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutControlItemWaitAnimation.TextVisible = false;
            // 
            // m_layoutItemConnectionProgress
            // 
            this.m_layoutItemConnectionProgress.Control = this.m_lblConnectionProgress;
            this.m_layoutItemConnectionProgress.Location = new System.Drawing.Point(106, 0);
            this.m_layoutItemConnectionProgress.MinSize = new System.Drawing.Size(6, 25);
            this.m_layoutItemConnectionProgress.Name = "layoutControlItemConnectionProgress";
            this.m_layoutItemConnectionProgress.Size = new System.Drawing.Size(854, 68);
            this.m_layoutItemConnectionProgress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutItemConnectionProgress.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutItemConnectionProgress.TextVisible = false;
            // 
            // layoutControlItemIconComplete
            // 
            this.layoutControlItemIconComplete.Control = this.m_lblIconComplete;
            this.layoutControlItemIconComplete.CustomizationFormText = TS.Translate("layoutControlItemIconComplete");
            this.layoutControlItemIconComplete.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemIconComplete.MinSize = new System.Drawing.Size(21, 25);
            this.layoutControlItemIconComplete.Name = "layoutControlItemIconComplete";
            this.layoutControlItemIconComplete.Size = new System.Drawing.Size(49, 68);
            this.layoutControlItemIconComplete.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemIconComplete.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemIconComplete.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 48);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup1;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(354, 167);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup1});
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(330, 120);
            // 
            // tabbedControlGroup2
            // 
            this.tabbedControlGroup2.Location = new System.Drawing.Point(0, 266);
            this.tabbedControlGroup2.Name = "tabbedControlGroup2";
            this.tabbedControlGroup2.SelectedTabPage = this.layoutControlGroup2;
            this.tabbedControlGroup2.Size = new System.Drawing.Size(354, 95);
            this.tabbedControlGroup2.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2});
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(330, 48);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 214);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(528, 69);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_lblIconComplete;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 319);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(354, 1);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ConnectControllerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1004, 797);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("frmConnectController.IconOptions.SvgImage")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 524);
            this.Name = "frmConnectController";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Connect to Controller");
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConnectControllerForm_FormClosed);
            this.Resize += new System.EventHandler(this.m_layoutControlMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.m_rbAuto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_cboSerialModemType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboModemCOMPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.messageBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtModemInitString.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSkyPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSerialNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtModemPhoneNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtServerIPAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rbManual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lookupServerIPAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ServerIPAddressSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtControllerIPAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPersistCredentials.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDataSyncPolicyDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboDataSyncPolicy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtPin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editControllerName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lookupControllerServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ServerInstanceSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemControllerServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemControllerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutGroupAuthentication)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpDataSyncPolicy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDataSyncPolicy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDataSyncDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutGroupServerIPAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDiscoverControllers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupServerIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemServerIpLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemServerIpAuto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemManualServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemServerIpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutGroupSkytunnel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemControllerSN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSkyTunnelPasword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControlGroupPhysicalComms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTelephoneNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemInitializationString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPersistLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpCtrlConnectionStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControlItemWaitAnimation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutItemConnectionProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIconComplete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
