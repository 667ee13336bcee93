using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class DiscoverControllerForm : DevExpress.XtraEditors.XtraForm
    {

        public enum PickerMode
        {
            /// <summary>
            /// In this mode the scan will add all discovered controllers to the list
            /// and allow the operator to enrol any number of controllers. Identifying
            /// a controllers position is left to the operator.
            /// </summary>
			Browse = 0,
            /// <summary>
            /// In this mode the form will automatically close as soon as a controller
            /// to enrol has been chosen. After calling ShowDialog, the user should 
            /// check the ChosenControllerDetails property to get the details of the 
            /// controller they elected to enrol.
            /// </summary>
            Select = 1
        }

        #region Private Members

        IXLAVO.Integriti.SharedTypes.RPCInterfaces.DiscoveredController m_chosenController;
		IXLAVO.Integriti.SharedTypes.RPCInterfaces.IControllerDiscoveryContext m_discovery;
        PickerMode m_mode = PickerMode.Browse; 
		private System.ComponentModel.BindingList<ScanStatusRow> m_scanStatusRows = new BindingList<ScanStatusRow>();
        private BindingList<IXLAVO.Integriti.SharedTypes.RPCInterfaces.DiscoveredController> m_discoveredControllers = new BindingList<IXLAVO.Integriti.SharedTypes.RPCInterfaces.DiscoveredController>();
		private Dictionary<Guid, ServerInstance> m_controllerServers = new Dictionary<Guid, ServerInstance>();

        #endregion
        #region Constructor

        public DiscoverControllerForm(PickerMode mode = PickerMode.Browse)
        {
			m_mode = mode;
            InitializeComponent();

			// Modify the behaviour if the form, if the form was opened with an eye to allowing the user to
			// select a controller to enrol.
			if (m_mode == PickerMode.Select)
			{
                // In Select mode both editors read "Select". The already-enrolled button is
                // enabled too, so an enrolled controller can also be handed back.
                m_repositoryItemEnrolButton.Buttons[0].Caption = TS.Translate("Select");
                m_btnAlreadyEnrolled.Buttons[0].Caption = TS.Translate("[Select]");
                m_btnAlreadyEnrolled.Buttons[0].Enabled = true;
			}

			// Fetch the controller servers we can use for enrolment.
			foreach (ServerInstance controllerServer in ClientContext.ClientSession.Services.UtilityServices.GetControllerServersForControllerEnrolment())
				m_controllerServers.Add(controllerServer.ID, controllerServer);

			// Configure and open the discovery port
			m_discovery = ClientContext.ClientSession.Services.HardwareServices.CreateControllerDiscovery();
			m_discovery.DiscoveryProgress += L_Discovery_Progress;
			m_discovery.ControllerDiscovered += L_Discovery_ControllerDiscovered;

            m_BindingSourceScanProgress.DataSource = m_scanStatusRows;
            m_bindingDiscoveredDevices.DataSource = m_discoveredControllers;
        }

		public DiscoveredController ChosenControllerDetails
		{
			get { return m_chosenController; }
			set { m_chosenController = value; }
		}

        #endregion
        #region Private Methods

        private void m_btnStandardScan_Click(object sender, EventArgs e)
        {
			
            try
            {
                _PreScan();
				// false selects the standard scan. The push variant passes true.
				m_discovery.ScanAutomatic(false);
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, TS.Translate("Error scanning for new controllers"));
			}
		}

		private void m_btnScanPush_Click(object sender, EventArgs e)
		{
			try
			{
				_PreScan();
                m_discovery.ScanAutomatic(true);		//true for push scanning (with controller)
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, TS.Translate("Error scanning for new controllers"));
			}
		}

        private void m_btnScanRange_Click(object sender, EventArgs e)
        {
            try
            {
                _PreScan();
                // Errors from the address, the host count or the scan all land in the catch below
                // and are shown to the operator. A bad host count is reported after the timeout
                // timer has already started.
                m_discovery.ScanRange(IPAddress.Parse(m_txtScanRangeIPAddress.Text), int.Parse(m_txtScanRangeNumHosts.Text));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, TS.Translate("Error scanning for new controllers"));
            }
        }

		private void frmDiscoverController_Shown(object sender, EventArgs e) {
			// Opening the dialog starts a local network scan straight away, through the same path
			// as the button.
			btnStandardScan.PerformClick();
		}

		private void frmDiscoverController_FormClosed(object sender, FormClosedEventArgs e) {
			// The remote discovery object is released when the form closes, whatever way it was
			// closed.
			IXLAVO.RPC.Util.ReleaseRemoteObject(m_discovery);
		}

		private void _gridViewDiscoveredDevices_DoubleClick(object sender, EventArgs e) {
			_DoEnrol();
		}

		private void btnEnrol_Click(object sender, EventArgs e) {
			_DoEnrol();
		}

		private void _DoEnrol() {
            switch(m_mode)
            {
                case PickerMode.Browse :
                    _DoEnrolController();
                    break;

                case PickerMode.Select:
                    // When no row is focused, the dialog stays open and no controller is chosen.
                    if (m_gridViewDiscoveredControllers.FocusedRowHandle < 0) return;

                        DiscoveredController discoveredController = m_gridViewDiscoveredControllers.GetRow(m_gridViewDiscoveredControllers.FocusedRowHandle) as DiscoveredController;

                        this.ChosenControllerDetails = discoveredController;
                        // Setting DialogResult before Close lets the caller check OK and then read
                        // ChosenControllerDetails.
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    break;
            }         
        }

		private void btnClose_Click(object sender, EventArgs e) {
			Close();
		}

		private void m_timerScanCompleteTimeout_Tick(object sender, EventArgs e) {
			// Shut off the timer.
			m_timerScanCompleteTimeout.Stop();

			// This timer fires when starting a scan and not getting a "scan complete" notice
			// within a sensible amount of time.
			System.Windows.Forms.MessageBox.Show(TS.Translate("No Controller Server responded to the request to scan for controllers. Check that the controller server service is running."),
					TS.Translate("Error Discovering Controllers"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void L_repositoryItemProgress_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e) {
			ScanProgress info = e.Value as ScanProgress;
			if (info == null) return;

			e.DisplayText = info.Description;
		}

		private void L_Discovered_Controllers_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e) {
			if (e.Column == m_columnServerID) {
				DiscoveredController discoveredController = e.Row as DiscoveredController;

				ServerInstance controllerServer;
				// The Server column is unbound and shows the host name of the reporting server. It
				// is left blank when the row or server ID is not among the servers fetched at
				// startup.
				if (discoveredController != null && m_controllerServers.TryGetValue(discoveredController.ServerID, out controllerServer)) {
					e.Value = controllerServer.HostName;
				}
				else
					e.Value = null;
			}
		}

		private void _gridViewDiscoveredDevices_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e) {
        
			if (e.Column != m_columnEnrolled) return;

			DiscoveredController discoveredController = m_gridViewDiscoveredControllers.GetRow(e.RowHandle) as DiscoveredController;
			if (discoveredController == null) return;

			// Enrolled rows swap to the other button editor, which stays disabled except in Select
			// mode.
			if (discoveredController.Enrolled) {
				// This controller has been enrolled already.
				e.RepositoryItem = m_btnAlreadyEnrolled;
			}
		}

		private void _gridViewDiscoveredDevices_RowStyle(object sender, RowStyleEventArgs e) {
			DiscoveredController discoveredController = m_gridViewDiscoveredControllers.GetRow(e.RowHandle) as DiscoveredController;
			if (discoveredController == null) return;

			if (discoveredController.FromPreviousScan)
			{
				// Using a tiny bit of quirky code, to include "Dev Express" default item color.
				var s = DevExpress.Skins.CommonSkins.GetSkin(this.LookAndFeel);
				// The skin's disabled-text colour is used so greyed rows match the current look
				// and feel.
				e.Appearance.ForeColor = s.Colors.GetColor(DevExpress.Skins.CommonColors.DisabledText);
			}
		}

		private void L_Discovery_Progress(object sender, DiscoveryProgressEventArgs e) {
			// Discovery events can arrive off the UI thread. They are re-posted with BeginInvoke
			// so the bound lists and the grid are only touched on the UI thread, and the remote
			// caller does not wait for the UI.
			if (this.InvokeRequired) { this.BeginInvoke((EventHandler<IXLAVO.Integriti.SharedTypes.RPCInterfaces.DiscoveryProgressEventArgs>)L_Discovery_Progress, sender, e); return; }

			// Once we receive even a single progress event, we shut off the timeout timer
			// and just leave the activity to complete - or not as might be the case.
			m_timerScanCompleteTimeout.Stop();

			// Binding is suspended while the row is added or changed, and resumed in the finally
			// block so a failure does not leave the grid frozen.
			m_BindingSourceScanProgress.SuspendBinding();
			try {
				// Update the information for the progress of this device.
				ScanProgress p = new ScanProgress(e.Current, e.Max, e.Description);
				// The scan status grid keeps one row per controller server. The first event from a
				// server adds its row, and later events only replace that row's progress.
				ScanStatusRow existingProgressDetails = m_scanStatusRows.FirstOrDefault(row => row.ServerID.Equals(e.ServerID));
				if (existingProgressDetails == null) {
					// The server list is fetched again here rather than read from
					// m_controllerServers, and the row takes the host name of the matching server.
					ServerInstance controllerServer = ClientContext.ClientSession.Services.UtilityServices.GetControllerServersForControllerEnrolment().Find(server => server.ID == e.ServerID);
					existingProgressDetails = new ScanStatusRow (e.ServerID, controllerServer.HostName, p);
					m_BindingSourceScanProgress.Add(existingProgressDetails);
				}
				else
					existingProgressDetails.Description = p;
			}
			finally {
				m_BindingSourceScanProgress.ResumeBinding();
			}
		}

		private void L_Discovery_ControllerDiscovered(object sender, ControllerDiscoveredEventArgs e) {
			// Re-posted to the UI thread for the same reason as the progress handler, since this
			// handler changes a list bound to the grid.
			if (this.InvokeRequired) { this.BeginInvoke((EventHandler<IXLAVO.Integriti.SharedTypes.RPCInterfaces.ControllerDiscoveredEventArgs>)L_Discovery_ControllerDiscovered, sender, e); return; }

			// We found a controller.
			_UpdateDiscovered(e.Controller);
		}

		private void _UpdateDiscovered(DiscoveredController controller) {
			// Try to find this controller.
			for (int i = 0; i < m_discoveredControllers.Count; i++) {
				// Controllers are matched by serial number. A repeat report replaces the entry in
				// place and keeps its position, so the list never holds the same serial twice.
				if (m_discoveredControllers[i].SerialNumber.Equals(controller.SerialNumber)) {
					// This controller is an update of an existing one. Replace the existing one.
					m_discoveredControllers[i] = controller;
					return;
				}
			}
			// This controller is a new one, add it.
			m_discoveredControllers.Add(controller);
		}

		private void _PreScan() {
			m_bindingDiscoveredDevices.SuspendBinding();
			try {
				// Everything already listed is marked as coming from an earlier scan, so RowStyle
				// greys it out. A controller reported again is replaced by the fresh object.
				foreach (var device in m_discoveredControllers)
					device.FromPreviousScan = true;
			}
			finally {
				// This is in the finally block so the grid redraws with the new marks even if
				// setting one of them throws.
				m_bindingDiscoveredDevices.ResetBindings(false);
			}
            
            // Each scan restarts the 3000 ms timeout. The first progress event from any server
            // stops it, so the warning only appears when no server answers within 3 seconds.
            m_timerScanCompleteTimeout.Interval = 3000;
			m_timerScanCompleteTimeout.Start();
        }

		private void _DoEnrolController() {
			if (m_gridViewDiscoveredControllers.FocusedRowHandle < 0)
				return;

			DiscoveredController discoveredController = m_gridViewDiscoveredControllers.GetRow(m_gridViewDiscoveredControllers.FocusedRowHandle) as DiscoveredController;
			// In Browse mode an enrolled controller is not enrolled a second time.
			if (discoveredController.Enrolled)
				return;

			// A stored controller with the same serial number is reused rather than duplicated.
			// Its name and connection settings below are overwritten.
			var existing = ClientContext.ClientSession.DataServices.CreateQuery<Controller>().Where(Filter.Equal("SerialNumber", discoveredController.SerialNumber)).List();
			Controller controller = existing.Count > 0 ? existing[0] : (Controller)ClientContext.ClientSession.DataServices.GetController(default(ControllerType));

			controller.SerialNumber = discoveredController.SerialNumber;
			controller.Name = TS.TranslateFS("New Controller ({0})", discoveredController.SerialNumber);
			controller.ConnectionMode = Controller.ConnectionModes.Client;
			controller.ConflictResolutionMode = Controller.ConflictResolutionModes.ControllerWins;
			controller.PrimaryConnectionType = Controller.ConnectionTypes.TCPIP;

			// Create a new editing session.
			EditController editController = new EditController();
			editController.DataSource = controller;

			// The enrol form shares this form's discovery context, so it must close before this
			// form releases it.
			using (EnrolControllerForm enrolForm = new EnrolControllerForm(controller, discoveredController, m_discovery))
			{
				((Form)enrolForm).ShowDialog();
			}
		}

		#endregion

        #region Classes

        public class ScanProgress : IXLAVO.Util.ConvertibleBase, IConvertible
		{
			#region Private Members

			int m_current;
			int m_max;

			#endregion

			#region Constructor

			// Only used internally to make life easier for the remote interface exchange.
			internal ScanProgress(int current, int max, string description) {
				m_current = current;
				m_max = max;
				// The counts are added to the text, so a description "Scanning" with 3 of 10 reads
				// "Scanning (3/10)".
				Description = String.Format("{0} ({1}/{2})", description, current, max);
			}

			#endregion

			#region Public Members

			internal string Description { get; private set; }

			internal int Percent {
				get {
					if (m_max <= 0)
						return 100;
					// The value is truncated, not rounded. For example, current 25 and max 200
					// give 12, and current 199 of 200 gives 99. A max of zero or less counts as
					// complete, so the division never runs with a zero divisor.
					return (int)(((double)m_current / (double)m_max) * 100);
				}
			}

			/// <summary>
			/// The progress bar column is bound to this object. IConvertible lets the bar read it
			/// as an Int32 percent, and CustomDisplayText supplies the caption.
			/// </summary>
			TypeCode IConvertible.GetTypeCode() {
				return TypeCode.Int32;
			}

			int IConvertible.ToInt32(IFormatProvider provider) {
				return this.Percent;
			}

			#endregion
		}

		public class ScanStatusRow {
			private Guid m_serverID;
			private string m_panelServerName;
			private ScanProgress m_description;

			public ScanStatusRow(Guid serverID, string panelServerName,
				ScanProgress description) {
				this.ServerID = serverID;
				this.PanelServerName = panelServerName;
				this.Description = description;
			}

			public Guid ServerID { get { return m_serverID; } private set { m_serverID = value; } }
			public string PanelServerName { get { return m_panelServerName; } private set { m_panelServerName = value; } }

			public ScanProgress Description {
				get { return m_description; }
				set { m_description = value; }
			}
		}
		#endregion
	}
}
