/*
 * Shows and drives the call queue of one intercom system in a DevExpress grid. SetIntercomSystem
 * must run first: it loads the device and its endpoint IDs, after which queue and device-state
 * events from the remote query object are debounced, brought onto the UI thread and merged into
 * m_callQueue, the list behind the grid. The focused row, together with the Origin/Destination
 * choice, picks the endpoint that every call, volume and door command targets, and
 * UpdateCommandStates enables buttons from that row's queue type. Video of devices associated with
 * the endpoint is shown inline or in a separate panel. ReleaseResources, also run from Dispose,
 * stops both throttles and releases the remote query.
 */
using System;
using IXLAVO.Integriti.VectorGraphics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Integration.Common;
using Util = IXLAVO.Integriti.Integration.Client.Util;

namespace App.Schematics
{
    public class IntercomSystemControl: XtraUserControl
    {
        /// <summary>
        /// Queue and device-state events each have their own throttle, so a burst of either kind
        /// within 100 ms collapses into fewer UI refreshes.
        /// </summary>
        private readonly ThrottledAction _changedThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(100));
        private readonly ThrottledAction _deviceStateThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(100));
        /// <summary>
        /// Set only by SetIntercomSystem and refreshed by DeviceStateChanged; it is null until the
        /// first call, and code that reads its ID or Children relies on that call having happened.
        /// </summary>
        private IntercomSystemDevice m_device;
        /// <summary>
        /// Remote query object created per control; it raises the change events and hands out
        /// queued changes, and is released and nulled in ReleaseResources.
        /// </summary>
        private IIntercomSystemQuery m_commands;
        private CctvViewerCollection m_videoControl;
        /// <summary>
        /// Grid rows; matching in Remove and Contains uses IntercomQueueData equality, so a later
        /// update for the same call is treated as the same row.
        /// </summary>
        private List<IntercomQueueData> m_callQueue = new List<IntercomQueueData>();
        /// <summary>
        /// IDs of the IntercomPointDevice children of m_device, used to drop queue changes that
        /// concern other systems; empty until SetIntercomSystem runs.
        /// </summary>
        IEnumerable<Guid> m_endpointGuids = new List<Guid>();

        public IntercomSystemControl() {
            InitializeComponent();
            // Events are wired immediately, so a change can arrive before SetIntercomSystem; the
            // endpoint filter is still empty then, so only removals get through.
            m_commands = ClientContext.ClientSession.Services.IntercomSystemServices.CreateIntercomSystemQuery();
            m_commands.QueueChanged += IntercomCommands_QueueChanged;
            m_commands.DeviceStateChanged += IntercomCommands_DeviceStateChanged;
            InitializeVideoControl();

            // Fills the queue-type editor used by the QueueType column so the enum values display
            // as combo items.
            ActionHelpers.PopulateEnumItems(cboQueueType, typeof(IntercomQueueType));
        }

        /// <summary>
        /// Raised after each merge of queue changes, so a host can re-read DisplayText, whose count
        /// has changed.
        /// </summary>
        public event EventHandler Updated;

        protected void OnUpdated()
        {
            Updated?.Invoke(this, new EventArgs());
        }

        public string DisplayText
        {
            get
            {
                // For example, with no device selected and three queued calls this gives the
                // translated "No Intercom System Selected" followed by " (3)".
                return $"{m_device?.ToString() ?? "No Intercom System Selected".Translate()} ({m_callQueue.Count})";
            }
        }

        /// <summary>
        /// Serialised grid column layout as text, so a host can store and restore the user's column
        /// arrangement.
        /// </summary>
        public string GridLayout
        {
            get
            {
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    CallQueueGridView.SaveLayoutToStream(memoryStream);
                    // Saving leaves the position at the end; without rewinding, the reader would
                    // return an empty string.
                    memoryStream.Seek (0, System.IO.SeekOrigin.Begin);
                    return new System.IO.StreamReader(memoryStream).ReadToEnd();
                }
            }
            set
            {
                // The string is encoded as UTF-8 before restoring, which matches the reader's
                // default decoding in the getter.
                var memoryStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(value));
                CallQueueGridView.RestoreLayoutFromStream(memoryStream);
            }
        }

        /// <summary>
        /// Creates the embedded CCTV viewer and places it in the video frame item, which the
        /// designer leaves without a control.
        /// </summary>
        private void InitializeVideoControl()
        {
            m_videoControl = new CctvViewerCollection();
            m_videoControl.Show();
            m_videoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            m_videoControl.IsPanelVisible = true;
            layoutItemVideoFrame.Control = m_videoControl;
            layoutItemVideoFrame.TextVisible = false;
        }

        /// <summary>
        /// Binds the control to one intercom system: loads the device, collects its endpoint IDs,
        /// points the query at it, then sets visibility and enabled states.
        /// </summary>
        internal void SetIntercomSystem(Guid operationalGuid)
        {
            m_device = ClientContext.ClientSession.DataServices.GetObjectById<IntercomSystemDevice>(operationalGuid);
            // ToList runs the database query once; the Select over that list is lazy, so each
            // Contains in the merge step re-projects the stored list rather than querying again.
            m_endpointGuids = ClientContext.ClientSession.DataServices.Query<IntercomPointDevice>()
                    .Where(ip => ip.Parent == m_device)
                    .ToList()
                    .Select(ip => ip.ID);
            m_commands.InitialiseIntercomSystem(operationalGuid);

            InitialiseForDevice();
            // The queue is only fed while the persisted connection runs, so the operator is told
            // when it is disabled instead of seeing an empty grid.
            if (m_device.PersistedConnectionRunMode == PersistedConnectionRunMode.Disabled)
            {
                MessageBox.Show("WARNING: Call queue will not be shown until 'Maintain Persisted Connection' is enabled", "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Hides every command the device cannot perform; item visibilities are set before each
        /// group's so a group whose items are all hidden is hidden too.
        /// </summary>
        private void InitialiseForDevice()
        {
            layoutItemAnswerCall.Visibility = Util.CanPerformIntercomCommand(m_device, IntercomCommand.AnswerCall) ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutItemEndCall.Visibility = Util.CanPerformIntercomCommand(m_device, IntercomCommand.EndCall) ? LayoutVisibility.Always : LayoutVisibility.Never;
            // Depends on the two lines above: the basic group stays visible if either Answer or
            // End is allowed.
            layoutGroupBasicCallCommands.Visibility = layoutGroupBasicCallCommands.Items.Any(x => x.Visibility == LayoutVisibility.Always) ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutItemEndpointVolume.Visibility = Util.CanPerformIntercomCommand(m_device, IntercomCommand.Volume) ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutItemForwardCall.Visibility = Util.CanPerformIntercomCommand(m_device, IntercomCommand.ForwardCall) ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutItemHoldCall.Visibility = Util.CanPerformIntercomCommand(m_device, IntercomCommand.HoldCall) ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutGroupAdvancedCallCommands.Visibility = layoutGroupAdvancedCallCommands.Items.Any(x => x.Visibility == LayoutVisibility.Always) ? LayoutVisibility.Always : LayoutVisibility.Never;
            // Door control is shown as a whole group, decided by one door-command check instead of
            // per button.
            layoutGroupDoorControl.Visibility = Util.CanPerformIntercomDoorCommand(m_device) ? LayoutVisibility.Always : LayoutVisibility.Never;
            layoutItemPTT.Visibility = Util.CanPerformIntercomCommand(m_device, IntercomCommand.SimulateButtonPress) ? LayoutVisibility.Always : LayoutVisibility.Never;

            // Visibility alone does not reflect the focused row, so enabled states are refreshed
            // here as well.
            UpdateCommandStates();
        }

        /// <summary>
        /// Enables buttons from the focused row's queue type. For example, a CallRequest row
        /// enables Answer, End, volume and PTT but not Hold or Forward, while a CallConnected row
        /// enables all of these but Answer; with no row every command is disabled.
        /// </summary>
        private void UpdateCommandStates()
        {
            var queueData = CallQueueGridView.GetFocusedRow() as IntercomQueueData;
            btnAnswerCall.Enabled = queueData != null && queueData.QueueType == IntercomQueueType.CallRequest;
            btnEndCall.Enabled = queueData != null && (queueData.QueueType == IntercomQueueType.CallConnected || queueData.QueueType == IntercomQueueType.CallRequest);
            btnLock.Enabled = queueData != null;
            btnUnlock.Enabled = queueData != null;
            trkBarVolume.Enabled = queueData != null && (queueData.QueueType == IntercomQueueType.CallConnected || queueData.QueueType == IntercomQueueType.CallRequest);
            btnHoldCall.Enabled = queueData != null && queueData.QueueType == IntercomQueueType.CallConnected;
            btnForwardCall.Enabled = queueData != null && queueData.QueueType == IntercomQueueType.CallConnected;
            // Both video buttons need at least one known end of the call, because the endpoint is
            // looked up by origin or destination ID.
            btnShowVideo.Enabled = btnVideoNewWindow.Enabled = queueData != null && (queueData.OriginDeviceId != Guid.Empty || queueData.DestinationDeviceId != Guid.Empty);
            btnSimulatePTT.Enabled = queueData != null && (queueData.QueueType == IntercomQueueType.CallConnected || queueData.QueueType == IntercomQueueType.CallRequest);
            chkOrigin.Enabled = queueData != null && queueData.OriginDeviceId != Guid.Empty;
            chkDestination.Enabled = queueData != null && queueData.DestinationDeviceId != Guid.Empty;
            // When only one end is known, its radio option is checked so commands target that end;
            // when both are known the user's choice is kept, and nothing is ever unchecked here.
            if (queueData != null && queueData.OriginDeviceId != Guid.Empty && queueData.DestinationDeviceId == Guid.Empty)
            {
                chkOrigin.Checked = true;
            }
            if (queueData != null && queueData.DestinationDeviceId != Guid.Empty && queueData.OriginDeviceId == Guid.Empty)
            {
                chkDestination.Checked = true;
            }
        }

        /// <summary>
        /// Clears the embedded video, sends the viewer behind the layout and resets the toggle
        /// caption; used when the focus changes, on toggling off and before opening video
        /// elsewhere.
        /// </summary>
        private void SwitchViewMode()
        {
            m_videoControl.ClearViewers();
            m_videoControl.SendToBack();
            btnShowVideo.Text = "Show Associated Video".Translate();
        }

        /// <summary>
        /// Refreshes the control when the commands changed.
        /// </summary>
        private void IntercomCommands_DeviceStateChanged(object sender, EventArgs e)
        {
            // slightly delayed action, throttled
            _deviceStateThrottle.Debounce(delegate
            {
                // cross-thread
                Invoke(new MethodInvoker(DeviceStateChanged));
            }, true);
        }

        /// <summary>
        /// Refreshes the control when the call queue changed.
        /// </summary>
        private void IntercomCommands_QueueChanged(object sender, EventArgs e)
        {
            // slightly delayed action, throttled
            _changedThrottle.Debounce(delegate
            {
                CallQueueChanged();
            }, true);
        }

        /// <summary>
        /// Apply the getQueueChanges to UI.
        /// </summary>
        private void CallQueueChangedAction()
        {
            // Entries are applied in the order the query returns them, so a later entry for the
            // same call in one batch wins unless it is older.
            foreach (var iqd in m_commands.GetQueueChanges())
            {
                // Skips changes whose origin and destination both lie outside this system;
                // removals always pass, and List.Remove on an absent entry does nothing.
                if (!m_endpointGuids.Contains(iqd.OriginDeviceId) && !m_endpointGuids.Contains(iqd.DestinationDeviceId) && !iqd.Removed)
                    continue;
                // Example of the update rule: if the queued entry for a call has TimeAdded 5 and
                // an update for that call arrives with TimeAdded 3, the Any test finds the newer
                // queued entry and the update is dropped; with TimeAdded 7 the old entry is
                // replaced and moved to the end.
                if (iqd.Removed)
                    m_callQueue.Remove(iqd);
                else if (m_callQueue.Contains(iqd))
                {
                    // Re-adding moves an existing call to the end of the list so its entry is
                    // replaced with the newer data. This happens unless the queued entry for the
                    // same call is newer than the incoming one; Remove and Contains rely on the equality
                    // defined by IntercomQueueData, not on reference identity.
                    if (!m_callQueue.Any(x => x.Equals(iqd) && x.TimeAdded > iqd.TimeAdded))
                    {
                        m_callQueue.Remove(iqd);
                        m_callQueue.Add(iqd);
                    }
                }
                else
                    m_callQueue.Add(iqd);
            }

            // The same list instance is reassigned and then the view is refreshed, so the grid
            // shows in-place changes to m_callQueue.
            CallQueueDataBindingSource.DataSource = m_callQueue;
            CallQueueGridView.RefreshData();
            OnUpdated();
            // The focused row may have changed or been removed, so the button states are
            // recomputed after the refresh.
            UpdateCommandStates();
        }

        /// <summary>
        /// Resolves which endpoint a command acts on: the focused row, or a given row, plus the
        /// Origin/Destination choice; returns null if there is no row or the chosen ID is not a
        /// child of the device.
        /// </summary>
        private IntegratedDeviceEndpoint GetEndpointWithFocus(IntercomQueueData queueData = null)
        {
            queueData = queueData ?? CallQueueGridView.GetFocusedRow() as IntercomQueueData;
            if (queueData == null) return null;
            
            // chkOrigin and chkDestination share radio group 1, so checking one unchecks the
            // other; origin is checked at start.
            var endpointGuid = chkOrigin.Checked ? queueData.OriginDeviceId : queueData.DestinationDeviceId;
            return m_device.Children.FirstOrDefault(child => child.ID == endpointGuid);
        }

        /// <summary>
        /// Any inline video belongs to the previous row, so it is cleared before the buttons are
        /// re-evaluated for the new row.
        /// </summary>
        private void CallQueueGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            SwitchViewMode();
            UpdateCommandStates();
        }

        private void BtnAnswerCall_Click(object sender, EventArgs e)
        {
            using (new WaitFormScope("Answering Intercom Call".Translate(), "Please wait...".Translate()))
            {
                // The row is read once and passed on, so the endpoint and the ElementId sent to
                // the service come from the same row.
                var selectedQueue = CallQueueGridView.GetFocusedRow() as IntercomQueueData;
                var endpoint = GetEndpointWithFocus(selectedQueue);
                if (endpoint != null)
                {
                    ClientContext.ClientSession.Services.IntercomSystemServices.AnswerIntercomCall(endpoint, selectedQueue.ElementId);
                }
            }
        }

        private void BtnEndCall_Click(object sender, EventArgs e)
        {
            using (new WaitFormScope("Ending Intercom Call".Translate(), "Please wait...".Translate()))
            {
                var selectedQueue = CallQueueGridView.GetFocusedRow() as IntercomQueueData;
                var endpoint = GetEndpointWithFocus(selectedQueue);
                if (endpoint != null)
                {
                    ClientContext.ClientSession.Services.IntercomSystemServices.EndIntercomCall(endpoint, selectedQueue.ElementId);
                }
            }       
        }

        /// <summary>
        /// Fires on every value change of the slider, whose maximum the designer sets to 100, and
        /// sends that value to the focused endpoint.
        /// </summary>
        private void TrkBarVolume_EditValueChanged(object sender, EventArgs e)
        {
            using (new WaitFormScope("Changing Intercom Volume".Translate(), "Please wait...".Translate()))
            {
                var endpoint = GetEndpointWithFocus();
                if (endpoint != null)
                {
                    ClientContext.ClientSession.Services.IntercomSystemServices.SetIntercomPointVolume(endpoint, trkBarVolume.Value);
                }
            }

        }

        /// <summary>
        /// Lock and unlock act on doors associated with the chosen endpoint and need only a focused
        /// row, whatever the call state.
        /// </summary>
        private void BtnUnlock_Click(object sender, EventArgs e)
        {
            using (new WaitFormScope("Unlocking Associated Intercom Door".Translate(), "Please wait...".Translate()))
            {
                var endpoint = GetEndpointWithFocus();
                if (endpoint != null)
                {
                    Util.UnlockAssociatedIntercomDoor(endpoint);
                }
            }
        }

        private void BtnLockClick(object sender, EventArgs e)
        {
            using (new WaitFormScope("Locking Associated Intercom Door".Translate(), "Please wait...".Translate()))
            {
                var endpoint = GetEndpointWithFocus();
                if (endpoint != null)
                {
                    Util.LockAssociatedIntercomDoor(endpoint);
                }
            }
        }

        private void BtnHoldCallClick(object sender, EventArgs e)
        {
            using (new WaitFormScope("Holding Intercom Call".Translate(), "Please wait...".Translate()))
            {
                var selectedQueue = CallQueueGridView.GetFocusedRow() as IntercomQueueData;
                var endpoint = GetEndpointWithFocus(selectedQueue);
                if (endpoint != null)
                {
                    ClientContext.ClientSession.Services.IntercomSystemServices.HoldCall(endpoint, selectedQueue.ElementId);
                }
            }
        }

        /// <summary>
        /// Unlike the other call commands, this asks the operator for a destination name and passes
        /// it to the service as typed.
        /// </summary>
        private void BtnForwardCallClick(object sender, EventArgs e)
        {
            using (new WaitFormScope("Forwarding Intercom Call".Translate(), "Please wait...".Translate()))
            {
                var selectedQueue = CallQueueGridView.GetFocusedRow() as IntercomQueueData;
                var endpoint = GetEndpointWithFocus(selectedQueue);
                // Returns before the prompt, so no destination is asked for when there is no
                // target endpoint.
                if (endpoint == null) return;

                var endpointName = TextEntryDialog.Prompt("Select destination to Forward call to", "Forward To: ", null);
                ClientContext.ClientSession.Services.IntercomSystemServices.ForwardCall(endpoint, endpointName, selectedQueue.ElementId);
            }
        }

        /// <summary>
        /// Toggles inline video: if the viewer already shows endpoints, the click only clears it;
        /// otherwise it loads the devices associated with the focused endpoint.
        /// </summary>
        private void BtnShowVideoClick(object sender, EventArgs e)
        {
            var selectedQueue = CallQueueGridView.GetFocusedRow() as IntercomQueueData;
            var endpoint = GetEndpointWithFocus(selectedQueue);
            if (endpoint == null) return;

            // Read before SwitchViewMode, which clears the viewers and would make this always
            // false.
            var isShowingVideo = m_videoControl.GetDeviceEndpoints().Any();
            SwitchViewMode();
            if (isShowingVideo) return;
            m_videoControl.BringToFront();

            var configs = Util.GetAssociatedDevices(new List<DBObject>() { endpoint });
            // The caption only switches to "Close" when there is something to show, so a click
            // with no associated devices leaves the toggle in its show state.
            btnShowVideo.Text = configs.Any() ? "Close Video Stream".Translate() : "Show Associated Video".Translate();
            if (!configs.Any()) return;

            m_videoControl.AddDevices(configs, true);
            btnVideoNewWindow.Visible = true;
        }

        /// <summary>
        /// Opens video in a separate footage panel, reusing what the inline viewer shows or,
        /// failing that, the focused endpoint's associated devices.
        /// </summary>
        private void BtnVideoNewWindow_Click(object sender, EventArgs e)
        {
            // Select is lazy, so the projection over the viewer's endpoints runs when configs is
            // enumerated below, after SwitchViewMode has run.
            IEnumerable<IntegratedDeviceWithAssociation> configs = m_videoControl.GetDeviceEndpoints()
                    .Select(endpoint => new IntegratedDeviceWithAssociation(endpoint, endpoint.DefaultPtzPreset, -1));
            SwitchViewMode();
    
            if (!configs.Any())
            {
                var selectedQueue = CallQueueGridView.GetFocusedRow() as IntercomQueueData;
                var endpoint = GetEndpointWithFocus(selectedQueue);
                if (endpoint == null) return;
                configs = Util.GetAssociatedDevices(new List<DBObject>() { endpoint });
            }
   
            // Nothing is opened when neither the inline viewer nor the focused endpoint yields any
            // device.
            if (!configs.Any()) return;
            ActionHelpers.ShowCctvFootagePanel(configs, null, new FindOptions(ActionType2.DefaultFind), null);
        }
        
        /// <summary>
        /// Press and release send true and false for the whole system device, not the focused
        /// endpoint, so the simulated button stays down while the mouse is held.
        /// </summary>
        private void LayoutItemPTT_MouseDown(object sender, MouseEventArgs e)
        {
            ClientContext.ClientSession.Services.IntercomSystemServices.SimulatePTTButtonPress(m_device, true);
        }

        private void LayoutItemPTT_MouseUp(object sender, MouseEventArgs e)
        {
            ClientContext.ClientSession.Services.IntercomSystemServices.SimulatePTTButtonPress(m_device, false);
        }

        /// <summary>
        /// Can run more than once: the throttles are disposed again, but the remote query is
        /// released only while m_commands is still set.
        /// </summary>
        public void ReleaseResources()
        {
            SwitchViewMode();
            // Stopping the throttles before releasing the query keeps pending debounced work from
            // using it afterwards.
            _changedThrottle.Dispose();
            _deviceStateThrottle.Dispose();
            if (m_commands != null)
            {
                IXLAVO.RPC.Util.ReleaseRemoteObject(m_commands);
                m_commands = null;
            }
        }
        /// <summary>
        /// ReleaseResources runs whether or not disposing is true; only the designer components
        /// depend on the flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ReleaseResources();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView CallQueueGridView;
        private System.Windows.Forms.BindingSource CallQueueDataBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colDeviceId;
        private DevExpress.XtraGrid.Columns.GridColumn colQueueType;
        private DevExpress.XtraGrid.Columns.GridColumn colElementId;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginName;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginId;
        private DevExpress.XtraGrid.Columns.GridColumn colDestinationName;
        private DevExpress.XtraGrid.Columns.GridColumn colDestinationId;
        private DevExpress.XtraGrid.Columns.GridColumn colMessageText;
        private DevExpress.XtraEditors.TrackBarControl trkBarVolume;
        private DevExpress.XtraEditors.SimpleButton btnEndCall;
        private DevExpress.XtraEditors.SimpleButton btnAnswerCall;
        private DevExpress.XtraEditors.SimpleButton btnLock;
        private DevExpress.XtraEditors.SimpleButton btnUnlock;
        private DevExpress.XtraEditors.SimpleButton btnHoldCall;
        private DevExpress.XtraEditors.SimpleButton btnForwardCall;
        private DevExpress.XtraEditors.SimpleButton btnShowVideo;
        private DevExpress.XtraEditors.SimpleButton btnVideoNewWindow;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox cboQueueType;
        private DevExpress.XtraEditors.SimpleButton btnSimulatePTT;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCallQueue;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemEndpointVolume;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPTT;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemUnlockAssociatedDoors;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLockAssociatedDoors;
        private DevExpress.XtraLayout.SimpleLabelItem labelItemStatus;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemAnswerCall;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemEndCall;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemHoldCall;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemForwardCall;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemShowVideo;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemOpenVideoInNewWindow;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemVideoFrame;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupBasicCallCommands;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupAdvancedCallCommands;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupDoorControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupIntercomVideo;
        private DevExpress.XtraEditors.CheckEdit chkOrigin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.CheckEdit chkDestination;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.CallQueueDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.CallQueueGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDeviceId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQueueType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cboQueueType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colElementId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDestinationName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDestinationId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMessageText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.trkBarVolume = new DevExpress.XtraEditors.TrackBarControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.chkOrigin = new DevExpress.XtraEditors.CheckEdit();
            this.btnVideoNewWindow = new DevExpress.XtraEditors.SimpleButton();
            this.btnShowVideo = new DevExpress.XtraEditors.SimpleButton();
            this.btnForwardCall = new DevExpress.XtraEditors.SimpleButton();
            this.btnHoldCall = new DevExpress.XtraEditors.SimpleButton();
            this.btnEndCall = new DevExpress.XtraEditors.SimpleButton();
            this.btnLock = new DevExpress.XtraEditors.SimpleButton();
            this.btnAnswerCall = new DevExpress.XtraEditors.SimpleButton();
            this.btnSimulatePTT = new DevExpress.XtraEditors.SimpleButton();
            this.btnUnlock = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemCallQueue = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemEndpointVolume = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPTT = new DevExpress.XtraLayout.LayoutControlItem();
            this.labelItemStatus = new DevExpress.XtraLayout.SimpleLabelItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutGroupBasicCallCommands = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemEndCall = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemAnswerCall = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupAdvancedCallCommands = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemHoldCall = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemForwardCall = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupDoorControl = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemLockAssociatedDoors = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemUnlockAssociatedDoors = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupIntercomVideo = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemShowVideo = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemVideoFrame = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemOpenVideoInNewWindow = new DevExpress.XtraLayout.LayoutControlItem();
            this.chkDestination = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CallQueueDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CallQueueGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboQueueType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBarVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBarVolume.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOrigin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCallQueue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEndpointVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelItemStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupBasicCallCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEndCall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAnswerCall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAdvancedCallCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemHoldCall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemForwardCall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupDoorControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLockAssociatedDoors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemUnlockAssociatedDoors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupIntercomVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemShowVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemVideoFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOpenVideoInNewWindow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDestination.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.CallQueueDataBindingSource;
            this.gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.gridControl1.Location = new System.Drawing.Point(103, 12);
            this.gridControl1.MainView = this.CallQueueGridView;
            this.gridControl1.Margin = new System.Windows.Forms.Padding(4);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cboQueueType});
            this.gridControl1.Size = new System.Drawing.Size(1174, 582);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.CallQueueGridView});
            // 
            // CallQueueDataBindingSource
            // 
            this.CallQueueDataBindingSource.DataSource = typeof(IntercomQueueData);
            // 
            // CallQueueGridView
            // 
            this.CallQueueGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDeviceId,
            this.colQueueType,
            this.colElementId,
            this.colOriginName,
            this.colOriginId,
            this.colDestinationName,
            this.colDestinationId,
            this.colMessageText});
            this.CallQueueGridView.DetailHeight = 512;
            this.CallQueueGridView.FixedLineWidth = 3;
            this.CallQueueGridView.GridControl = this.gridControl1;
            this.CallQueueGridView.Name = "CallQueueGridView";
            this.CallQueueGridView.OptionsBehavior.AutoPopulateColumns = false;
            this.CallQueueGridView.OptionsBehavior.Editable = false;
            this.CallQueueGridView.OptionsView.ShowIndicator = false;
            this.CallQueueGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.CallQueueGridView_FocusedRowChanged);
            // 
            // colDeviceId
            // 
            this.colDeviceId.FieldName = "DeviceId";
            this.colDeviceId.MinWidth = 30;
            this.colDeviceId.Name = "colDeviceId";
            this.colDeviceId.Width = 112;
            // 
            // colQueueType
            // 
            this.colQueueType.ColumnEdit = this.cboQueueType;
            this.colQueueType.FieldName = "QueueType";
            this.colQueueType.MinWidth = 30;
            this.colQueueType.Name = "colQueueType";
            this.colQueueType.OptionsColumn.ReadOnly = true;
            this.colQueueType.Visible = true;
            this.colQueueType.VisibleIndex = 0;
            this.colQueueType.Width = 112;
            // 
            // cboQueueType
            // 
            this.cboQueueType.AutoHeight = false;
            this.cboQueueType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboQueueType.Name = "cboQueueType";
            // 
            // colElementId
            // 
            this.colElementId.FieldName = "ElementId";
            this.colElementId.MinWidth = 30;
            this.colElementId.Name = "colElementId";
            this.colElementId.Width = 112;
            // 
            // colOriginName
            // 
            this.colOriginName.FieldName = "OriginName";
            this.colOriginName.MinWidth = 30;
            this.colOriginName.Name = "colOriginName";
            this.colOriginName.Visible = true;
            this.colOriginName.VisibleIndex = 1;
            this.colOriginName.Width = 112;
            // 
            // colOriginId
            // 
            this.colOriginId.FieldName = "OriginId";
            this.colOriginId.MinWidth = 30;
            this.colOriginId.Name = "colOriginId";
            this.colOriginId.Visible = true;
            this.colOriginId.VisibleIndex = 2;
            this.colOriginId.Width = 112;
            // 
            // colDestinationName
            // 
            this.colDestinationName.FieldName = "DestinationName";
            this.colDestinationName.MinWidth = 30;
            this.colDestinationName.Name = "colDestinationName";
            this.colDestinationName.Visible = true;
            this.colDestinationName.VisibleIndex = 3;
            this.colDestinationName.Width = 112;
            // 
            // colDestinationId
            // 
            this.colDestinationId.FieldName = "DestinationId";
            this.colDestinationId.MinWidth = 30;
            this.colDestinationId.Name = "colDestinationId";
            this.colDestinationId.Visible = true;
            this.colDestinationId.VisibleIndex = 4;
            this.colDestinationId.Width = 112;
            // 
            // colMessageText
            // 
            this.colMessageText.FieldName = "MessageText";
            this.colMessageText.MinWidth = 30;
            this.colMessageText.Name = "colMessageText";
            this.colMessageText.Visible = true;
            this.colMessageText.VisibleIndex = 5;
            this.colMessageText.Width = 112;
            // 
            // trkBarVolume
            // 
            this.trkBarVolume.EditValue = null;
            this.trkBarVolume.Location = new System.Drawing.Point(12, 53);
            this.trkBarVolume.Margin = new System.Windows.Forms.Padding(4);
            this.trkBarVolume.Name = "trkBarVolume";
            this.trkBarVolume.Properties.Alignment = DevExpress.Utils.VertAlignment.Center;
            this.trkBarVolume.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trkBarVolume.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.trkBarVolume.Properties.Maximum = 100;
            this.trkBarVolume.Properties.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trkBarVolume.Properties.ShowValueToolTip = true;
            this.trkBarVolume.Size = new System.Drawing.Size(69, 541);
            this.trkBarVolume.StyleController = this.layoutControl1;
            this.trkBarVolume.TabIndex = 0;
            this.trkBarVolume.EditValueChanged += new System.EventHandler(this.TrkBarVolume_EditValueChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.chkDestination);
            this.layoutControl1.Controls.Add(this.chkOrigin);
            this.layoutControl1.Controls.Add(this.btnVideoNewWindow);
            this.layoutControl1.Controls.Add(this.btnShowVideo);
            this.layoutControl1.Controls.Add(this.btnForwardCall);
            this.layoutControl1.Controls.Add(this.btnHoldCall);
            this.layoutControl1.Controls.Add(this.btnEndCall);
            this.layoutControl1.Controls.Add(this.btnLock);
            this.layoutControl1.Controls.Add(this.btnAnswerCall);
            this.layoutControl1.Controls.Add(this.btnSimulatePTT);
            this.layoutControl1.Controls.Add(this.btnUnlock);
            this.layoutControl1.Controls.Add(this.trkBarVolume);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1524, 751);
            this.layoutControl1.TabIndex = 8;
            this.layoutControl1.Text = "layoutControl1".Translate();
            // 
            // chkOrigin
            // 
            this.chkOrigin.EditValue = true;
            this.chkOrigin.Location = new System.Drawing.Point(106, 601);
            this.chkOrigin.Name = "chkOrigin";
            this.chkOrigin.Properties.Caption = "Origin".Translate();
            this.chkOrigin.Properties.RadioGroupIndex = 1;
            this.chkOrigin.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkOrigin.Size = new System.Drawing.Size(582, 29);
            this.chkOrigin.StyleController = this.layoutControl1;
            this.chkOrigin.TabIndex = 4;
            // 
            // btnVideoNewWindow
            // 
            this.btnVideoNewWindow.Location = new System.Drawing.Point(1299, 695);
            this.btnVideoNewWindow.Margin = new System.Windows.Forms.Padding(4);
            this.btnVideoNewWindow.Name = "btnVideoNewWindow";
            this.btnVideoNewWindow.Size = new System.Drawing.Size(210, 41);
            this.btnVideoNewWindow.StyleController = this.layoutControl1;
            this.btnVideoNewWindow.TabIndex = 1;
            this.btnVideoNewWindow.Text = "Open Video In New Window".Translate();
            this.btnVideoNewWindow.Click += new System.EventHandler(this.BtnVideoNewWindow_Click);
            // 
            // btnShowVideo
            // 
            this.btnShowVideo.Location = new System.Drawing.Point(1299, 444);
            this.btnShowVideo.Margin = new System.Windows.Forms.Padding(4);
            this.btnShowVideo.Name = "btnShowVideo";
            this.btnShowVideo.Size = new System.Drawing.Size(210, 42);
            this.btnShowVideo.StyleController = this.layoutControl1;
            this.btnShowVideo.TabIndex = 0;
            this.btnShowVideo.Text = "Show Associated Video".Translate();
            this.btnShowVideo.Click += new System.EventHandler(this.BtnShowVideoClick);
            // 
            // btnForwardCall
            // 
            this.btnForwardCall.Location = new System.Drawing.Point(1299, 339);
            this.btnForwardCall.Margin = new System.Windows.Forms.Padding(4);
            this.btnForwardCall.Name = "btnForwardCall";
            this.btnForwardCall.Size = new System.Drawing.Size(210, 80);
            this.btnForwardCall.StyleController = this.layoutControl1;
            this.btnForwardCall.TabIndex = 0;
            this.btnForwardCall.Text = "Forward Call".Translate();
            this.btnForwardCall.Click += new System.EventHandler(this.BtnForwardCallClick);
            // 
            // btnHoldCall
            // 
            this.btnHoldCall.Location = new System.Drawing.Point(1299, 256);
            this.btnHoldCall.Margin = new System.Windows.Forms.Padding(4);
            this.btnHoldCall.Name = "btnHoldCall";
            this.btnHoldCall.Size = new System.Drawing.Size(210, 79);
            this.btnHoldCall.StyleController = this.layoutControl1;
            this.btnHoldCall.TabIndex = 1;
            this.btnHoldCall.Text = "Hold Call".Translate();
            this.btnHoldCall.Click += new System.EventHandler(this.BtnHoldCallClick);
            // 
            // btnEndCall
            // 
            this.btnEndCall.Location = new System.Drawing.Point(1299, 150);
            this.btnEndCall.Margin = new System.Windows.Forms.Padding(4);
            this.btnEndCall.Name = "btnEndCall";
            this.btnEndCall.Size = new System.Drawing.Size(210, 96);
            this.btnEndCall.StyleController = this.layoutControl1;
            this.btnEndCall.TabIndex = 2;
            this.btnEndCall.Text = "End Call".Translate();
            this.btnEndCall.Click += new System.EventHandler(this.BtnEndCall_Click);
            // 
            // btnLock
            // 
            this.btnLock.Location = new System.Drawing.Point(692, 634);
            this.btnLock.Margin = new System.Windows.Forms.Padding(4);
            this.btnLock.Name = "btnLock";
            this.btnLock.Size = new System.Drawing.Size(582, 102);
            this.btnLock.StyleController = this.layoutControl1;
            this.btnLock.TabIndex = 1;
            this.btnLock.Text = "Lock Associated Doors".Translate();
            this.btnLock.Click += new System.EventHandler(this.BtnLockClick);
            // 
            // btnAnswerCall
            // 
            this.btnAnswerCall.Location = new System.Drawing.Point(1299, 38);
            this.btnAnswerCall.Margin = new System.Windows.Forms.Padding(4);
            this.btnAnswerCall.Name = "btnAnswerCall";
            this.btnAnswerCall.Size = new System.Drawing.Size(210, 108);
            this.btnAnswerCall.StyleController = this.layoutControl1;
            this.btnAnswerCall.TabIndex = 1;
            this.btnAnswerCall.Text = "Answer Call".Translate();
            this.btnAnswerCall.Click += new System.EventHandler(this.BtnAnswerCall_Click);
            // 
            // btnSimulatePTT
            // 
            this.btnSimulatePTT.Location = new System.Drawing.Point(12, 598);
            this.btnSimulatePTT.Margin = new System.Windows.Forms.Padding(4);
            this.btnSimulatePTT.Name = "btnSimulatePTT";
            this.btnSimulatePTT.Size = new System.Drawing.Size(87, 141);
            this.btnSimulatePTT.StyleController = this.layoutControl1;
            this.btnSimulatePTT.TabIndex = 2;
            this.btnSimulatePTT.Text = "PTT".Translate();
            this.btnSimulatePTT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LayoutItemPTT_MouseDown);
            this.btnSimulatePTT.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LayoutItemPTT_MouseUp);
            // 
            // btnUnlock
            // 
            this.btnUnlock.Location = new System.Drawing.Point(106, 634);
            this.btnUnlock.Margin = new System.Windows.Forms.Padding(4);
            this.btnUnlock.Name = "btnUnlock";
            this.btnUnlock.Size = new System.Drawing.Size(582, 102);
            this.btnUnlock.StyleController = this.layoutControl1;
            this.btnUnlock.TabIndex = 0;
            this.btnUnlock.Text = "Unlock Associated Doors".Translate();
            this.btnUnlock.Click += new System.EventHandler(this.BtnUnlock_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemCallQueue,
            this.layoutItemEndpointVolume,
            this.layoutItemPTT,
            this.labelItemStatus,
            this.splitterItem1,
            this.splitterItem2,
            this.layoutGroupBasicCallCommands,
            this.layoutGroupAdvancedCallCommands,
            this.layoutGroupDoorControl,
            this.layoutGroupIntercomVideo});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1524, 751);
            this.Root.TextVisible = false;
            // 
            // layoutItemCallQueue
            // 
            this.layoutItemCallQueue.Control = this.gridControl1;
            this.layoutItemCallQueue.Location = new System.Drawing.Point(91, 0);
            this.layoutItemCallQueue.Name = "layoutItemCallQueue";
            this.layoutItemCallQueue.Size = new System.Drawing.Size(1178, 586);
            this.layoutItemCallQueue.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCallQueue.TextVisible = false;
            // 
            // layoutItemEndpointVolume
            // 
            this.layoutItemEndpointVolume.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemEndpointVolume.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemEndpointVolume.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemEndpointVolume.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemEndpointVolume.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.layoutItemEndpointVolume.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemEndpointVolume.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemEndpointVolume.Control = this.trkBarVolume;
            this.layoutItemEndpointVolume.Location = new System.Drawing.Point(0, 0);
            this.layoutItemEndpointVolume.Name = "layoutItemEndpointVolume";
            this.layoutItemEndpointVolume.Size = new System.Drawing.Size(91, 586);
            this.layoutItemEndpointVolume.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutItemEndpointVolume.Text = "Endpoint\nVolume".Translate();
            this.layoutItemEndpointVolume.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemEndpointVolume.TextSize = new System.Drawing.Size(87, 38);
            // 
            // layoutItemPTT
            // 
            this.layoutItemPTT.Control = this.btnSimulatePTT;
            this.layoutItemPTT.Location = new System.Drawing.Point(0, 586);
            this.layoutItemPTT.MinSize = new System.Drawing.Size(42, 36);
            this.layoutItemPTT.Name = "layoutItemPTT";
            this.layoutItemPTT.Size = new System.Drawing.Size(91, 145);
            this.layoutItemPTT.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPTT.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPTT.TextVisible = false;
            // 
            // labelItemStatus
            // 
            this.labelItemStatus.AllowHotTrack = false;
            this.labelItemStatus.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelItemStatus.AppearanceItemCaption.Options.UseFont = true;
            this.labelItemStatus.Location = new System.Drawing.Point(1284, 0);
            this.labelItemStatus.Name = "labelItemStatus";
            this.labelItemStatus.Size = new System.Drawing.Size(220, 23);
            this.labelItemStatus.Text = "Initialising".Translate();
            this.labelItemStatus.TextSize = new System.Drawing.Size(87, 19);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(1284, 414);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.ResizeMode = DevExpress.XtraLayout.SplitterItemResizeMode.AllSiblings;
            this.splitterItem1.Size = new System.Drawing.Size(220, 15);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Inverted = true;
            this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem2.Location = new System.Drawing.Point(1269, 0);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.ResizeMode = DevExpress.XtraLayout.SplitterItemResizeMode.AllSiblings;
            this.splitterItem2.Size = new System.Drawing.Size(15, 731);
            // 
            // layoutGroupBasicCallCommands
            // 
            this.layoutGroupBasicCallCommands.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemEndCall,
            this.layoutItemAnswerCall});
            this.layoutGroupBasicCallCommands.Location = new System.Drawing.Point(1284, 23);
            this.layoutGroupBasicCallCommands.Name = "layoutGroupBasicCallCommands";
            this.layoutGroupBasicCallCommands.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupBasicCallCommands.Size = new System.Drawing.Size(220, 218);
            this.layoutGroupBasicCallCommands.TextVisible = false;
            // 
            // layoutItemEndCall
            // 
            this.layoutItemEndCall.Control = this.btnEndCall;
            this.layoutItemEndCall.Location = new System.Drawing.Point(0, 112);
            this.layoutItemEndCall.MinSize = new System.Drawing.Size(71, 36);
            this.layoutItemEndCall.Name = "layoutItemEndCall";
            this.layoutItemEndCall.Size = new System.Drawing.Size(214, 100);
            this.layoutItemEndCall.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemEndCall.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemEndCall.TextVisible = false;
            // 
            // layoutItemAnswerCall
            // 
            this.layoutItemAnswerCall.Control = this.btnAnswerCall;
            this.layoutItemAnswerCall.Location = new System.Drawing.Point(0, 0);
            this.layoutItemAnswerCall.MinSize = new System.Drawing.Size(97, 36);
            this.layoutItemAnswerCall.Name = "layoutItemAnswerCall";
            this.layoutItemAnswerCall.Size = new System.Drawing.Size(214, 112);
            this.layoutItemAnswerCall.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemAnswerCall.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemAnswerCall.TextVisible = false;
            // 
            // layoutGroupAdvancedCallCommands
            // 
            this.layoutGroupAdvancedCallCommands.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemHoldCall,
            this.layoutItemForwardCall});
            this.layoutGroupAdvancedCallCommands.Location = new System.Drawing.Point(1284, 241);
            this.layoutGroupAdvancedCallCommands.Name = "layoutGroupAdvancedCallCommands";
            this.layoutGroupAdvancedCallCommands.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupAdvancedCallCommands.Size = new System.Drawing.Size(220, 173);
            this.layoutGroupAdvancedCallCommands.TextVisible = false;
            // 
            // layoutItemHoldCall
            // 
            this.layoutItemHoldCall.Control = this.btnHoldCall;
            this.layoutItemHoldCall.Location = new System.Drawing.Point(0, 0);
            this.layoutItemHoldCall.MinSize = new System.Drawing.Size(77, 36);
            this.layoutItemHoldCall.Name = "layoutItemHoldCall";
            this.layoutItemHoldCall.Size = new System.Drawing.Size(214, 83);
            this.layoutItemHoldCall.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemHoldCall.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemHoldCall.TextVisible = false;
            // 
            // layoutItemForwardCall
            // 
            this.layoutItemForwardCall.Control = this.btnForwardCall;
            this.layoutItemForwardCall.Location = new System.Drawing.Point(0, 83);
            this.layoutItemForwardCall.MinSize = new System.Drawing.Size(102, 36);
            this.layoutItemForwardCall.Name = "layoutItemForwardCall";
            this.layoutItemForwardCall.Size = new System.Drawing.Size(214, 84);
            this.layoutItemForwardCall.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemForwardCall.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemForwardCall.TextVisible = false;
            // 
            // layoutGroupDoorControl
            // 
            this.layoutGroupDoorControl.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemLockAssociatedDoors,
            this.layoutItemUnlockAssociatedDoors,
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutGroupDoorControl.Location = new System.Drawing.Point(91, 586);
            this.layoutGroupDoorControl.Name = "layoutGroupDoorControl";
            this.layoutGroupDoorControl.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupDoorControl.Size = new System.Drawing.Size(1178, 145);
            this.layoutGroupDoorControl.TextVisible = false;
            // 
            // layoutItemLockAssociatedDoors
            // 
            this.layoutItemLockAssociatedDoors.Control = this.btnLock;
            this.layoutItemLockAssociatedDoors.Location = new System.Drawing.Point(586, 33);
            this.layoutItemLockAssociatedDoors.MinSize = new System.Drawing.Size(172, 36);
            this.layoutItemLockAssociatedDoors.Name = "layoutItemLockAssociatedDoors";
            this.layoutItemLockAssociatedDoors.Size = new System.Drawing.Size(586, 106);
            this.layoutItemLockAssociatedDoors.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemLockAssociatedDoors.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemLockAssociatedDoors.TextVisible = false;
            // 
            // layoutItemUnlockAssociatedDoors
            // 
            this.layoutItemUnlockAssociatedDoors.Control = this.btnUnlock;
            this.layoutItemUnlockAssociatedDoors.Location = new System.Drawing.Point(0, 33);
            this.layoutItemUnlockAssociatedDoors.MinSize = new System.Drawing.Size(188, 36);
            this.layoutItemUnlockAssociatedDoors.Name = "layoutItemUnlockAssociatedDoors";
            this.layoutItemUnlockAssociatedDoors.Size = new System.Drawing.Size(586, 106);
            this.layoutItemUnlockAssociatedDoors.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemUnlockAssociatedDoors.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemUnlockAssociatedDoors.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chkOrigin;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(586, 33);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutGroupIntercomVideo
            // 
            this.layoutGroupIntercomVideo.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemShowVideo,
            this.layoutItemVideoFrame,
            this.layoutItemOpenVideoInNewWindow});
            this.layoutGroupIntercomVideo.Location = new System.Drawing.Point(1284, 429);
            this.layoutGroupIntercomVideo.Name = "layoutGroupIntercomVideo";
            this.layoutGroupIntercomVideo.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupIntercomVideo.Size = new System.Drawing.Size(220, 302);
            this.layoutGroupIntercomVideo.TextVisible = false;
            // 
            // layoutItemShowVideo
            // 
            this.layoutItemShowVideo.Control = this.btnShowVideo;
            this.layoutItemShowVideo.Location = new System.Drawing.Point(0, 0);
            this.layoutItemShowVideo.MinSize = new System.Drawing.Size(177, 36);
            this.layoutItemShowVideo.Name = "layoutItemShowVideo";
            this.layoutItemShowVideo.Size = new System.Drawing.Size(214, 46);
            this.layoutItemShowVideo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemShowVideo.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemShowVideo.TextVisible = false;
            // 
            // layoutItemVideoFrame
            // 
            this.layoutItemVideoFrame.Location = new System.Drawing.Point(0, 46);
            this.layoutItemVideoFrame.MinSize = new System.Drawing.Size(104, 24);
            this.layoutItemVideoFrame.Name = "layoutItemVideoFrame";
            this.layoutItemVideoFrame.Size = new System.Drawing.Size(214, 205);
            this.layoutItemVideoFrame.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemVideoFrame.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemVideoFrame.TextVisible = false;
            // 
            // layoutItemOpenVideoInNewWindow
            // 
            this.layoutItemOpenVideoInNewWindow.Control = this.btnVideoNewWindow;
            this.layoutItemOpenVideoInNewWindow.Location = new System.Drawing.Point(0, 251);
            this.layoutItemOpenVideoInNewWindow.MinSize = new System.Drawing.Size(214, 36);
            this.layoutItemOpenVideoInNewWindow.Name = "layoutItemOpenVideoInNewWindow";
            this.layoutItemOpenVideoInNewWindow.Size = new System.Drawing.Size(214, 45);
            this.layoutItemOpenVideoInNewWindow.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemOpenVideoInNewWindow.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemOpenVideoInNewWindow.TextVisible = false;
            // 
            // chkDestination
            // 
            this.chkDestination.Location = new System.Drawing.Point(692, 601);
            this.chkDestination.Name = "chkDestination";
            this.chkDestination.Properties.Caption = "Destination".Translate();
            this.chkDestination.Properties.RadioGroupIndex = 1;
            this.chkDestination.Size = new System.Drawing.Size(582, 29);
            this.chkDestination.StyleController = this.layoutControl1;
            this.chkDestination.TabIndex = 5;
            this.chkDestination.TabStop = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkDestination;
            this.layoutControlItem2.Location = new System.Drawing.Point(586, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(586, 33);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // IntercomSystemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlIntercomSystem";
            this.Size = new System.Drawing.Size(1524, 751);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CallQueueDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CallQueueGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboQueueType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBarVolume.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBarVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkOrigin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCallQueue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEndpointVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPTT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelItemStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupBasicCallCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEndCall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAnswerCall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAdvancedCallCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemHoldCall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemForwardCall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupDoorControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLockAssociatedDoors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemUnlockAssociatedDoors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupIntercomVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemShowVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemVideoFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOpenVideoInNewWindow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDestination.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Re-reads the device by ID to get its current status text; it runs on the UI thread
        /// through the Invoke in the event handler and needs m_device to be set.
        /// </summary>
        private void DeviceStateChanged()
        {
            m_device = ClientContext.ClientSession.DataServices.GetObjectById<IntercomSystemDevice>(m_device.ID);
            labelItemStatus.Text = m_device.Status.Status;
        }

        /// <summary>
        /// The debounced work may run on another thread, so the merge is marshalled to the UI
        /// thread, since it touches the grid and the binding source.
        /// </summary>
        private void CallQueueChanged()
        {
            // cross-thread
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread has finished the merge, so m_callQueue is not
                // changed while the grid is refreshing.
                Invoke(new MethodInvoker(CallQueueChangedAction));
                return;
            }

            CallQueueChangedAction();
        }
    }
}
