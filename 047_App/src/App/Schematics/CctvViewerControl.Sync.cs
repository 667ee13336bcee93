using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Interface;
using PtzCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand;
using AudioCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.AudioCommand;
using PluginCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand;

namespace App.Schematics
{
    public partial class CctvViewerControl
    {
        // The plug-in's own viewer commands (LoadCustomViewerCommands fills it); its first link is
        // the caption, which LoadCustomViewerCommands re-adds and selects.
        private readonly PluginCommandsItem barCboPlugins = new PluginCommandsItem { Caption = IXLAVO.Util.TS.Translate("Plugin Commands"), Name = "barCboPlugins" };
        private readonly DevExpress.XtraBars.BarStaticItem barCboPluginsStaticCap = new DevExpress.XtraBars.BarStaticItem { Caption = IXLAVO.Util.TS.Translate("Plugin Commands"), Name = "barCboPluginsStaticCap" };

        /// <summary>
        /// A sub-menu that remembers which of its links is the chosen one.
        /// </summary>
        private class PluginCommandsItem : DevExpress.XtraBars.BarSubItem
        {
            public int SelectedItemIndex { get; set; } = -1;
        }

        // Run on a pool task (see SendPtzCommand3/SendPtzCommand2); a viewer not loaded yet drops the command.
        private void SendPtzCommandSync(PtzCommand command, bool startTilt)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendPtzCommand(command, startTilt);
            }
        }

        private void SendPtzCommandSync(PtzCommand command, bool startTilt, int pan, int tilt, int zoom)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendPtzCommand(command, startTilt, pan, tilt, zoom);
            }
        }

        // Run on a pool task (see OnStreamingProfileSelected).
        private void ChangeViewerConfiguration(StreamingProfileDetails streamingProfile)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SetStreamingProfile(streamingProfile.ID);
            }
        }

        // Posted after a flyout is shown (OnFlyoutObjectChosen): the flyout is raised above the
        // viewer window it sits over.
        private void OnViewerEvent(object flyoutInfo)
        {
            (flyoutInfo as Control)?.BringToFront();
        }

        // Preset and tour commands, as PTZControl sends them through ShowOverlayText (go to),
        // ClearOverlayText (set), UpdateOverlayText (clear) and SetOverlayVisibility (tour).
        private void SendPtzSetupCommandSync(string presetId)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendPresetCommand(PtzCommand.Presets, presetId);
            }
        }

        private void SendPtzRecordCommandSync(string presetId)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendPresetCommand(PtzCommand.AddOrUpdatePreset, presetId);
            }
        }

        private void SendPtzLightCommandSync(string presetId)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendPresetCommand(PtzCommand.ClearPreset, presetId);
            }
        }

        private void SendTourCommandSync(string tourId, bool start)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendTourCommand(tourId, start);
            }
        }

        private void SendAudioCommandSync(AudioCommand command, int argument)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendAudioCommand(command, argument);
            }
        }

        private void SendPluginCommandSync(PluginCommand command, object data)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendPluginCommand(command, data);
            }
        }
    }
}
