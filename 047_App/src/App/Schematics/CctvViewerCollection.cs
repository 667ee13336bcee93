/*
 * Hosts a grid of CCTV viewer controls in a table layout, with a playback control bar below it,
 * and keeps the two in step. Devices reach the grid in three ways: through AddDevices, through
 * drag and drop, or from a saved CCTVLayout. ApplyLayoutConfiguration rebuilds the grid and reuses
 * existing viewers, and AssignDevice picks the viewer for each camera. The main viewer works by
 * swapping grid cells between the head item and the item whose camera it shows, tracked in
 * _itemForParentHead and _itemForParentCamera. Playback commands go out to every viewer in
 * _lstViewerWindows. Surrounding-camera mode puts one device in the centre with up to eight
 * neighbours and can save those neighbour links back to the devices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Client;

namespace App.Schematics
{
	public class CctvViewerCollection : XtraForm
	{
		/// <summary>
		/// Backs IsPanelVisible. When true, only Panel1 (the grid) of the split container is
		/// visible, so the control bar panel is hidden.
		/// </summary>
		bool bFullScreen = false;
		/// <summary>
		/// Backs IsPanelCollapsed. IsSplitterCollapsed writes the split container directly and
		/// leaves this field unchanged.
		/// </summary>
		bool bCollapsed = false;

		// This field holds the currently displayed CCTVLayout
		CCTVLayout m_cctvLayout;

		// The main viewer item
		LayoutControlItem _itemForParentHead;
		// The item currently shown in the main viewer
		LayoutControlItem _itemForParentCamera;
		/// <summary>
		/// Set to true by ShowSurroundingCameras and not set back to false anywhere here. It
		/// switches DisplayTitle, ShowViewerDevice, drag-over and form closing to their
		/// surrounding-camera behaviour.
		/// </summary>
		bool _IsSurroundingCameraMode;

		private IContainer components;
		private LayoutControl layoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private CctvLayoutBar ctlCCTVControlBar1;
		private SplitContainerControl splitContainerControl1;

		/// <summary>
		/// Start time most recently sent to the viewers by SetPlayback. SetDefaultPlaybackCommand
		/// reissues a non-live command from this time.
		/// </summary>
		DateTimeOffset m_dtLastRequestedTime = DateTimeOffset.Now;
		/// <summary>
		/// Starts as Play, so a new collection counts as live until another command is issued.
		/// </summary>
		PlaybackCommand m_lastPlaybackCommand = PlaybackCommand.Play;

		/// <summary>
		/// Holds every viewer made by CreateViewerWindowAndAddHandlers, in creation order;
		/// RemoveViewerWindow takes one out and disposes it. Playback, capability and device
		/// queries walk this list, not the layout items.
		/// </summary>
		List<CctvViewerControl> _lstViewerWindows = new List<CctvViewerControl>();
		/// <summary>
		/// Sender id and time of the last accepted playback-position report. Guid.Empty means no
		/// report has been accepted yet.
		/// </summary>
		KeyValuePair<Guid, DateTimeOffset> _item1TimeChangedHistory = new KeyValuePair<Guid, DateTimeOffset>(Guid.Empty, DateTimeOffset.MinValue);

		/// <summary>
		/// Maps each surrounding-camera position to the viewer now holding it. It is rebuilt from
		/// viewer Tags when the surrounding layout is applied, and re-keyed whenever
		/// AssignSurroundingCameraItem swaps two viewers.
		/// </summary>
		Dictionary<SurroundingCamerasPosition, CctvViewerControl> _surroundingCamerasItems = new Dictionary<SurroundingCamerasPosition, CctvViewerControl>();

		public CctvViewerCollection()
		{
			InitializeComponent();

			// Top level set to false so we can manually show this  exe the exe starts.
			TopLevel = false;

			// Gives the control bar a back-reference so its buttons can drive this collection.
			ctlCCTVControlBar1.Controller = this;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PlaybackCommand CurrentPlaybackCommand
		{
			get { return m_lastPlaybackCommand; }
			// Raises PlaybackCommandChanged on every set, even when the value does not change.
			set { m_lastPlaybackCommand = value; RaisePlaybackCommand(value); }
		}

		public bool IsLive
		{
			get { return m_lastPlaybackCommand == PlaybackCommand.Play; }
		}

		public DateTimeOffset ControlBarDateTime => ctlCCTVControlBar1.CurrentTime;

		public event EventHandler CapabilitiesChanged;

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public bool IsPanelVisible
		{
			get { return bFullScreen; }
			// Hides the control bar panel when true and shows both panels when false.
			set { bFullScreen = value; splitContainerControl1.PanelVisibility = bFullScreen ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsPanelCollapsed
		{
			get { return bCollapsed; }
			set { bCollapsed = value; splitContainerControl1.Collapsed = bCollapsed; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSplitterCollapsed
		{
			get { return splitContainerControl1.Collapsed; }
			set { splitContainerControl1.Collapsed = value; }
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewerLayoutConfiguration LayoutConfiguration
		{
			// The selected layout is held by the control bar, not by this form; AssignDevice and
			// ApplyDragDropData read SupportsMainViewer through this property.
			get { return ctlCCTVControlBar1.SelectedLayout; }
			set { ctlCCTVControlBar1.SelectedLayout = value; }
		}

		public CCTVLayout CctvLayout
		{
			get { return m_cctvLayout; }
			set
			{
				this.m_cctvLayout = value;
				// Assigning a layout rearranges the grid to match it. Assigning null only
				// refreshes the control bar state.
				ReloadCCTVLayoutObject();
			}
		}

		public IReadOnlyCollection<CctvViewerControl> Viewers
		{
			get { return _lstViewerWindows.AsReadOnly(); }
		}

		public void PlayAt(DateTimeOffset? time = default(DateTimeOffset?))
		{
			if (time.HasValue)
			{
				// A given time pauses every viewer at that moment. No time returns all viewers to
				// live play.
				SetPlayback(PlaybackCommand.Pause, playbackTime: time.Value);
			}
			else
			{
				SetPlayback(PlaybackCommand.Play);
			}
		}

		public string DisplayTitle
		{
			get
			{
				string str = m_cctvLayout?.Name;
				// In surrounding mode the centre device's name replaces the layout name.
				// Otherwise, when there is no layout name, the title uses the single device's name
				// or a device count. For example, three viewers with devices and no layout give "3
				// Cameras", inside "Live CCTV On …" or "Playback CCTV On …".
				if (_IsSurroundingCameraMode)
				{
					str = TS.TranslateFS("{0}'s Surrounding Cameras", SurroundingCenterDevice?.Name);
				}
				else if (string.IsNullOrEmpty(str))
				{
					var deviceData = GetDeviceEndpoints();
					str = deviceData.Count == 1 ? deviceData.First().Name : TS.TranslateFS("{0} Cameras", deviceData.Count);
				}

				return TS.TranslateFS("{0} CCTV On {1}", IsLive ? TS.Translate("Live") : TS.Translate("Playback"), str);
			}
		}

		public List<IntegratedDeviceEndpoint> GetDeviceEndpoints()
		{
			// Lists devices in viewer creation order and skips empty viewers.
			return _lstViewerWindows.Where(x => x.DeviceData != null).Select(x => x.DeviceData).ToList();
		}

		public void AddDevices(List<IntegratedDeviceWithAssociation> devices, bool singleDevice, IEnumerable<bool> mainWindowIndexes)
		{
			AddDevices(devices, singleDevice);
			if (mainWindowIndexes != null)
			{
				// Each flag pins the control bar of the viewer at the same position in
				// _lstViewerWindows. Flags beyond the number of viewers are ignored.
				foreach (var item in mainWindowIndexes.Select((IsMainWindow, Index) => (IsMainWindow, Index)))
				{
					var (IsMainWindow, Index) = item;
					if (Index < _lstViewerWindows.Count)
					{
						_lstViewerWindows[Index].IsControlBarPinned = IsMainWindow;
					}
				}
			}
		}

		public void AddDevices(List<IntegratedDeviceWithAssociation> devices, bool singleDevice)
		{
			ctlCCTVControlBar1.SetEditVisibility(false);
			// Keeps devices that can show a viewer, plus devices whose plugin interface is not
			// loaded. devicesWithoutViewer then drops devices that a viewer already shows.
			var distinctDevices = devices
				.Distinct()
				.Where(device =>
					IXLAVO.Integriti.Integration.Client.Util.CanShowIntegratedDeviceViewer(device.Device) ||
					IntegrationManager.Instance.PluginsManager.GetInterface(device.Device.PluginGuid) == null
				)
				.ToList();
			var devicesWithoutViewer = distinctDevices
				.Where(device => !_lstViewerWindows.Any(x => x.DeviceData?.ID == device.Device.ID))
				.ToList();
			// The wait message counts the devices as passed in, before de-duplication and
			// filtering.
			using (new WaitFormScope(this.ParentForm, TS.Translate("Loading Video Streams"), TS.TranslateFS("Loading Video Streams for {0} Devices, please wait...", devices.Count)))
			{
				// The grid is rebuilt when a single-device request is made, or when the new
				// devices outnumber the idle viewers, but only if something actually changed. For
				// example, 3 new devices with 2 idle viewers rebuild the grid; 2 new devices with
				// 2 idle viewers just fill those viewers.
				if (singleDevice || devicesWithoutViewer.Count > EmptyViewerCount())
				{
					if (devicesWithoutViewer.Any() || (distinctDevices.Count != _lstViewerWindows.Count(x => x.DeviceData != null)))
					{
						// TrimToNumberOfCameras disposes every viewer, so all distinct devices,
						// not only the new ones, have to be assigned again.
						TrimToNumberOfCameras(distinctDevices.Count);

						devicesWithoutViewer = distinctDevices;
					}
				}

				foreach (var cameraObject in devicesWithoutViewer)
				{
					AssignDevice(cameraObject, null);
				}
			}
		}

		/// <summary>
		/// Returns the amount of viewers that can take a device
		/// </summary>
		private int EmptyViewerCount()
		{
			// Counts layout items other than the main-viewer head whose viewer has no active
			// stream. Items holding other controls give null, so they are not counted.
			return layoutControlGroup1.Items.OfType<LayoutControlItem>().Count(item => !item.Equals(_itemForParentHead) && (item.Control as CctvViewerControl)?.HasActiveViewer == false);
		}

		public void AssignDevice(IntegratedDeviceWithAssociation cameraObject, CctvViewerControl viewerWindow = null)
		{
			//check to make sure the user can view the associated device
			if (!ClientContext.ClientSession.Services.DataServices.CanViewEntity(new TypedIdentifier(cameraObject.Device)))
			{
				return;
			}
			CctvViewerControl window = viewerWindow;

			// The current layout's saved entry for this device, if it has one. It supplies the
			// preferred cell and whether the device was shown in the main viewer.
			var indexPosition = m_cctvLayout?.Devices?.FirstOrDefault(item => ((IntegratedDevice)item.IntegratedDevice)?.ID == cameraObject.Device.ID);

			if (window == null)
			{
				if (indexPosition != null)
				{
					window = layoutControlGroup1.Items.OfType<LayoutControlItem>().FirstOrDefault(item => item.OptionsTableLayoutItem.ColumnIndex == indexPosition.GridPositionX && item.OptionsTableLayoutItem.RowIndex == indexPosition.GridPositionY)?.Control as CctvViewerControl;
				}
				// If the saved cell is missing, is the main viewer or is already streaming, the
				// first idle non-main viewer is used instead, preferring one with no device at
				// all.
				if (window == null || window.IsMainViewer || window.HasActiveViewer)
				{
					var CCTVItems = _lstViewerWindows.Where(item => !item.IsMainViewer && !item.HasActiveViewer);
					window = CCTVItems.FirstOrDefault(item => item.DeviceData == null) ?? CCTVItems.FirstOrDefault();
				}
			}

			if (window == null)
			{
				// Reached when every non-main viewer is busy or there are no viewers.
				Log.Write(LogLevel.Error, TS.TranslateFS("Unable to add Camera '{0}'. Unable to find a valid Viewer.", cameraObject.Device.ToString()));
				return;
			}

			// When ShowDevice fails, the main-viewer move and the capability refresh are both
			// skipped.
			if (!window.ShowDevice(cameraObject))
			{
				return;
			}

			// Move the camera to the main viewer if the layout has an empty main viewer,
			// or if the saved layout shows this camera in the main viewer
			if ((LayoutConfiguration.SupportsMainViewer && _itemForParentCamera == null) ||
				(indexPosition?.ShowingInMain ?? false))
			{
				this.ShowInMainViewer(window);
			}

			UpdateCapabilities();
		}

		/// <summary>
		/// Updates the available commands and speeds for all devices
		/// </summary>
		internal void UpdateCapabilities()
		{
			// Combines all viewers' capabilities: command flags are OR-ed and play speeds are
			// merged, so anything one viewer supports is enabled on the bar. The Any guard matters
			// because Aggregate throws on an empty sequence. CapabilitiesChanged still fires when
			// there are no viewers.
			var allDeviceCapabilities = _lstViewerWindows.Select(x => x.Capabilities);
			if (allDeviceCapabilities.Any())
			{
				this.ctlCCTVControlBar1.ApplyPlaybackCommand(
					allDeviceCapabilities.Select(cap => cap.SupportedPlaybackCommands).Aggregate((cmd1, cmd2) => cmd1 | cmd2),
					allDeviceCapabilities.SelectMany(cap => cap.SupportedPlaySpeeds).Distinct().ToList());
			}
			CapabilitiesChanged?.Invoke(this, null);
		}

		private void ReloadCCTVLayoutObject()
		{
			// The control bar is refreshed first, even when the layout is null.
			ctlCCTVControlBar1.RefreshLayoutState();

			if (m_cctvLayout == null)
			{
				return;
			}


			ViewerLayoutConfiguration viewerLayout = ViewerLayoutConfiguration.SupportedLayoutConfigurations.FirstOrDefault(l => l.ID == m_cctvLayout.GridLayouConfigurationId);

			if (viewerLayout == null)
			{
				// A layout saved without a known grid id gets the smallest grid holding (column + 1) ×
				// (row + 1) of its furthest device, as cells are zero-based; for example a device at
				// column 2, row 3 asks for at least 12 cameras. An empty device
				// list makes Max throw.
				viewerLayout = GetLayoutConfigurationByMaxCount(m_cctvLayout.Devices.Max(item => (item.GridPositionX + 1) * (item.GridPositionY + 1)));
			}

			// Rebuilds the grid only when its configuration id differs, so a matching grid keeps
			// its current item positions.
			if (this.LayoutConfiguration?.ID != viewerLayout.ID)
			{
				ApplyLayoutConfiguration(viewerLayout);
			}

			// One lookup by (column, row) cell and one by the id of the device shown. ToDictionary
			// throws if two items share a cell or two viewers show the same device.
			var viewerWindowsByIndex = layoutControlGroup1.Items.OfType<LayoutControlItem>().ToDictionary(item => (item.OptionsTableLayoutItem.ColumnIndex, item.OptionsTableLayoutItem.RowIndex));
			var viewerWindowsByDeviceControl = layoutControlGroup1.Items.OfType<LayoutControlItem>().Where(item => (item.Control as CctvViewerControl)?.DeviceData != null).ToDictionary(item => (item.Control as CctvViewerControl)?.DeviceData?.ID);
			LayoutControlItem mainItem = null;

			// Each saved device that is on screen but in a different cell is swapped into its
			// saved cell. The entry flagged ShowingInMain is remembered for the main viewer.
			foreach (var item in m_cctvLayout.Devices)
			{
				if (item.IntegratedDevice != null && viewerWindowsByDeviceControl.TryGetValue(item.IntegratedDevice.ID, out var matchedItem))
				{
					if (item.ShowingInMain)
					{
						mainItem = matchedItem;
					}
					if (matchedItem.OptionsTableLayoutItem.ColumnIndex != item.GridPositionX || matchedItem.OptionsTableLayoutItem.RowIndex != item.GridPositionY)
					{
						if (viewerWindowsByIndex.TryGetValue((item.GridPositionX, item.GridPositionY), out var targetItem))
						{
							SwitchTwoViewerControlItems(matchedItem, targetItem);
						}
					}
				}
			}

			// Showing in main comes after the swaps, so the main camera is swapped with the head
			// item from its saved cell.
			if (mainItem != null)
			{
				ShowInMainViewer(mainItem);
			}
		}

		private void TrimToNumberOfCameras(int numOfCameras)
		{
			// Every viewer is disposed, including viewers that are streaming.
			ClearViewers();

			// With zero cameras the viewers are still cleared, but no new layout is applied.
			if (numOfCameras > 0)
			{
				ApplyLayoutConfiguration(GetLayoutConfigurationByMaxCount(numOfCameras));
			}
		}

		private ViewerLayoutConfiguration GetLayoutConfigurationByMaxCount(int maxCount)
		{
			// Returns the smallest supported layout that holds maxCount cameras, or the largest
			// one if none is big enough. With capacities of, say, 1, 4 and 9, a request for 5
			// gives the 9 layout, and a request for 12 also gives the 9 layout.
			var supportedLayouts = ViewerLayoutConfiguration.SupportedLayoutConfigurations.OrderBy(item => item.GetMaxCameras());

			return supportedLayouts.FirstOrDefault(item => item.GetMaxCameras() >= maxCount) ?? supportedLayouts.Last();
		}

		/// <summary>
		/// Applies the given viewer layout on the view parent
		/// </summary>
		public void ApplyLayoutConfiguration(ViewerLayoutConfiguration viewerLayout)
		{
			// Layout work runs on the UI thread. A call from another thread blocks until the
			// marshalled call finishes. A null layout is ignored only after marshalling.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() =>
				{
					this.ApplyLayoutConfiguration(viewerLayout);
				}));
			}
			else
			{
				if (viewerLayout == null)
				{
					return;
				}
				
				layoutControl1.BeginUpdate();

                // The main-viewer references are cleared because items are rebuilt. The old items
                // are kept in layoutItemArray so their viewers can be reused.
                this._itemForParentHead = this._itemForParentCamera = null;
                var layoutItemArray = layoutControlGroup1.Items.OfType<LayoutControlItem>().ToList();
                layoutControlGroup1.Items.Clear();
                LayoutConfigurationHelper.ConfigureLayoutGrid(layoutControlGroup1, viewerLayout);

				// Visits cells in row-major order. Each reused item leaves the pool, so earlier
				// cells get first pick of the streaming viewers.
				foreach (var viewerLayoutItem in viewerLayout.Configurations.OrderBy(x => x.Y).ThenBy(x => x.X))
				{
                    LayoutControlItem layoutItem;
                    // The main viewer always gets a fresh item, and so a fresh viewer control
                    // below.
                    if (viewerLayoutItem.IsMainViewer)
                    {
                        layoutItem = layoutControlGroup1.AddItem();
                    }
                    else
                    {
                        layoutItem = FindOrAddLayoutControlItem(layoutItemArray, viewerLayoutItem);
                    }
					LayoutConfigurationHelper.ConfigureLayoutItem(layoutItem, viewerLayoutItem);

                    // An item with no viewer gets a new one. A reused viewer without a device is
                    // reset to its empty state.
                    if (layoutItem.Control is not CctvViewerControl viewerWindow)
                    {
						layoutItem.Control = viewerWindow = CreateViewerWindowAndAddHandlers();
                    }
					else if (viewerWindow.DeviceData == null)
					{
						viewerWindow.ShowEmptyState();
					}

                    viewerWindow.Tag = viewerLayoutItem.Tag;
                    viewerWindow.IsMainViewer = viewerLayoutItem.IsMainViewer;
					// Grid viewers refresh on show only when the layout has a main viewer.
					// ShowInMainViewer clears this flag for the camera it shows, and
					// ClearMainViewer sets it again.
					viewerWindow.RefreshOnShow = !viewerLayoutItem.IsMainViewer && viewerLayout.SupportsMainViewer;

					if (viewerLayoutItem.IsMainViewer)
					{
						_itemForParentHead = layoutItem;
						viewerWindow.SetStatusText(TS.Translate("Main Viewer: Click Camera Feed to Show"), null, null);
					}
				}

                // Viewers whose items were not placed in the new grid are unsubscribed and
                // disposed. The copy is needed because RemoveViewerWindow changes the list.
                foreach (var viewerLayoutItem in _lstViewerWindows.ToList())
                {
                    if (!layoutControlGroup1.Items.OfType<LayoutControlItem>().Any(item => viewerLayoutItem.Equals(item.Control as CctvViewerControl)))
                    {
                        RemoveViewerWindow(viewerLayoutItem);
                    }
                }
                ctlCCTVControlBar1.LoadLayout(viewerLayout);
                layoutControl1.EndUpdate();
				UpdateCapabilities();

                // The first viewer with a streaming device is moved into the main viewer. This
                // does nothing if the new layout has no head item.
                var controlParent = _lstViewerWindows.FirstOrDefault(x => x.DeviceData != null && x.HasActiveViewer);
				if (controlParent != null)
                {
                    ShowInMainViewer(controlParent);
                }
            }
        }

        private LayoutControlItem FindOrAddLayoutControlItem(List<LayoutControlItem> layoutControlItems, ViewerLayoutLocation location)
        {
            // Prefers items whose viewers are streaming, so active streams survive a layout
            // change. When none stream, every remaining item is a candidate.
            var lockedLayoutItems = layoutControlItems.Where(item => (item.Control as CctvViewerControl)?.HasActiveViewer ?? false);

			if(!lockedLayoutItems.Any())
			{
				lockedLayoutItems = layoutControlItems;
			}

            // Sorting on a true/false match puts an item already at the target cell first.
            // Otherwise the first candidate is taken, wherever it sat.
            var layoutItems = lockedLayoutItems.OrderByDescending(item => item.OptionsTableLayoutItem.ColumnIndex == location.X && item.OptionsTableLayoutItem.RowIndex == location.Y);

            var layoutItem = layoutItems.FirstOrDefault();
			
            // An empty pool yields a new item with no control, which ApplyLayoutConfiguration
            // fills with a new viewer.
            layoutItem = layoutItem != null ? layoutControlGroup1.AddItem(layoutItem) : layoutControlGroup1.AddItem();

            // Taking the chosen item out of the pool stops a later cell from reusing it.
            layoutControlItems.Remove(layoutItem);

            return layoutItem;
        }

        private CctvViewerControl CreateViewerWindowAndAddHandlers()
		{
			// Each new viewer is registered for drag-over and drop, and is owned by
			// _lstViewerWindows until RemoveViewerWindow.
			var viewerWindow = new CctvViewerControl(this);
			viewerWindow.DragOver += ctlViewerWindow_DragOver;
			viewerWindow.DragDrop += ctlViewerWindow_DragDrop;
			_lstViewerWindows.Add(viewerWindow);

			return viewerWindow;
		}

		private void RemoveViewerWindow(CctvViewerControl viewerWindow)
		{
			// Handlers are detached before disposal, so the form holds no subscriptions to a
			// disposed control.
			viewerWindow.DragOver -= ctlViewerWindow_DragOver;
			viewerWindow.DragDrop -= ctlViewerWindow_DragDrop;
			_lstViewerWindows.Remove(viewerWindow);
			viewerWindow.Dispose();
		}

		/// <summary>
		/// Saves the layout to the given CCTV Layout object, persists it and displays it
		/// </summary>
		public void LoadLayout(CCTVLayout layout)
		{
			if (layout == null)
			{
				return;
			}

			// The layout object is filled from the current grid before saving. Assigning
			// CctvLayout then reloads it, which mostly confirms the positions just recorded.
			UpdateLayoutObject(layout);
			ClientContext.ClientSession.DataServices.SaveEntity(layout);
			CctvLayout = layout;
		}

		/// <summary>
		/// Saves the layout to the CCTV Layout object. 
		/// <para>Call <see cref="LoadLayout(CCTVLayout)"/> to persist in the DB.</para>
		/// </summary>
		private void UpdateLayoutObject(CCTVLayout layout)
        {
			if(layout == null)
            {
				return;
            }

            // Records the current grid configuration, then one entry per viewer that shows a
            // device. Empty viewers are not saved.
            layout.GridLayouConfigurationId = LayoutConfiguration.ID;

            var devices = new List<RefIntegratedDeviceCCTVLayout>();

            foreach (LayoutControlItem layoutItem in layoutControlGroup1.Items.OfType<LayoutControlItem>())
            {
                if (layoutItem.Control is CctvViewerControl viewerWindow && viewerWindow.DeviceData != null)
                {
                    // The camera shown in main sits in the head's cell, and the head item holds
                    // the camera's own grid cell. For example, a camera from cell (2,1) shown in
                    // main is saved as (2,1) with ShowingInMain, so a reload puts it back and
                    // shows it in main again.
                    var isMainViewerItem = layoutItem == _itemForParentCamera;
                    var realItem = isMainViewerItem ? _itemForParentHead : layoutItem;

                    // An existing entry for the same device is reused; otherwise a new one is
                    // created. Devices no longer on screen drop out when the list is replaced.
                    var layoutDevice = layout.Devices.FirstOrDefault(item => item.IntegratedDevice.ID == viewerWindow.DeviceData.ID) ?? new RefIntegratedDeviceCCTVLayout(viewerWindow.DeviceData, layout);

                    layoutDevice.GridPositionX = realItem.OptionsTableLayoutItem.ColumnIndex;
                    layoutDevice.GridPositionY = realItem.OptionsTableLayoutItem.RowIndex;
                    layoutDevice.ShowingInMain = isMainViewerItem;
                    devices.Add(layoutDevice);
                }
            }

            layout.Devices.Clear();
            layout.Devices.AddRange(devices);
        }

        /// <summary>
        /// Saves current CCTVLayout to the database
        /// </summary>
        private void SaveCurrentCCTVLayout()
		{
			// The in-memory layout is updated even if the user then declines to save.
			UpdateLayoutObject(m_cctvLayout);

            // Only asks about layouts that are already stored, have changes, and are open in the
            // client application type. New layouts are never saved here.
            if (m_cctvLayout != null && !m_cctvLayout.IsNew() &&
				ClientContext.ClientSession.ApplicationType == ClientApplicationType.IntegritiClient &&
				ORMUtilities.HasChanges(m_cctvLayout) &&
				XtraMessageBox.Show(TS.TranslateFS("The current CCTV Layout '{0}' has unsaved changes. Would you like to save the changes?", m_cctvLayout.Name), TS.Translate("Save Changes to Current CCTV Layout"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				ClientContext.ClientSession.DataServices.SaveEntity(m_cctvLayout);
			}
		}

		/// <summary>
		/// CLears all Viewers
		/// </summary>
		public void ClearViewers()
		{
			// Iterates a copy because RemoveViewerWindow removes items from the list.
			foreach (var item in _lstViewerWindows.ToList())
			{
				RemoveViewerWindow(item);
			}
			_lstViewerWindows.Clear();
		}

		private void ctlViewerCollection_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Saving happens before the viewers are cleared, because both save paths read the
			// viewers' devices and positions.
			if (_IsSurroundingCameraMode)
			{
				SaveSurroundingCameras(true);
			}
			else
			{
				SaveCurrentCCTVLayout();
			}

			ClearViewers();
		}

		/// <summary>
		/// Sets the playback Command.
		/// </summary>
		internal void SetPlayback(PlaybackCommand command, double playSpeed = 0, DateTimeOffset? playbackTime = null)
		{
			// No time with Play, or with any command while already in playback, sends null, so the
			// viewers keep their own position or stay live. No time with a non-Play command while
			// live uses the current moment, so pausing live freezes at now. An explicit time is
			// always used.
			var startTime = playbackTime switch
			{
				null when (command == PlaybackCommand.Play) || !IsLive => null,
				null => DateTimeOffset.Now,
				_ => playbackTime
			};

			if (startTime != null)
			{
				// The control bar and m_dtLastRequestedTime change only when a concrete start time
				// exists.
				this.ctlCCTVControlBar1.SetCurrentTime(startTime.Value);
				m_dtLastRequestedTime = startTime.Value;
			}

			foreach (var window in _lstViewerWindows)
			{
				window.StartPlayback(command, playSpeed, startTime);
			}

			// Set last, so PlaybackCommandChanged fires after every viewer has received the
			// command.
			this.CurrentPlaybackCommand = command;
		}

		public event EventHandler<EventArgs<DateTime>> PlaybackPositionChanged;

		internal void RaisePlaybackPosition(DateTime dt, Guid sender)
		{
			// Ignore changes from other windows within 5 seconds, the sliders jump around when selecting next target time i.e seek.
			if (_item1TimeChangedHistory.Key != Guid.Empty && _item1TimeChangedHistory.Key != sender)
			{
				if (_item1TimeChangedHistory.Value.AddSeconds(5) > DateTimeOffset.Now)
				{
					return;
				}
			}
			_item1TimeChangedHistory = new KeyValuePair<Guid, DateTimeOffset>(sender, DateTimeOffset.Now);

			this.PlaybackPositionChanged?.Invoke(this, new EventArgs<DateTime>(dt));
		}

		public event EventHandler<EventArgs<PlaybackCommand>> PlaybackCommandChanged;

		internal void RaisePlaybackCommand(PlaybackCommand value)
		{
			PlaybackCommandChanged?.Invoke(this, new EventArgs<PlaybackCommand>(value));
		}

		public void ShowViewerDevice(CctvViewerControl viewer)
		{
			// In surrounding mode, a click recentres the grid on the clicked viewer's device
			// instead of using the main viewer.
			if (_IsSurroundingCameraMode)
			{
				ShowSurroundingCameras(viewer.DeviceData);
				return;
			}
			ShowInMainViewer(viewer);
		}

		private void ctlViewerWindow_DragDrop(object sender, DragEventArgs e)
		{
			var c = sender as CctvViewerControl;
			if (c == null) return;
			var data = GetDragData(e);
			// Object identifiers are loaded as devices in the background. Viewer-to-viewer data is
			// swapped or moved at once. Any other data is ignored.
			if (data is List<TypedIdentifier> x)
			{
				AssignDroppedIdentifiers(c, x);
				return;
			}
			if (data is CCTVViewerDragDropData cctvDragData)
			{
				ApplyDragDropData(c, cctvDragData);
				return;
			}
		}

		private void ctlViewerWindow_DragOver(object sender, DragEventArgs e)
		{
			// Ensure there is valid data from a camera object or a viewer
			var c = sender as CctvViewerControl;
			if (c == null) return;

			var data = GetDragData(e);
			if (data is List<TypedIdentifier>)
			{
				// Identifier drops are allowed on any viewer except the main viewer. Viewer moves
				// are allowed only outside surrounding mode and never onto the same viewer. In all
				// other cases Effect is left unchanged.
				if (!c.IsMainViewer) e.Effect = DragDropEffects.Copy;
			}
			else if (!_IsSurroundingCameraMode)
			{
				if (data is CCTVViewerDragDropData x && x.ViewerHandle != c.ViewerHandle) e.Effect = DragDropEffects.Move;
			}
		}

		public object GetDragData(DragEventArgs e)
		{
			// Identifier collections are narrowed by FindValidDragData. DragDrop and DragOver act
			// only on a List<TypedIdentifier> result.
			if (e.Data.GetData(typeof(DBObjectCollectionDragObject).FullName) is DBObjectCollectionDragObject dragObject)
			{
				return IntegrationHelper.FindValidDragData(dragObject.ItemIds);
			}
			if (e.Data.GetData(typeof(CCTVViewerDragDropData).FullName) is CCTVViewerDragDropData cctvDragData)
			{
				return cctvDragData;
			}
			return null;
		}

		public void AssignDroppedIdentifiers(CctvViewerControl c, List<TypedIdentifier> lstCameraTypedIdentifier)
		{
			// Device lookup runs on a worker task. AddViewerWindow marshals back to the UI thread
			// before it touches the grid.
			Task.Factory.StartNew(() => HandleNonCCTVDropInternal(c, lstCameraTypedIdentifier));
		}

		private void HandleNonCCTVDropInternal(CctvViewerControl c, List<TypedIdentifier> lstCameraTypedIdentifier)
		{
			var tuple = GetListOfCamerasInternal(lstCameraTypedIdentifier);
			// If any dropped identifier is not an IntegratedDevice type, such as a review or an
			// alert, the grid is rebuilt around the dropped items.
			AddViewerWindow(tuple.Item1, c, lstCameraTypedIdentifier.Any(x => !typeof(IntegratedDevice).IsAssignableFrom(x.Type)), tuple.Item2);
		}

		private Tuple<List<IntegratedDeviceWithAssociation>, DateTimeOffset> GetListOfCamerasInternal(List<TypedIdentifier> lstCameraTypedIdentifier)
		{
			var lstCamerasOrCalls = new List<DBObject>();
			DateTimeOffset earliestReviewStart = DateTimeOffset.MinValue;
			// One query is made per identifier type. A review or alert group sets the start time
			// to the earliest item of that kind loaded so far, and a later such group overwrites
			// it.
			foreach (var group in lstCameraTypedIdentifier.GroupBy(x => x.Type))
			{
				lstCamerasOrCalls.AddRange(ClientContext.ClientSession.DataServices.CreateQuery(group.Key).Where(Filter.AnyOf("ID", group.Select(x => x.ID))).List().OfType<DBObject>());
				if (typeof(Review).IsAssignableFrom(group.Key))
				{
					// When dragging and dropping reviews on multiple cameras ensure they are all played back from the same time
					earliestReviewStart = lstCamerasOrCalls.OfType<Review>().Min(x => x.GeneratedDateTimeOffset);
				}
				else if (typeof(IXLAVO.Integriti.DbObjects.Alert.Alert).IsAssignableFrom(group.Key))
				{
					earliestReviewStart = lstCamerasOrCalls.OfType<IXLAVO.Integriti.DbObjects.Alert.Alert>().Min(x => x.DateTimeUpdated);
				}
			}

			// Returns only the associated devices marked valid, together with the earliest review
			// or alert time, which stays MinValue when there are none.
			return new Tuple<List<IntegratedDeviceWithAssociation>, DateTimeOffset>(IXLAVO.Integriti.Integration.Client.Util.GetAssociatedDevices(lstCamerasOrCalls).Where(x => x.Device.DeviceValid).ToList(), earliestReviewStart);
		}

		private void AddViewerWindow(List<IntegratedDeviceWithAssociation> additionalCameras, CctvViewerControl c, bool forceReload, DateTimeOffset earliestReviewStart)
		{
			// An empty result returns at once, on whatever thread it arrived on.
			if (!additionalCameras.Any())
				return;

			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(() => AddViewerWindow(additionalCameras, c, forceReload, earliestReviewStart)));
				return;
			}

			if (forceReload)
			{
				TrimToNumberOfCameras(additionalCameras.Count);
			}

			// A single device dropped without a rebuild goes into the viewer that received the
			// drop. Other drops go through AddDevices with singleDevice false.
			if (additionalCameras.Count == 1 && !forceReload)
			{
				AssignDevice(additionalCameras.First(), c);
			}
			else if (additionalCameras.Any())
			{
				AddDevices(additionalCameras.ToList(), false);
			}

			// Announce the start time when dropping a eventexplorer review or alert
			if (earliestReviewStart > DateTimeOffset.MinValue)
			{
				SetPlayback(CurrentPlaybackCommand != PlaybackCommand.Play ? CurrentPlaybackCommand : PlaybackCommand.Pause, playbackTime: earliestReviewStart);
			}
			else
			{
				SetDefaultPlaybackCommand();
			}

			// After a rebuild the drop target may have been disposed, so droppedItem is null and
			// nothing moves to the main viewer.
			var droppedItem = layoutControlGroup1.Items.OfType<LayoutControlItem>().FirstOrDefault(item => item.Control == c);
			// A drop onto the camera already in main only refreshes the main viewer's caption. Any
			// other drop target is moved into the main viewer.
			if (droppedItem != null && droppedItem.Equals(_itemForParentCamera))
			{
				var mainViewer = _itemForParentHead?.Control as CctvViewerControl;
				if (mainViewer != null)
				{
					var droppedViewer = droppedItem.Control as CctvViewerControl;
					if (droppedViewer != null)
					{
						mainViewer.SetStatusText(TS.TranslateFS("{0} : Showing in Main Viewer", droppedViewer.DeviceData?.Name ?? "<NULL>"), null, null);
						return;
					}
				}
			}
			if (droppedItem != null)
			{
				ShowInMainViewer(droppedItem);
			}
		}

		public void ApplyDragDropData(CctvViewerControl c, CCTVViewerDragDropData cctvDragData)
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(() => ApplyDragDropData(c, cctvDragData)));
				return;
			}

			// Looks for the dragged viewer among this grid's items by its handle.
			var dragItem = layoutControlGroup1.Items.OfType<LayoutControlItem>().FirstOrDefault(item => item.Control is CctvViewerControl viewer && viewer.ViewerHandle == cctvDragData.ViewerHandle);

			// If the dragged viewer is not in this grid but carries a device id, it is handled as
			// a device drop onto c, on the current thread.
			if (dragItem == null && cctvDragData.DeviceId != null)
			{
				HandleNonCCTVDropInternal(c, new List<TypedIdentifier> { cctvDragData.DeviceId });
				return;
			}

			var dropItem = layoutControlGroup1.Items.OfType<LayoutControlItem>().FirstOrDefault(item => item.Control == c);

			if (dragItem == null || dropItem == null || dragItem.Equals(dropItem))
			{
				return;
			}

			// Dragging the camera out of the main viewer clears the main viewer
			if (dragItem.Equals(_itemForParentCamera) && !dropItem.Equals(_itemForParentHead))
			{
				ClearMainViewer();
			}

			if (LayoutConfiguration.SupportsMainViewer)
			{
				// Dropping on the main viewer shows the dragged camera in it
				if (dropItem.Equals(_itemForParentHead) || dropItem.Equals(_itemForParentCamera))
				{
					ShowInMainViewer(dragItem);
					return;
				}
			}

			// Switch Viewer Controls
			SwitchTwoViewerControlItems(dragItem, dropItem);
		}

		/// <summary>
		/// Swaps cell position and span between two items inside one layout update, so the grid
		/// never shows both items in one cell.
		/// </summary>
		private void SwitchTwoViewerControlItems(
			LayoutControlItem viewerControlItem1,
			LayoutControlItem viewerControlItem2)
		{
			layoutControl1.BeginUpdate();
			//save item1 Grid Location
			int item1Index = viewerControlItem1.OptionsTableLayoutItem.ColumnIndex;
			int item1ColSpan = viewerControlItem1.OptionsTableLayoutItem.ColumnSpan;
			int item1RowIdx = viewerControlItem1.OptionsTableLayoutItem.RowIndex;
			int item1RowSpan = viewerControlItem1.OptionsTableLayoutItem.RowSpan;

			//save item2 Grid Location
			int item2Index = viewerControlItem2.OptionsTableLayoutItem.ColumnIndex;
			int item2ColSpan = viewerControlItem2.OptionsTableLayoutItem.ColumnSpan;
			int item2RowIdx = viewerControlItem2.OptionsTableLayoutItem.RowIndex;
			int item2RowSpan = viewerControlItem2.OptionsTableLayoutItem.RowSpan;

			viewerControlItem1.OptionsTableLayoutItem.Reset();
			viewerControlItem2.OptionsTableLayoutItem.Reset();

			//switch the grid location info
			viewerControlItem1.OptionsTableLayoutItem.ColumnIndex = item2Index;
			viewerControlItem1.OptionsTableLayoutItem.ColumnSpan = item2ColSpan;
			viewerControlItem1.OptionsTableLayoutItem.RowIndex = item2RowIdx;
			viewerControlItem1.OptionsTableLayoutItem.RowSpan = item2RowSpan;

			viewerControlItem2.OptionsTableLayoutItem.ColumnIndex = item1Index;
			viewerControlItem2.OptionsTableLayoutItem.ColumnSpan = item1ColSpan;
			viewerControlItem2.OptionsTableLayoutItem.RowIndex = item1RowIdx;
			viewerControlItem2.OptionsTableLayoutItem.RowSpan = item1RowSpan;

			layoutControl1.EndUpdate();

			// Tags follow the cell, so a cell's position tag, such as a surrounding-camera
			// position, stays with the grid cell.
			var c1 = viewerControlItem1.Control as CctvViewerControl;
			if (c1 != null)
			{
				var c2 = viewerControlItem2.Control as CctvViewerControl;
				if (c2 != null)
				{
					// IsMainViewer is not changed, only screen Tag.
                    var temp = c1.Tag;
					c1.Tag = c2.Tag;
					c2.Tag = temp;
				}
			}
		}

		private void SetDefaultPlaybackCommand()
		{
			// Outside live mode, the last command is reissued from the last requested time. In
			// live mode, live play restarts.
			if (CurrentPlaybackCommand != PlaybackCommand.Play)
			{
				SetPlayback(CurrentPlaybackCommand, playbackTime: m_dtLastRequestedTime);
				return;
			}
			SetPlayback(PlaybackCommand.Play);
		}

		public void ShowInMainViewer(CctvViewerControl c)
		{
			var viewerItem = layoutControlGroup1.Items.OfType<LayoutControlItem>().FirstOrDefault(item => item.Control == c);
			// Does nothing if the viewer has no item or is already showing in main.
			if (viewerItem != null && !viewerItem.Equals(_itemForParentCamera))
			{
				ShowInMainViewer(viewerItem);
			}
		}

		/// <summary>
		/// Shows the camera of the given item in the main viewer.
		/// </summary>
		public void ShowInMainViewer(LayoutControlItem item)
		{
			// Without a head item, as in layouts with no main viewer, nothing changes.
			var mainViewer = _itemForParentHead?.Control as CctvViewerControl;
			if (mainViewer == null)
			{
				return;
			}

			// Any camera already in main goes back to its own cell first. Passing the head or the
			// shown item therefore just empties the main viewer.
			var isMainItem = item.Equals(_itemForParentHead) || item.Equals(_itemForParentCamera);
			ClearMainViewer();
			if (isMainItem)
			{
				return;
			}

			// The chosen item moves into the head's cell and the head takes the item's cell.
			// ClearMainViewer later reverses exactly this swap.
			SwitchTwoViewerControlItems(item, _itemForParentHead);

			_itemForParentCamera = item;
			var ctl = _itemForParentCamera?.Control as CctvViewerControl;
			if (ctl != null)
			{
				mainViewer.SetStatusText(TS.TranslateFS("{0} : Showing in Main Viewer", ctl.DeviceData?.Name ?? "<NULL>"), null, null);
				ctl.RefreshOnShow = false;
			}
		}

		public void ClearMainViewer()
		{
			var mainViewer = _itemForParentHead?.Control as CctvViewerControl;
			var shownViewer = _itemForParentCamera?.Control as CctvViewerControl;
			// Nothing to undo unless both the head item and a shown item hold viewers.
			if (mainViewer == null || shownViewer == null)
			{
				return;
			}

			SwitchTwoViewerControlItems(_itemForParentHead, _itemForParentCamera);
			_itemForParentCamera = null;
			shownViewer.RefreshOnShow = true;
			mainViewer.SetStatusText(TS.Translate("Main Viewer: Click Camera Feed to Show"), null, null);
		}

		public IntegratedDeviceEndpoint SurroundingCenterDevice
		{
			get
			{
				// Null outside surrounding mode or when no viewer holds the centre position.
				if (!_IsSurroundingCameraMode || !_surroundingCamerasItems.TryGetValue(SurroundingCamerasPosition.Centre, out var value))
				{
					return null;
				}
				return value?.DeviceData;
			}
		}

		/// <summary>
		/// Shows the given camera in the centre with its surrounding cameras around it
		/// </summary>
		public void ShowSurroundingCameras(IntegratedDeviceEndpoint integratedDevice)
		{
			ctlCCTVControlBar1.SetEditVisibility(true);

			// The edit controls are shown even if the call then returns early. Selecting the
			// current centre again does nothing.
			if (integratedDevice == null || integratedDevice.ID == SurroundingCenterDevice?.ID)
			{
				return;
			}

			if (LayoutConfiguration?.ID != ViewerLayoutConfiguration.SurroundingCamerasViewerLayoutConfig.ID)
			{
				// The first entry into the surrounding layout builds the position map from viewer
				// Tags, and the layout must yield at least five tagged viewers.
				ApplyLayoutConfiguration(ViewerLayoutConfiguration.SurroundingCamerasViewerLayoutConfig);
				_surroundingCamerasItems = _lstViewerWindows
					.Where(x => x.Tag is SurroundingCamerasPosition)
					.ToDictionary(x => (SurroundingCamerasPosition)x.Tag);

				// First ensure there are at least 5 viewers
				if (_surroundingCamerasItems.Count < 5)
				{
					throw new Exception(TS.Translate("Unable to show surrounding cameras: Error loading view"));
				}
			}
			else if (_IsSurroundingCameraMode)
			{
				// Recentring within surrounding mode first offers to save the previous centre's
				// neighbour changes.
				SaveSurroundingCameras(true);
			}

			// Fills the centre and then the eight compass positions in order. A missing neighbour
			// gives a null entry.
			var cameras = new List<CctvViewerControl>
			{
				AssignSurroundingCameraItem(integratedDevice, SurroundingCamerasPosition.Centre),
				AssignSurroundingCameraItem(integratedDevice.SurroundingCameraN, SurroundingCamerasPosition.North),
				AssignSurroundingCameraItem(integratedDevice.SurroundingCameraNE, SurroundingCamerasPosition.NorthEast),
				AssignSurroundingCameraItem(integratedDevice.SurroundingCameraE, SurroundingCamerasPosition.East),
				AssignSurroundingCameraItem(integratedDevice.SurroundingCameraSE, SurroundingCamerasPosition.SouthEast),
				AssignSurroundingCameraItem(integratedDevice.SurroundingCameraS, SurroundingCamerasPosition.South),
				AssignSurroundingCameraItem(integratedDevice.SurroundingCameraSW, SurroundingCamerasPosition.SouthWest),
				AssignSurroundingCameraItem(integratedDevice.SurroundingCameraW, SurroundingCamerasPosition.West),
				AssignSurroundingCameraItem(integratedDevice.SurroundingCameraNW, SurroundingCamerasPosition.NorthWest)
			};
			// Null entries are dropped, and then every viewer not used for the centre or a
			// neighbour is closed.
			cameras.RemoveAll(x => x == null);

			foreach (var viewer in _lstViewerWindows.Where(x => !cameras.Contains(x)))
			{
				viewer.CloseViewer(true);
			}

			_IsSurroundingCameraMode = true;
			SetDefaultPlaybackCommand();
		}

		private CctvViewerControl AssignSurroundingCameraItem(IntegratedDeviceEndpoint integratedDevice, SurroundingCamerasPosition position)
		{
			// A device not shown anywhere is loaded into the viewer that holds the requested
			// position.
			if (integratedDevice == null) return null;
			var viewerWindow = _lstViewerWindows.FirstOrDefault(x => integratedDevice.Equals(x.DeviceData));
			var viewerItem = _surroundingCamerasItems[position];
			if (viewerWindow == null)
			{
				AssignDevice(new IntegratedDeviceWithAssociation((IntegratedDevice)integratedDevice, String.Empty, -1), viewerItem);
				return viewerItem;
			}

			// Switch the viewers
			var dragItem = layoutControlGroup1.Items.OfType<LayoutControlItem>().FirstOrDefault(item => viewerWindow.Equals(item.Control));
			var dropItem = layoutControlGroup1.Items.OfType<LayoutControlItem>().FirstOrDefault(item => viewerItem.Equals(item.Control));
			// A device already shown elsewhere has its viewer swapped into the position's cell.
			// Because Tags swap with cells, the map is re-keyed by the new Tags. For example, a
			// device shown in the East viewer and needed in North ends with that viewer tagged
			// North and the old North viewer tagged East.
			SwitchTwoViewerControlItems(dragItem, dropItem);
			_surroundingCamerasItems[(SurroundingCamerasPosition)viewerWindow.Tag] = viewerWindow;
			_surroundingCamerasItems[(SurroundingCamerasPosition)viewerItem.Tag] = viewerItem;

			return viewerWindow;
		}

		/// <summary>
		/// Saves the surrounding cameras shown around the centre camera
		/// </summary>
		public void SaveSurroundingCameras(bool askUser)
		{
			var cameraObject = SurroundingCenterDevice;

			// Check the current device
			if (cameraObject == null) return;

			// Snapshots the device shown at every enum position, with null where no viewer holds
			// that position.
			Dictionary<SurroundingCamerasPosition, IntegratedDeviceEndpoint> deviceData = new Dictionary<SurroundingCamerasPosition, IntegratedDeviceEndpoint>();
			foreach (var position in Enum.GetValues(typeof(SurroundingCamerasPosition)).OfType<SurroundingCamerasPosition>())
			{
				deviceData.Add(position, _surroundingCamerasItems.TryGetValue(position, out var window) ? window.DeviceData : null);
			}
			// Need to check if there are any changes
			if (cameraObject.SurroundingCameraN == deviceData[SurroundingCamerasPosition.North] &&
				cameraObject.SurroundingCameraNE == deviceData[SurroundingCamerasPosition.NorthEast] &&
				cameraObject.SurroundingCameraE == deviceData[SurroundingCamerasPosition.East] &&
				cameraObject.SurroundingCameraSE == deviceData[SurroundingCamerasPosition.SouthEast] &&
				cameraObject.SurroundingCameraS == deviceData[SurroundingCamerasPosition.South] &&
				cameraObject.SurroundingCameraSW == deviceData[SurroundingCamerasPosition.SouthWest] &&
				cameraObject.SurroundingCameraW == deviceData[SurroundingCamerasPosition.West] &&
				cameraObject.SurroundingCameraNW == deviceData[SurroundingCamerasPosition.NorthWest])
				return;

			// When askUser is false the changes are saved without asking.
			if(askUser && XtraMessageBox.Show(TS.TranslateFS("Surrounding Cameras for '{0}' have changed. Would you like to save the changes?", cameraObject.Name), TS.Translate("Save Changes to Surrounding Cameras"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;

			var n = deviceData[SurroundingCamerasPosition.North];
			var ne = deviceData[SurroundingCamerasPosition.NorthEast];
			var e = deviceData[SurroundingCamerasPosition.East];
			var se = deviceData[SurroundingCamerasPosition.SouthEast];
			var s = deviceData[SurroundingCamerasPosition.South];
			var sw = deviceData[SurroundingCamerasPosition.SouthWest];
			var w = deviceData[SurroundingCamerasPosition.West];
			var nw = deviceData[SurroundingCamerasPosition.NorthWest];
			cameraObject.SurroundingCameraN = n;
			cameraObject.SurroundingCameraNE = ne;
			cameraObject.SurroundingCameraE = e;
			cameraObject.SurroundingCameraSE = se;
			cameraObject.SurroundingCameraS = s;
			cameraObject.SurroundingCameraSW = sw;
			cameraObject.SurroundingCameraW = w;
			cameraObject.SurroundingCameraNW = nw;
			// Each surrounding camera also gets the centre camera and its own neighbours where not yet set
			if (n != null)
			{
				n.SurroundingCameraS = cameraObject;
				n.SurroundingCameraE = n.SurroundingCameraE ?? ne;
				n.SurroundingCameraSE = n.SurroundingCameraSE ?? e;
				n.SurroundingCameraSW = n.SurroundingCameraSW ?? w;
				n.SurroundingCameraW = n.SurroundingCameraW ?? nw;
				ClientContext.ClientSession.DataServices.SaveEntity(n);
			}
			if (ne != null)
			{
				ne.SurroundingCameraSW = cameraObject;
				ne.SurroundingCameraS = ne.SurroundingCameraS ?? e;
				ne.SurroundingCameraW = ne.SurroundingCameraW ?? n;
				ClientContext.ClientSession.DataServices.SaveEntity(ne);
			}
			if (e != null)
			{
				e.SurroundingCameraW = cameraObject;
				e.SurroundingCameraN = e.SurroundingCameraN ?? ne;
				e.SurroundingCameraS = e.SurroundingCameraS ?? se;
				e.SurroundingCameraSW = e.SurroundingCameraSW ?? s;
				e.SurroundingCameraNW = e.SurroundingCameraNW ?? n;
				ClientContext.ClientSession.DataServices.SaveEntity(e);
			}
			if (se != null)
			{
				se.SurroundingCameraNW = cameraObject;
				se.SurroundingCameraN = se.SurroundingCameraN ?? e;
				se.SurroundingCameraW = se.SurroundingCameraW ?? s;
				ClientContext.ClientSession.DataServices.SaveEntity(se);
			}
			if (s != null)
			{
				s.SurroundingCameraN = cameraObject;
				s.SurroundingCameraNE = s.SurroundingCameraNE ?? e;
				s.SurroundingCameraE = s.SurroundingCameraE ?? se;
				s.SurroundingCameraW = s.SurroundingCameraW ?? sw;
				s.SurroundingCameraNW = s.SurroundingCameraNW ?? w;
				ClientContext.ClientSession.DataServices.SaveEntity(s);
			}
			if (sw != null)
			{
				sw.SurroundingCameraNE = cameraObject;
				sw.SurroundingCameraN = sw.SurroundingCameraN ?? w;
				sw.SurroundingCameraE = sw.SurroundingCameraE ?? s;
				ClientContext.ClientSession.DataServices.SaveEntity(sw);
			}
			if (w != null)
			{
				w.SurroundingCameraE = cameraObject;
				w.SurroundingCameraN = w.SurroundingCameraN ?? nw;
				w.SurroundingCameraNE = w.SurroundingCameraNE ?? n;
				w.SurroundingCameraSE = w.SurroundingCameraSE ?? s;
				w.SurroundingCameraS = w.SurroundingCameraS ?? sw;
				ClientContext.ClientSession.DataServices.SaveEntity(w);
			}
			if (nw != null)
			{
				nw.SurroundingCameraSE = cameraObject;
				nw.SurroundingCameraE = nw.SurroundingCameraE ?? n;
				nw.SurroundingCameraS = nw.SurroundingCameraS ?? w;
				ClientContext.ClientSession.DataServices.SaveEntity(nw);
			}

			// The centre device is saved after its neighbours.
			ClientContext.ClientSession.DataServices.SaveEntity(cameraObject);
		}

		protected override void Dispose(bool disposing)
		{
			// Releases designer components; the viewer controls are disposed through ClearViewers
			// when the form closes.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a one-cell table group, which ConfigureLayoutGrid replaces for each layout, and a
		/// vertical split container: the grid fills Panel1, and the control bar sits in Panel2,
		/// which is fixed at 85 pixels and is the panel that collapses.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			this.ctlCCTVControlBar1 = new CctvLayoutBar();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(993, 381);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = TS.Translate("layoutControl1");
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition1.Width = 100D;
			this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
			columnDefinition1});
			rowDefinition1.Height = 100D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
			rowDefinition1});
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
			this.layoutControlGroup1.Size = new System.Drawing.Size(993, 381);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
			this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitContainerControl1.Horizontal = false;
			this.splitContainerControl1.IsSplitterFixed = true;
			this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.splitContainerControl1.Name = "splitContainerControl1";
			this.splitContainerControl1.Panel1.Controls.Add(this.layoutControl1);
			this.splitContainerControl1.Panel1.Text = TS.Translate("Panel1");
			this.splitContainerControl1.Panel2.Controls.Add(this.ctlCCTVControlBar1);
			this.splitContainerControl1.Panel2.Text = TS.Translate("Panel2");
			this.splitContainerControl1.Size = new System.Drawing.Size(993, 474);
			this.splitContainerControl1.SplitterPosition = 85;
			this.splitContainerControl1.TabIndex = 6;
			this.splitContainerControl1.Text = TS.Translate("splitContainerControl1");
			// 
			// ctlCCTVControlBar1
			// 
			this.ctlCCTVControlBar1.AllowDrop = true;
			this.ctlCCTVControlBar1.AutoSize = true;
			this.ctlCCTVControlBar1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctlCCTVControlBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctlCCTVControlBar1.Location = new System.Drawing.Point(0, 0);
			this.ctlCCTVControlBar1.Margin = new System.Windows.Forms.Padding(6);
			this.ctlCCTVControlBar1.Name = "ctlCCTVControlBar1";
			this.ctlCCTVControlBar1.Size = new System.Drawing.Size(993, 85);
			this.ctlCCTVControlBar1.TabIndex = 5;
			// 
			// CctvViewerCollection
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(993, 474);
			this.Controls.Add(this.splitContainerControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MinimizeBox = false;
			this.Name = "ctlViewerCollection";
			this.Text = TS.Translate("ctlViewerCollection");
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ctlViewerCollection_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
