/*
 * Menu, flyout, popup-panel and button handling for the CCTV viewer control. Clicks and slider
 * changes become PTZ, audio, export, streaming-profile and entity commands. UpdateVisibility shows
 * or hides each tagged control, layout item and settings bar item through IsCommandVisible, using
 * the tagged command and the connection type's capabilities. The device menu is rebuilt by
 * BuildDeviceMenu. Its command items carry their command in their own Tag and their target object
 * in the parent submenu's Tag, which OnMenuItemClick reads back. Work that may run off the UI
 * thread is marshalled back with BeginInvoke, and slow work is pushed onto thread-pool tasks.
 */
using DevExpress.XtraBars;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
	public partial class CctvViewerControl : DevExpress.XtraEditors.XtraUserControl, ICCTVViewerControl
	{
		/// <summary>
		/// Unloads the viewer.
		/// </summary>
		private void ResetOnUiThread()
		{
			// Callers may be on any thread, so the reset is re-queued onto the UI thread rather
			// than touching controls here.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(ResetOnUiThread));
				return;
			}

			// A control not yet hosted in a form, or already removed from one, is left untouched.
			if (FindForm() == null)
			{
				return;
			}

			HidePopups();

			lblCameraName.Text = string.Empty;
			ShowEmptyState();
		}

		private void HidePopups()
		{
			// The foreground state is captured before the popups close, and ActivateHostAndViewer
			// later reads it.
			isAutoPlayEnabled = Util.IsForegroundWindow();

			// A pinned control bar stays open; the PTZ flyout always closes.
			if (!IsControlBarPinned)
			{
				flyoutPanelControlBar.HidePopup();
			}

			flyoutPanelPTZ.HidePopup();
		}

		private void ActivateHostAndViewer(object sender, DevExpress.Utils.FlyoutPanelEventArgs e)
		{
			// Only reactivates the host form and viewer when the window was in the foreground at
			// the last HidePopups call.
			if (!isAutoPlayEnabled)
			{
				return;
			}

			FindForm()?.Activate();

			viewerWrapper?.BringToForeground();
		}

		private void DestroyViewerWrapper()
		{
			// Destroying the viewer and clearing the reference happen under viewerLock, so other
			// code holding the lock never sees a destroyed but still assigned wrapper.
			lock (viewerLock)
			{
				viewerWrapper?.DestroyViewer();
				viewerWrapper = null;
			}
		}

		private void ToggleMenuAtCursor(object sender, EventArgs e)
		{
			// A null popup counts as closed, so the first click opens the menu at the screen
			// cursor position.
			if (popupMenuSettings.GetPopup()?.IsPopupOpened == true)
			{
				popupMenuSettings.HidePopup();
				return;
			}

			popupMenuSettings.ShowPopup(Cursor.Position);
		}

		private void ToggleFlyoutPanel(object sender, EventArgs e)
		{
			if (!this.flyoutPanelPTZ.IsPopupOpen)
			{
				this.flyoutPanelPTZ.ShowPopup(true);
			}
			else
			{
				this.flyoutPanelPTZ.HidePopup();
			}

			// isPlaybackEnabled flips on every toggle, so it follows the flyout's open state only
			// if nothing else changes it in between.
			isPlaybackEnabled = !isPlaybackEnabled;
		}

		private void OnFlyoutResized(object sender, EventArgs e)
		{
			PositionFlyout();
		}

		private void PositionFlyout()
		{
			// Stacks the PTZ flyout directly above the control bar. For example, Height 400,
			// control bar 40 and PTZ 120 give y = 240.
			flyoutPanelPTZ.Options.Location = new Point(0, Height - this.flyoutPanelControlBar.Height - this.flyoutPanelPTZ.Height);
		}

		private void ToggleDeviceMenu(object sender, EventArgs e)
		{
			// With no device loaded there is nothing to show, so the menu is only hidden.
			if (DeviceData == null || popupMenuAssociatedCommands.GetPopup()?.IsPopupOpened == true)
			{
				popupMenuAssociatedCommands.HidePopup();
				return;
			}

			popupMenuAssociatedCommands.ShowPopup(Control.MousePosition);
		}

		/// <summary>
		/// Builds the device menu.
		/// </summary>
		public void BuildDeviceMenu()
		{
			// Old submenus are removed first, so repeated builds don't pile up duplicate entries.
			popupMenuAssociatedCommands.ClearLinks();

			// allow pre-existing behaviour
			AddObjectMenu(DeviceData);

			// we know this is a cctv device, but some entities link to it (like doors)
			if (DeviceData.Associations == null)
			{
				return;
			}

			// include linked ones
			foreach (var reflinkedEntity in DeviceData.Associations.Select(x => x.Association))
			{
				// Each association target gets its own submenu after the device's submenu, in the
				// order of the Associations list.
				AddObjectMenu(reflinkedEntity);
			}
		}

		/// <summary>
		/// Adds the object menu.
		/// </summary>
		/// <param name="o">The object.</param>
		private void AddObjectMenu(AbstractIntegritiObject o)
		{
			// Null objects, such as an association with no target, add nothing.
			if (o == null)
			{
				return;
			}

			// The submenu's Tag holds the object, and OnMenuItemClick reads it back through the
			// clicked link's OwnerItem.
			var mainMenuBarItem = new DevExpress.XtraBars.BarSubItem(this.barManager, o.Name);

			var button = EntityInfo.Registry.GetTypeInfo(o.GetType());
			mainMenuBarItem.ImageOptions.Image = button?.SmallIconImage;
			mainMenuBarItem.ImageOptions.SvgImage = button?.IconSvg;
			mainMenuBarItem.Tag = o;

			this.popupMenuAssociatedCommands.AddItem(mainMenuBarItem);

			// Each instance command becomes a button tagged with its command. BeginsGroup puts a
			// separator before it.
			foreach (CommandDefinition ca in EntityInfo.Registry.GetInstanceCommands(o))
			{
				DevExpress.XtraBars.BarButtonItem command = new DevExpress.XtraBars.BarButtonItem(this.barManager, ca.Caption);
				command.ImageOptions.Image = ca.Icon;
				command.ImageOptions.SvgImage = ca.IconSvg;
				command.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
				command.Tag = ca.Command;
				command.ItemClick += OnMenuItemClick;
				mainMenuBarItem.AddItem(command).BeginGroup = ca.BeginsGroup;
			}
		}


		/// <summary>
		/// Handles the ItemClick event of a command menu item.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ItemClickEventArgs" /> instance containing the event data.</param>
		private void OnMenuItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Items whose Tag is not an EntityTarget, or whose owning submenu is not tagged with a
			// DBObject, are ignored.
			var linkedCommand = e.Item.Tag as EntityTarget;
			if (linkedCommand == null)
			{
				return;
			}

			var clickedObject = e.Link.OwnerItem.Tag as DBObject;
			if (clickedObject == null)
			{
				return;
			}

			// ew! need to keep the hack going though, sorry!
			var s = isControlBarPinned;

			// The pin flag is forced on for the length of the dispatch, so code that reads it
			// meanwhile treats the bar as pinned. The saved value is then put back.
			isControlBarPinned = true;
			// The clicked object is passed both as the target and as the only member of the
			// selection list.
			ActionHelpers.DispatchCommand(linkedCommand, clickedObject, new List<DBObject>() { clickedObject });
			isControlBarPinned = s;
		}

		private void OnPtzMouseDown(object sender, MouseEventArgs e)
		{
			// The command comes from the sending control's Tag; an untagged sender sends
			// default(PtzCommand). Mouse down passes true and mouse up passes false for the same
			// command.
			ptzControl.SendPtzCommand((sender as Control)?.Tag as PtzCommand? ?? default(PtzCommand), true);
		}

		private void OnPtzMouseUp(object sender, MouseEventArgs e)
		{
			ptzControl.SendPtzCommand((sender as Control)?.Tag as PtzCommand? ?? default(PtzCommand), false);
		}

		private void OnPtzItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Bar items take the same Tag lookup as the PTZ buttons but go through
			// SendPtzCommand3, always with true.
			SendPtzCommand3(e.Item.Tag as PtzCommand? ?? default(PtzCommand), true);
		}

		private void OnAudioMuteClick(object sender, EventArgs e)
		{
			// When the flag is true, receive audio is muted and the mute icon is shown; when
			// false, it is unmuted and the audio-on icon is shown.
			isAutoRefreshEnabled = !isAutoRefreshEnabled;
			SendAudioCommand2(isAutoRefreshEnabled ? AudioCommand.ReceiveMute : AudioCommand.ReceiveUnMute, 0);

			btnAudio.ImageOptions.SvgImage = isAutoRefreshEnabled ? ImageResources.CCTV_Audio_Mute : ImageResources.CCTV_Audio_On;
		}

		private void OnAudioCommand16Click(object sender, EventArgs e)
		{
			SendAudioCommand2(AudioCommand.TransmitDisconnect, 0);
		}

		private void OnAudioCommand8Click(object sender, EventArgs e)
		{
			SendAudioCommand2(AudioCommand.TransmitConnect, 0);
		}

		private void OnMicToggleClick(object sender, EventArgs e)
		{
			isSnapshotEnabled = !isSnapshotEnabled;

			// The flag is sent as the value argument, 1 when set and 0 when clear, and picks the
			// MicOn or MicOff icon to match.
			SendAudioCommand2(AudioCommand.TransmitMute, isSnapshotEnabled ? 1 : 0);

			btnPTT.ImageOptions.SvgImage = isSnapshotEnabled ? ImageResources.CCTV_Audio_MicOn : ImageResources.CCTV_Audio_MicOff;
		}

		private void OnExportClick(object sender, EventArgs e)
		{
			// The export starts at the current time when there is no linked collection or it is
			// live, otherwise at the collection's control bar time. The dialog is modal and
			// disposed when closed.
			using (ExportFootageForm form1 = new ExportFootageForm(this, LinkedViewerCollection == null || LinkedViewerCollection.IsLive ? DateTimeOffset.Now : LinkedViewerCollection.ControlBarDateTime, DeviceData, this.Capabilities.SupportedExportCommands))
			{
				form1.ShowDialog(this);
			}
		}

		private void OnStartBackgroundTask(object sender, ItemClickEventArgs e)
		{
			// ShowHighlight runs on a thread-pool task, not on the UI thread.
			System.Threading.Tasks.Task.Factory.StartNew(ShowHighlight);
		}

		private void OnPtzFirstAxisChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// The sign of the slider value picks the direction: negative is Up, positive is Down.
			// Zero sends Down with false. For example, -3 sends (Up, true) and 0 sends (Down,
			// false).
			ptzControl.SendPtzCommand((int) e.NewValue < 0 ? PtzCommand.Up : PtzCommand.Down, (int) e.NewValue != 0);
		}

		private void ResetFirstSlider(object sender, MouseEventArgs e)
		{
			// Puts the slider back at its centre value of 0.
			barItemBrarozo.EditValue = 0;
		}

		private void OnPtzSecondAxisChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// Same sign rule as the first axis: negative is Left, positive is Right, and zero
			// sends (Right, false).
			ptzControl.SendPtzCommand((int) e.NewValue < 0 ? PtzCommand.Left : PtzCommand.Right, (int) e.NewValue != 0);
		}

		private void ResetSecondSlider(object sender, MouseEventArgs e)
		{
			barItemFocus.EditValue = 0;
		}

		private void OnDeviceOpenClick(object sender, EventArgs e)
		{
			if (DeviceData != null)
			{
				ClientMetadataHolder.Instance.OpenEntityEditor(this.DeviceData);
			}
		}

		/// <summary>
		/// Play Selection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnStreamingProfileSelected(object sender, System.EventArgs e)
		{
			// A selection that is not a StreamingProfileDetails, including null, is ignored.
			StreamingProfileDetails streamingProfile = barItemStreamSelect.EditValue as StreamingProfileDetails;
			if (streamingProfile == null)
			{
				return;
			}

			// ChangeViewerConfiguration runs on a thread-pool task, so it does not block the UI
			// thread.
			System.Threading.Tasks.Task.Factory.StartNew(() => ChangeViewerConfiguration(streamingProfile));
		}

		/// <summary>
		/// Updates the UI.
		/// </summary>
		private void UpdateVisibility()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(UpdateVisibility));
				return;
			}

			// Child controls are visited recursively, but only the settings popup's direct item
			// links are visited.
			UpdateChildControlsVisibility(flyoutControlBar.Controls);
			UpdateBarItemVisibility(popupMenuSettings.ItemLinks.Select(x => x.Item));

			// The stream selector appears only when the connection type implements
			// ISpecifyStreamingProfile and there are at least two profiles. A null profile list
			// compares as false, so the selector is hidden.
			barItemStreamSelect.Visibility = typeof(ISpecifyStreamingProfile).IsAssignableFrom(this.DeviceConnectionType) && this.loadedCapabilities.StreamingProfiles?.Count > 1
				? BarItemVisibility.Always
				: BarItemVisibility.Never;

			this.ptzControl.ApplyCapabilities(this.Capabilities);
		}

		/// <summary>
		/// Updates the visible items.
		/// </summary>
		/// <param name="controls">The controls.</param>
		private void UpdateChildControlsVisibility(Control.ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				// A control's visibility is set before its children are visited, and the children
				// get their own tag check.
				control.Visible = IsCommandVisible(control.Tag);

				UpdateChildControlsVisibility(control.Controls);
			}
		}

		private void UpdateLayoutItemVisibility(DevExpress.XtraLayout.Utils.BaseItemCollection collection)
		{
			if (collection == null)
			{
				return;
			}

			foreach (DevExpress.XtraLayout.BaseLayoutItem item in collection)
			{
				item.Visibility = IsCommandVisible(item.Tag) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

				// Nested groups are walked recursively, so a hidden group's children still get
				// their own visibility set.
				if (item is DevExpress.XtraLayout.LayoutControlGroup group)
				{
					UpdateLayoutItemVisibility(group.Items);
				}
			}
		}

		private void UpdateBarItemVisibility(IEnumerable<BarItem> collection)
		{
			if (collection == null)
			{
				return;
			}

			foreach (var item in collection)
			{
				item.Visibility = IsCommandVisible(item.Tag) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
			}
		}

		/// <summary>
		/// Determines whether the specified object control is visible.
		/// </summary>
		/// <param name="objectControl">The object control.</param>
		/// <returns><c>true</c> if the specified object control is visible; otherwise, <c>false</c>.</returns>
		private bool IsCommandVisible(object objectControl)
		{
			// A PTZ command that the panel supports is shown regardless of the device's
			// capabilities; any other PTZ command needs its flag in SupportedPtzCommands.
			if (objectControl is PtzCommand && PtzControlPanel.IsSupportedCommand((PtzCommand)objectControl))
			{
				return true;
			}

			if (objectControl is PtzCommand)
			{
				var ptzCommand = (PtzCommand) objectControl;
				return this.Capabilities.SupportedPtzCommands.HasFlag(ptzCommand);
			}

			if (objectControl is AudioCommand)
			{
				var audioCommand = (AudioCommand) objectControl;
				// An audio command needs both an audio-capable connection type and its flag among
				// the supported audio commands.
				return typeof(ICCTVAudioControl).IsAssignableFrom(this.DeviceConnectionType) &&
					this.Capabilities.SupportedAudioCommands.HasFlag(audioCommand);
			}

			if (objectControl is ExportCommand)
			{
				return typeof(IExportCCTVFootage).IsAssignableFrom(this.DeviceConnectionType);
			}

			// Null tags and tags of any other type are always visible.
			return true;
		}

		/// <summary>
		/// Handles the object chosen in a flyout panel.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.Utils.FlyoutPanelEventArgs"/> instance containing the event data.</param>
		private void OnFlyoutObjectChosen(object sender, DevExpress.Utils.FlyoutPanelEventArgs e)
		{
			// The sender is expected to be a FlyoutPanel, and a missing current object is ignored.
			var currentObjectInfo = (sender as DevExpress.Utils.FlyoutPanel).GetCurrentObjectInfo();
			if (currentObjectInfo == null)
			{
				return;
			}

			// OnViewerEvent is queued with BeginInvoke, so it runs after this flyout event handler
			// returns.
			this.BeginInvoke(new MethodInvoker(delegate
			{
				OnViewerEvent(currentObjectInfo);
			}));
		}

		private void OnPinToggleClick(object sender, EventArgs e)
		{
			IsControlBarPinned = !IsControlBarPinned;
		}

		private void OnFlyoutButtonClick(object sender, DevExpress.Utils.FlyoutPanelButtonClickEventArgs e)
		{
			flyoutPanelPTZ.HidePopup();
			// Closing the flyout with its button also clears isPlaybackEnabled, so
			// ToggleFlyoutPanel starts from false again.
			isPlaybackEnabled = false;
		}

		private void ShowOverlayPanel(object sender, EventArgs e)
		{
			pnlZoom.Visible = true;
		}

		private void OnOverlayPanelMouseDown(object sender, MouseEventArgs e)
		{
			ShowOverlayPanel(null, null);
		}

		private void HideOverlayPanelIfOutside(object sender, EventArgs e)
		{
			// The screen cursor is converted to the zoom panel's client coordinates, so the panel
			// stays open while the cursor is over it.
			if (pnlZoom.ClientRectangle.Contains(pnlZoom.PointToClient(Cursor.Position)))
				return;

			pnlZoom.Visible = false;
		}

		private void HideOverlayPanelIfOutsideTick(object sender, EventArgs e)
		{
			// Same check as HideOverlayPanelIfOutside, for a tick-style event.
			if (pnlZoom.ClientRectangle.Contains(pnlZoom.PointToClient(Cursor.Position)))
				return;

			pnlZoom.Visible = false;
		}

		private void ShowSecondaryPanel(object sender, EventArgs e)
		{
			pnlVolume.Visible = true;
		}

		private void OnSecondaryPanelMouseDown(object sender, MouseEventArgs e)
		{
			ShowSecondaryPanel(null, null);
		}

		private void HideSecondaryPanelIfOutside(object sender, EventArgs e)
		{
			// The volume panel stays open while the cursor is over its client area.
			if (pnlVolume.ClientRectangle.Contains(pnlVolume.PointToClient(Cursor.Position)))
				return;

			pnlVolume.Visible = false;
		}

		private void HideSecondaryPanelIfOutsideTick(object sender, EventArgs e)
		{
			// Same check as HideSecondaryPanelIfOutside, for a tick-style event.
			if (pnlVolume.ClientRectangle.Contains(pnlVolume.PointToClient(Cursor.Position)))
				return;

			pnlVolume.Visible = false;
		}
	}
}
