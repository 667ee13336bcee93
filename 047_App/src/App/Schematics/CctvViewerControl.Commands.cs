using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Util;
using Misc = IXLAVO.Util.Misc;
using Util = IXLAVO.Integriti.Integration.Client.Util;
using PlaybackCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PlaybackCommand;
using PtzCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand;
using AudioCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.AudioCommand;
using ExportCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.ExportCommand;
using PluginCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand;

namespace App.Schematics
{
    public partial class CctvViewerControl : XtraUserControl, ICCTVViewerControl
    {
        /// <summary>
        /// This method sends a playback command
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="parameter">Numeric parameter if applicable</param>
        /// <param name="time">Playback time if command is PlaybackMoveToTime</param>
        public void StartPlayback(PlaybackCommand command, double parameter = 0, DateTimeOffset? time = null)
        {
            // If this viewer doesn't support playback, then we are done.
            if (!typeof(ICCTVVideoViewer).IsAssignableFrom(DeviceConnectionType))
                return;

            // Send the command async, we don't need to wait for the result.
            Task.Factory.StartNew(() => ApplyPlaybackCommand(command, parameter, time));
        }

        /// <summary>
        /// Runs on a thread pool task. If no viewer exists yet, the command is stored until the
        /// viewer is ready instead of being sent, and only the latest command and time are kept,
        /// because each call overwrites them.
        /// </summary>
        private void ApplyPlaybackCommand(PlaybackCommand command, double parameter, DateTimeOffset? time)
        {
            lock (viewerLock)
            {
                if (viewerWrapper == null)
                {
                    // If the video viewer hasn't been initialised yet, then save the command
                    pendingPlaybackTime = time ?? DateTimeOffset.MinValue;
                    playbackCommand = command;
                    return;
                }
                viewerWrapper.SendPlaybackCommand(command, parameter, time);
                // Clear the pending state once a command has been sent, so an earlier stored
                // command is not replayed later over this one.
                pendingPlaybackTime = DateTimeOffset.MinValue;
                playbackCommand = default(PlaybackCommand);
            }
        }

        public PlaybackCommand GetCurrentPlaybackCommand()
        {
            lock (viewerLock)
            {
                // When no viewer is loaded, this returns the enum default rather than null.
                return viewerWrapper?.GetPlaybackMode() ?? default(PlaybackCommand);
            }
        }

        /// <summary>
        /// This method sends a PTZ command
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="startTilt">Start tilting?</param>
        public void SendPtzCommand3(PtzCommand command, bool startTilt)
        {
            // Send the command async, we don't need to wait for the result. 
            Task.Factory.StartNew(() => SendPtzCommandSync(command, startTilt));
        }

        public void SendPtzCommand2(PtzCommand command, bool startTilt, int pan, int tilt, int zoom)
        {
            // Send the command async, we don't need to wait for the result. 
            Task.Factory.StartNew(() => SendPtzCommandSync(command, startTilt, pan, tilt, zoom));
        }

        internal void ShowOverlayText(string presetName)
        {
            Task.Factory.StartNew(() => SendPtzSetupCommandSync(presetName));
        }

        internal void ClearOverlayText(string presetName)
        {
            Task.Factory.StartNew(() => SendPtzRecordCommandSync(presetName));
        }

        internal void UpdateOverlayText(string presetName)
        {
            Task.Factory.StartNew(() => SendPtzLightCommandSync(presetName));
        }

        internal void SetOverlayVisibility(string tourName, bool loop)
        {
            Task.Factory.StartNew(() => SendTourCommandSync(tourName, loop));
        }

        /// <summary>
        /// This method sends an audio command
        /// </summary>
        /// <param name="command">Command</param>
        public void SendAudioCommand2(AudioCommand command, int soundLevel)
        {
            // Send the command async, we don't need to wait for the result.
            Task.Factory.StartNew(() => SendAudioCommandSync(command, soundLevel));
        }

        /// <summary>
        /// This method sends a export command
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="strStorePath">Folder Path</param>
        /// <param name="strFileName">File Name</param>
        /// <param name="bJustThisCamera">Just This Camera</param>
        /// <param name="strUserDescription">User Description</param>
        /// <param name="startTime">Start Time</param>
        /// <param name="endTime">End Time</param>
        /// <param name="ownerForm">The form that owns this call</param>
        public void ExportFootage(ExportCommand command, string strStorePath, string strFileName, bool bJustThisCamera, string strUserDescription, DateTimeOffset startTime, DateTimeOffset endTime, Form ownerForm = null)
        {
            // The supported commands are a flag set, so the command must lie entirely within it.
            // This check runs before the wait form is shown, so an unsupported export never shows
            // a progress dialog.
            if (!loadedCapabilities.SupportedExportCommands.HasFlag(command))
            {
                XtraMessageBox.Show(
                    TS.TranslateFS("Unable to {0} on {1}: Command not supported", Misc.Description(command), DeviceData),
                    TS.TranslateFS("Unable to {0}", Misc.Description(command)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // The wait form is disposed when this block ends, so it closes before the success
                // or failure message box appears.
                using (new WaitFormScope(ownerForm ?? FindForm(), TS.Translate("Saving Evidence"), TS.TranslateFS("Exporting CCTV footage from {0}", DeviceData)))
                {
                    // The export runs synchronously under the viewer lock, so playback and PTZ
                    // tasks that need the lock wait until the export finishes.
                    lock (viewerLock)
                    {
                        viewerWrapper?.SendExportCommand(command, strStorePath, strFileName, bJustThisCamera, strUserDescription, startTime, endTime);
                    }
                }

                MessageBox.Show(TS.TranslateFS("Successfully exported CCTV footage from '{0}'.", this.DeviceData), TS.Translate("CCTV Footage Export Succeeded"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Failed to export CCTV footage from '{0}'", this.DeviceData);
                MessageBox.Show(TS.TranslateFS("Failed to export CCTV footage from '{0}':\r\n{1}", this.DeviceData, ex.Message), TS.Translate("CCTV Footage Export Failed"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This method exports an image of the current frame of video
        /// </summary>
        /// <returns>The exported image</returns>
        public Image CaptureCurrentFrame()
        {
            lock (viewerLock)
            {
                return viewerWrapper?.ExportCurrentFrame();
            }
        }

        public void SendPluginCommand(PluginCommand command, object data)
        {
            // Send the command async, we don't need to wait for the result. 
            Task.Factory.StartNew(() => SendPluginCommandSync(command, data));
        }

        /// <summary>
        /// Uses a synchronous Invoke, so a caller on a worker thread blocks until the combo box has
        /// been rebuilt.
        /// </summary>
        private void RefreshStreamingProfiles()
        {
            // Check if we need to invoke to the correct thread
            if (InvokeRequired)
            {
                Invoke((MethodInvoker) RefreshStreamingProfiles);
                return;
            }
            // The list is cleared before the null check, so with no profiles the combo box is left
            // empty.
            cboActiveStream.Items.Clear();
    
            if (loadedCapabilities?.StreamingProfiles == null || !loadedCapabilities.StreamingProfiles.Any())
                return;

            // Only profiles that pass CanStreamProfile are listed.
            foreach (var profile in loadedCapabilities.StreamingProfiles.Where(CanStreamProfile))
            {
                cboActiveStream.Items.Add(profile);
            }

            // The current selection is kept when it is already a profile. Otherwise the device
            // default is chosen, or the first reported profile if there is no default.
            if (!(barItemStreamSelect.EditValue is StreamingProfileDetails))
            {
                barItemStreamSelect.EditValue = loadedCapabilities.DefaultStreamingProfile ??
                                         loadedCapabilities.StreamingProfiles.First();
            }
        }

        /// <summary>
        /// In live play only live-capable profiles are valid, and every other mode uses the archive
        /// flag.
        /// </summary>
        private bool IsProfileSupported(StreamingProfileDetails profile)
        {
            if (LinkedViewerCollection.CurrentPlaybackCommand == PlaybackCommand.Play)
                return profile.SupportsLive;
            else
                return profile.SupportsArchive;
        }

        private void LoadCustomViewerCommands()
        {
            // Should we be initialising commands provided by the device?
            if (!typeof(ISupportCustomViewerCommands).IsAssignableFrom(DeviceConnectionType))
                return;
                
            // The wrapper is queried under the lock, but the menu is built later on the UI thread
            // outside the lock, so UI work never holds viewerLock.
            List<CustomViewerCommand> commands = new List<CustomViewerCommand>();
            lock (viewerLock)
            {
                commands = viewerWrapper?.GetCustomViewerCommands();
            }

            if (commands == null)
                return;

            // Invoke to the UI thread and perform the update
            this.BeginInvoke((MethodInvoker) (() =>
            {
                // An empty list leaves the existing menu untouched rather than clearing it.
                if (commands.Count > 0)
                {
                    this.barCboPlugins.ItemLinks.Clear();
                    // The static caption is re-added first so that index 0, selected below, is
                    // always the caption and not a command.
                    this.barCboPlugins.ItemLinks.Add(this.barCboPluginsStaticCap);
                    foreach (var command in commands)
                    {
                        var menuItem = new BarButtonItem(this.barManager, command.CommandDescription);

                        if (!string.IsNullOrWhiteSpace(command.CommandImageLocation))
                        {
                            // Loads the image from a file path at the moment the menu is built.
                            menuItem.ImageOptions.Image = new System.Drawing.Bitmap(command.CommandImageLocation);
                            menuItem.ImageOptions.ImageToGlyphDistance = 5;
                            menuItem.ImageOptions.ImageToTextAlignment = ImageAlignToText.LeftCenter;
                        }

                        menuItem.Tag = command;
                        this.barCboPlugins.ItemLinks.Add(menuItem);
                        // The command travels in Tag, so the click handler reads it back from the
                        // item and ignores items without one.
                        menuItem.ItemClick += OnCustomCommandClicked;
                    }

                    barCboPlugins.SelectedItemIndex = 0;
                }
            }));
        }

        private void OnCustomCommandClicked(object sender, ItemClickEventArgs args)
        {
            var customCommand = args.Item.Tag as CustomViewerCommand;
            if (customCommand == null)
                return;

            // Pin the control bar while the editor dialog is open, because OnMouseLeave returns
            // early when pinned and the popups would otherwise hide as the mouse moves to the
            // dialog. The original value is restored on both exit paths.
            var blnOriginalPinnedValue = isControlBarPinned;
            isControlBarPinned = true;

            // If this menu item requires user input, then show it and request the data
            object data = null;
            if (customCommand.CommandDataType != null)
            {
                // A null result means the editor was cancelled.
                data = PropertyEditorForm.ShowEditor(customCommand.CommandName,
                    null,
                    Activator.CreateInstance(customCommand.CommandDataType),
                    true);
            }

            // If we required data and didn't get any, don't send the command
            if (customCommand.CommandDataType != null && data == null)
            {
                isControlBarPinned = blnOriginalPinnedValue;
                return;
            }

            SendPluginCommand(customCommand, data);
            isControlBarPinned = blnOriginalPinnedValue;
        }

        // Forward the received frame time to the linked viewer collection
        public void NotifyFrameReceived(DateTime frameTime)
        {
            // Don't do anything if we have no DeviceData or are disposing
            if (DeviceData == null || Disposing || IsDisposed)
                return;

            // The frame time is forwarded together with the device ID so the collection can tell
            // which viewer reported it.
            LinkedViewerCollection?.RaisePlaybackPosition(frameTime, DeviceData.ID);
        }

        /// <summary>
        /// Notify the viewer that the current playback mode has changed (Live/Archive etc)
        /// </summary>
        /// <param name="newPlaybackMode">The new playback mode</param>
        public void NotifyPlaybackModeChange(PlaybackCommand newPlaybackMode)
        {
            // Don't do anything if we have no DeviceData or are disposing
            if (DeviceData == null || Disposing || IsDisposed)
                return;

            // The streaming profiles are rebuilt only when the mode crosses between live play and
            // any other mode, because profile eligibility depends on live versus archive. The
            // check reads the collection's mode before PlaybackModeChanged updates it.
            if (LinkedViewerCollection.CurrentPlaybackCommand == PlaybackCommand.Play && newPlaybackMode != PlaybackCommand.Play ||
                LinkedViewerCollection.CurrentPlaybackCommand != PlaybackCommand.Play && newPlaybackMode == PlaybackCommand.Play)
            {
                RefreshStreamingProfiles();
            }

            LinkedViewerCollection?.CurrentPlaybackCommand = newPlaybackMode;
        }

        private void OnViewerMouseDown(object sender, MouseEventArgs e)
        {
            // If we don't have any Device Data or are disposing then don't do anything
            if (DeviceData == null && !IsMainViewer || Disposing || IsDisposed)
                return;

            // Check if we need to invoke to the correct thread
            if (InvokeRequired)
            {
                // BeginInvoke rather than Invoke, so the thread that raised the event is not
                // blocked.
                if (this != null)
                    BeginInvoke((MethodInvoker) (() => OnViewerMouseDown(sender, e)));
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                // Display right click context menu
                popupMenuAssociatedCommands.ShowPopup(MousePosition);
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Hide the right click context menu
                popupMenuAssociatedCommands.HidePopup();
                // A left click shows this viewer in its collection's main viewer.
                LinkedViewerCollection?.ShowViewerDevice(this);
            }
        }

        /// <summary>
        /// Forward a mouse event to this viewer
        /// </summary>
        /// <param name="button">Mouse Button</param>
        public void OnClick(MouseButtons button)
        {
            // MouseButtons.None is treated as a left click. The position passed in is the cursor's
            // screen position.
            OnMouseClick(new MouseEventArgs(button == MouseButtons.None ? MouseButtons.Left : button, 1, Cursor.Position.X, Cursor.Position.Y, 0));
        }

        private void HandleMouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter();
        }

        /// <summary>
        /// Forward a mouse enter event to this viewer
        /// </summary>
        public void OnMouseEnter()
        {
            // If we don't have any Device Data or are disposing then don't do anything
            if (DeviceData == null || Disposing || IsDisposed || !Util.IsForegroundWindow())
                return;

            // Check if we need to invoke to the correct thread
            if (InvokeRequired)
            {
                if (this != null)
                    BeginInvoke((MethodInvoker) OnMouseEnter);
                return;
            }

            // Only show the popups if the user is hovering over the viewer itself
            if (refreshPending || !IsMouseOverViewerOrPopups() ||
                !IsFormInActiveChain(FindForm()) && Form.ActiveForm != null &&
                Form.ActiveForm.RectangleToScreen(Form.ActiveForm.ClientRectangle)
                    .IntersectsWith(RectangleToScreen(ClientRectangle)))
                return;

            flyoutPanelControlBar.ShowPopup(true);
            // The playback flyout only appears when playback is enabled, while the control bar
            // always appears.
            if (isPlaybackEnabled)
                flyoutPanelPTZ.ShowPopup(true);
        }

        /// <summary>
        /// Walks up the parent forms, so a viewer inside a child form counts as active when any
        /// ancestor is the active form. Recursion ends on a null parent.
        /// </summary>
        private bool IsFormInActiveChain(Form form)
        {
            if (form == null || Form.ActiveForm == null)
                return false;
            if (Form.ActiveForm.Equals(form))
                return true;

            return IsFormInActiveChain(form.ParentForm);
        }

        private void HandleMouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave();
        }

        /// <summary>
        /// Forward a mouse leave event to this viewer
        /// </summary>
        public void OnMouseLeave()
        {
            // Never allow the popups to hide while the control bar is pinned
            if (isControlBarPinned || DeviceData == null || Disposing || IsDisposed)
                return;

            // Check if we need to invoke to the correct thread
            if (InvokeRequired)
            {
                if (this != null)
                    BeginInvoke((MethodInvoker) OnMouseLeave);
                return;
            }

            // If the video viewer is loading, then we need to just keep the menu open until it dismisses itself
            if (LoadingViewer || IsMouseOverViewerOrPopups())
                return;

            // Hide the popups
            HidePopups();
        }

        private bool IsMouseOverViewerOrPopups()
        {
            // All three tests use screen mouse coordinates converted into each control's own
            // client space.
            if (ClientRectangle.Contains(PointToClient(MousePosition)))
                return true;
            if (flyoutPanelControlBar.ClientRectangle.Contains(flyoutPanelControlBar.PointToClient(MousePosition)))
                return true;
            if (flyoutPanelPTZ.ClientRectangle.Contains(flyoutPanelPTZ.PointToClient(MousePosition)))
                return true;

            return false;
        }

        /// <summary>
        /// Forward a drop event to this viewer
        /// </summary>
        /// <param name="typedIdentifiers">The identifiers being dropped</param>
        /// <param name="windowHandle">Window Handle of host</param>
        public void NotifyDroppedItem(List<TypedIdentifier> typedIdentifiers, IntPtr windowHandle)
        {
            // Don't do anything if we have no DeviceData or are disposing
            if (DeviceData == null || Disposing || IsDisposed || LinkedViewerCollection == null)
                return;

            // A zero handle means items were dropped, for example from a tree. A non-zero handle
            // means another viewer was dropped, and only its first identifier is passed on.
            if(windowHandle == IntPtr.Zero)
                LinkedViewerCollection.AssignDroppedIdentifiers(this, typedIdentifiers);
            else
                LinkedViewerCollection.ApplyDragDropData(this, new CCTVViewerDragDropData(windowHandle, typedIdentifiers?.FirstOrDefault()));
        }

        private void HandleMouseDragStart(object sender, MouseEventArgs e)
        {
            // Allow dragging of the viewer to other viewers
            if (e.Button == MouseButtons.Left)
            {
                StartDragDrop();
            }
        }

        /// <summary>
        /// Start dragging this viewer, so anyone who is listening will accept the drag&drop
        /// </summary>
        private void StartDragDrop()
        {
            // Dragging is impossible before a viewer exists, because the drag data needs its
            // window handle.
            if (viewerWrapper == null)
                return;
            {
                // The device identifier is null when there is no device, so a drop can still carry
                // only the handle.
                var dto = new CCTVViewerDragDropData(viewerWrapper.ViewerWindowHandle, DeviceData != null ? new TypedIdentifier(DeviceData) : null);
                DoDragDrop(dto, DragDropEffects.Move);
            }
        }

        private void HandleMouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheel(e.Delta, e.Location);
        }

        /// <summary>
        /// Forward the mouse wheel change to this viewer
        /// </summary>
        /// <param name="delta">The delta provided from the mouse event</param>
        /// <param name="mousePos">Location of the mouse</param>
        /// <remarks>
        /// We are actually doing the pan/tilt/zoom ourselves rather than using the viewer control
        /// </remarks>
        public void OnMouseWheel(int delta, Point mousePos)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker) (() => { OnMouseWheel(delta, mousePos); }));
                return;
            }

            // Positive wheel delta zooms in and negative or zero delta zooms out.
            var newCommand = delta > 0 ? PtzCommand.ZoomIn : PtzCommand.ZoomOut;
            // A start command is sent only when the zoom direction changes, so continuous
            // scrolling does not resend it on every wheel notch.
            if (newCommand != ptzCommand)
            {
                ptzControl.SendPtzCommand(newCommand, true);
            }

            // The debounce restarts on each wheel event, so the stop command is sent only after
            // scrolling has paused for the debounce period. ptzCommand keeps the last direction
            // after that.
            ptzCommand = newCommand;
            //Send our stop command after sufficient time
            refreshThrottle.DebounceWithNagles(() => { SendPtzCommand3(newCommand, false); }, 60000);
        }

        private void HandleResize(object sender, EventArgs eventArgs)
        {
            UpdateOverlayBounds();
        }

        /// <summary>
        /// Ensures that the overlaid sub controls (name bar icon, player buttons etc don't overlap the viewer control
        /// </summary>
        public void UpdateOverlayBounds()
        {
            // Marshals on m_cctvPanel's own handle, because the panel is the control being moved.
            if (m_cctvPanel.InvokeRequired)
            {
                m_cctvPanel.BeginInvoke((MethodInvoker)UpdateOverlayBounds);
                return;
            }

            // Any failure while computing the rectangle is swallowed, and the toolbar keeps its
            // previous bounds.
            try
            {
                var size = GetDisplayRectangle(DeviceData);
                m_cctvPanel.Location = size.Location;
                m_cctvPanel.Size = size.Size;
            }
            catch
            {
            }
        }
    }
}
