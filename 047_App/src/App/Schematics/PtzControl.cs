/*
 * A pan/tilt/zoom panel for a linked camera viewer: a 3x3 grid of direction buttons around Home, a
 * preset combo with go/save/clear buttons, and a tour combo with a start/stop button. Each
 * direction button and each layout item carries a PtzCommand in its Tag, and visibility is
 * recomputed by walking the layout tree and testing each tag against a flag set. ApplyCapabilities
 * reads Viewer without a null check, so the Viewer setter must run first; it stores the supported
 * commands, replays the current playback mode, then fills both combos. Playback-mode events from
 * the linked collection switch between the digital-only and full command sets and retitle the root
 * group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Util;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace App.Schematics
{
    public partial class PtzControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields and Properties

        CctvViewerControl m_controller;
        private bool m_physicalPtzSupported; 
        /// <summary>
        /// Flag set of commands the device reports; ApplyCapabilities always adds DigitalPtzOnly to
        /// it.
        /// </summary>
        private PtzCommand m_supportedPtzCommands;
        /// <summary>
        /// Last playback mode handled; used to detect live/non-live transitions and to route
        /// commands in SendPtzCommand.
        /// </summary>
        private PlaybackCommand m_playbackCommand;
        /// <summary>
        /// Flipped only when the tour button finds a selected tour; it picks the icon and the
        /// visibility value sent.
        /// </summary>
        private bool m_toursRunning;

        /// <summary>
        /// Gets or sets the linked camera viewer
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CctvViewerControl Viewer
        {
            get { return m_controller; }
            set
            {
                // Subscribes only when the viewer has a linked collection; the handler marshals
                // itself to the UI thread.
                m_controller = value;
                if (m_controller.LinkedViewerCollection != null)
                    m_controller.LinkedViewerCollection.PlaybackCommandChanged += ActiveViewer_OnPlaybackCommandChanged;
            }
        }

        #endregion

        #region Construction

        public PtzControl()
        {
            InitializeComponent();
            // Tags can only be assigned after InitializeComponent has created the buttons and
            // layout items.
            AssignCommands();
        }

        private void AssignCommands()
        {
            // The button's tag picks the command in the mouse handlers; the layout item's matching
            // tag drives its visibility.
            layoutItemPTZHome.Tag = btnHome.Tag = PtzCommand.Home;
            layoutItemPTZUpLeft.Tag = btnPTZUpLeft.Tag = PtzCommand.UpLeft;
            layoutItemPTZUp.Tag = btnPTZUp.Tag = PtzCommand.Up;
            layoutItemPTZUpRight.Tag = btnPTZUpRight.Tag = PtzCommand.UpRight;
            layoutItemPTZLeft.Tag = btnPTZLeft.Tag = PtzCommand.Left;
            layoutItemPTZRight.Tag = btnPTZRight.Tag = PtzCommand.Right;
            layoutItemPTZDownLeft.Tag = btnPTZDownLeft.Tag = PtzCommand.DownLeft;
            layoutItemPTZDown.Tag = btnPTZDown.Tag = PtzCommand.Down;
            layoutItemPTZDownRight.Tag = btnPTZDownRight.Tag = PtzCommand.DownRight;
            // Hiding a tagged group hides all its children regardless of their own tags.
            layoutGroupPtzPreset.Tag = PtzCommand.Presets;
            layoutGroupPtzTour.Tag = PtzCommand.Tour;
            layoutItemAddOrUpdatePreset.Tag = PtzCommand.AddOrUpdatePreset;
            layoutItemClearPreset.Tag = PtzCommand.ClearPreset;
        }

        internal void ApplyCapabilities(DeviceCapabilities capabilities)
        {
            m_supportedPtzCommands = capabilities.SupportedPtzCommands | PtzCommand.DigitalPtzOnly;
            m_physicalPtzSupported = capabilities.SupportsPhysicalPtz;
            SetVisibilityForAvailableCommands(layoutControlPTZ.Items, m_supportedPtzCommands);
            // Replays the current mode, or Live when there is no linked collection, so visibility
            // and title are right at once.
            ActiveViewer_OnPlaybackCommandChanged(null, new IXLAVO.Util.EventArgs<PlaybackCommand>(Viewer.LinkedViewerCollection?.CurrentPlaybackCommand ??  PlaybackCommand.Live));
            SetupPtzView(capabilities.PtzPresets, capabilities.AvailableTours);
        }

        private void ctlPTZV2_Load(object sender, EventArgs e)
        {
            // Load can happen before or after ApplyCapabilities, so the stored set is reapplied
            // here.
            SetVisibilityForAvailableCommands(layoutControlPTZ.Items, m_supportedPtzCommands);
        }

        /// <summary>
        /// Recursive: a group's own tag is tested first, then its children are visited and tested
        /// individually.
        /// </summary>
        private void SetVisibilityForAvailableCommands(BaseItemCollection layoutControlItems, PtzCommand supportedPtzCommands)
        {
            if (layoutControlItems == null) return;

            foreach (BaseLayoutItem item in layoutControlItems)
            {
                if (item.Tag is PtzCommand)
                {
                    var commands = (PtzCommand)item.Tag;
                    // HasFlag needs every bit of the tag: with supported Up|Down|DigitalPtzOnly,
                    // the Up item is shown and Left is hidden.
                    item.Visibility = supportedPtzCommands.HasFlag(commands) ? LayoutVisibility.Always : LayoutVisibility.Never;
                }

                var group = item as LayoutControlGroup;
                if (group != null) SetVisibilityForAvailableCommands(group.Items, supportedPtzCommands);
            }
        }
            
        private void SetupPtzView(List<PtzPresetDetails> presets, List<PtzPresetDetails> tours)
        {
            cboPtzPreset.Properties.Items.Clear();

            if (presets == null || !presets.Any())
            {
                // An empty or null list falls back to 33 entries, 0 to 32 inclusive, each
                // identified by its number and labelled with the translated word plus that number.
                for (int i = 0; i <= 32; i++)
                {
                    cboPtzPreset.Properties.Items.Add(new PtzPresetDetails(i.ToString(), $"{ TS.Translate("Preset")} { i}"));
                }
            }
            else
            {
                foreach (PtzPresetDetails preset in presets)
                {
                    cboPtzPreset.Properties.Items.Add(preset);
                }
            }
    
            cboPtzTours.Properties.Items.Clear();
            // Tours have no fallback, so a null list leaves that combo empty.
            if (tours != null)
            {
                foreach (PtzPresetDetails tour in tours)
                {
                    cboPtzTours.Properties.Items.Add(tour);
                }
            }
        }

        void ActiveViewer_OnPlaybackCommandChanged(object sender, IXLAVO.Util.EventArgs<PlaybackCommand> command)
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread has re-run this handler with the same
                // arguments.
                Invoke(new MethodInvoker(() => ActiveViewer_OnPlaybackCommandChanged(sender, command)));
                return;
            }

            var message = new System.Text.StringBuilder();
            
            if(command.Data == PlaybackCommand.Live)
                message.Append($"{TS.Translate("Live")}");
            else
                message.Append($"{TS.Translate("Playback")}");

            // Resets only when crossing live/non-live: Live to Playback resets, one non-live mode
            // to another does not; m_playbackCommand still holds the previous mode here.
            if ((m_playbackCommand == PlaybackCommand.Live && command.Data != PlaybackCommand.Live) || (m_playbackCommand != PlaybackCommand.Live && command.Data == PlaybackCommand.Live))
                Viewer.viewerHost.ResetView();

            //Only enable digital ptz when not in live, if there is no physical ptz, only digital is allowed
            if (IsDigitalPTZ(command.Data))
            {
                // Digital mode shows only items whose tags lie within DigitalPtzOnly.
                SetVisibilityForAvailableCommands(layoutControlPTZ.Items, PtzCommand.DigitalPtzOnly);
                message.AppendFormat(": {0}", TS.Translate("Digital PTZ"));
            }
            else
                SetVisibilityForAvailableCommands(layoutControlPTZ.Items, m_supportedPtzCommands);

            // Produces titles such as "Live" or "Playback: Digital PTZ", translated.
            layoutControl1Group_ROOT.Text = message.ToString();
            m_playbackCommand = command.Data;
        }

        private bool IsDigitalPTZ(PlaybackCommand playbackCommand)
        {
            // Live with physical PTZ gives false; live without physical PTZ, or any non-live mode,
            // gives true.
            return playbackCommand != PlaybackCommand.Live || !m_physicalPtzSupported;
        }

        private void btnGoToPreset_Click(object sender, EventArgs e)
        {
            DoPtzPresetCommand();
        }

        private void btnAddOrUpdatePreset_Click(object sender, EventArgs e)
        {
            DoPtzSetPresetCommand();
        }

        private void btnClearPreset_Click(object sender, EventArgs e)
        {
            DoPtzUnsetPresetCommand();
        }

        private void cboPtzPreset_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter triggers go-to; other keys keep normal combo editing.
            if (e.KeyChar != (char)Keys.Enter) return;

            DoPtzPresetCommand();
        }

        private void cboPtzPreset_SelectedValueChanged(object sender, EventArgs e)
        {
            var preset = cboPtzPreset.SelectedItem as PtzPresetDetails;

            // A configured preset or no preset enables go and clear; an unconfigured preset
            // disables them, while add/update stays enabled.
            layoutItemGoToPreset.Enabled = layoutItemClearPreset.Enabled = preset == null || preset.IsConfigured;
        }

        private void DoPtzPresetCommand()
        {
            var preset = cboPtzPreset.SelectedItem as PtzPresetDetails;
            if (preset != null)
            {
                // Returns after handling a preset object so the string branch runs only for other
                // item types.
                Viewer?.ShowOverlayText(preset.Identifier);
                return;
            }

            var strPreset = cboPtzPreset.SelectedItem as string;
            if (strPreset != null)
                Viewer?.ShowOverlayText(strPreset);
        }

        private void DoPtzSetPresetCommand()
        {
            var selected = cboPtzPreset.SelectedItem;
            var preset = selected as PtzPresetDetails;
            if (preset != null)
            {
                Viewer?.ClearOverlayText(preset.Identifier);

                // The local flag and button states are set to match the rule in
                // cboPtzPreset_SelectedValueChanged for a configured preset.
                preset.IsConfigured = true;
                layoutItemGoToPreset.Enabled = layoutItemClearPreset.Enabled = true;
                return;
            }

            var strPreset = selected as string;
            if (strPreset != null)
                Viewer?.ClearOverlayText(strPreset);
        }

        private void DoPtzUnsetPresetCommand()
        {
            var selected = cboPtzPreset.SelectedItem;
            var preset = selected as PtzPresetDetails;
            if (preset != null)
            {
                Viewer?.UpdateOverlayText(preset.Identifier);

                // Marks the preset unconfigured and disables go and clear, the same outcome the
                // selection handler would give.
                preset.IsConfigured = false;
                layoutItemGoToPreset.Enabled = layoutItemClearPreset.Enabled = false;
                return;
            }

            var strPreset = selected as string;
            if (strPreset != null)
                Viewer?.UpdateOverlayText(strPreset);
        }

        private void btnPTZTour_Click(object sender, EventArgs e)
        {
            var preset = cboPtzTours.SelectedItem as PtzPresetDetails;
            if (preset != null)
            {
                // Sends the inverse of the current state, so the first press passes true, then the
                // flag and icon flip below.
                Viewer?.SetOverlayVisibility(preset.Identifier, !m_toursRunning);
            }
            else
            {
                var strPreset = cboPtzTours.SelectedItem as string;
                if (strPreset != null)
                {
                    Viewer?.SetOverlayVisibility(strPreset, !m_toursRunning);
                }
                else return;
            }
            m_toursRunning = !m_toursRunning;
            btnStartStopPtzTour.ImageOptions.SvgImage = m_toursRunning ? ImageResources.CCTV_PB_Pause : ImageResources.CCTV_PB_Play;
        }

        private void btnPTZ_MouseDown(object sender, MouseEventArgs e)
        { 
            // A missing or non-command tag becomes 0; press starts movement and the matching
            // MouseUp stops it.
            SendPtzCommand((sender as Control)?.Tag as PtzCommand? ?? 0, true);
        }

        private void btnPTZ_MouseUp(object sender, MouseEventArgs e)
        {
            SendPtzCommand((sender as Control)?.Tag as PtzCommand? ?? 0, false);
        }

        private void btnPTZ_Click(object sender, EventArgs e)
        {
            SendPtzCommand((sender as Control)?.Tag as PtzCommand? ?? 0, true);
        }

        private void btnPtzHome_Click(object sender, EventArgs e)
        {
            // Home is a single start on click with no stop sent.
            SendPtzCommand(PtzCommand.Home, true);
        }

        public void SendPtzCommand(PtzCommand cmd, bool start)
        {
            // Commands equal to None are dropped before any routing.
            if (cmd == PtzCommand.None) return;

            // In digital mode, commands the panel supports are handled by the viewer host;
            // everything else, including all commands in live physical mode, goes to the viewer's
            // PTZ path.
            if (PtzControlPanel.IsSupportedCommand(cmd) && IsDigitalPTZ(m_playbackCommand))
            {
                m_controller.viewerHost.RequestCommand(cmd, start);
            }
            else
            {
                Viewer?.SendPtzCommand3(cmd, start);
            }
        }

        #endregion
    }
}
