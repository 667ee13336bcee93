using System.Collections.Generic;
using AiphonePlugin;
using AiphonePlugin.PluginDescription;
using Integration.Common;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using Vlc.DotNet.Forms;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace App.Holders
{
    // The call proxies of the station viewer, each the one call its call sites show.

    internal static class Holder65 { internal static string Invoke(DeviceInfo device) => device.Attributes; }
    internal static class MarshRegistry { internal static DeviceInfo Invoke(DeviceInfo device) => device.ParentDevice; }
    internal static class CoveRegistry { internal static string InvokeStatic() => AiphonePluginDescription.IntegrationName; }
    internal static class HeathRegistry { internal static IHostInterface InvokeStatic() => AiphonePluginDescription.HostInterface; }
    internal static class Holder78 { internal static LogVerbosity Invoke(AiphoneIntercomData data) => data.LogVerbosity; }
    internal static class Holder51 { internal static string Invoke(DeviceInfo device) => device.Name; }
    internal static class FenRegistry { internal static void Invoke(VideoErrorControl control, string message) => control.Show(message); }
    internal static class Holder18 { internal static void Invoke(VideoErrorControl control, VlcControl parent) => control.Initialise(parent); }
    internal static class Coupon { internal static DigitalPtzController InvokeStatic(VlcControl control) => new DigitalPtzController(control); }
    internal static class EmberRegistry { internal static void Invoke(DigitalPtzController controller) => controller.Stop(); }
    internal static class Token { internal static void Invoke(DigitalPtzController controller, PtzCommand command, int argument) => controller.DigitalPtzCommand(command, argument); }
    internal static class BrambleRegistry { internal static PtzCommand Invoke(AdvancedCCTVPtzControlRequest request) => request.PtzCommand; }
    internal static class YonderRegistry { internal static int Invoke(AdvancedCCTVPtzControlRequest request) => request.StartMovement ? 1 : 0; }
    internal static class Holder03 { internal static AdvancedCCTVPtzControlRequest InvokeStatic(DeviceInfo device, PtzCommand command, bool start) => new AdvancedCCTVPtzControlRequest(device, command, start); }
    internal static class ValleyRegistry { internal static void InvokeStatic(AiphoneDeviceViewer viewer, AdvancedCCTVPtzControlRequest request) => viewer.SendPTZCommand(request); }
    internal static class NimbusRegistry { internal static bool InvokeStatic(AiphoneDeviceViewer viewer) => viewer.IsConnected(); }
    internal static class SingletonHolder39 { internal static string InvokeStatic(string text) => TS.Translate(text); }
    internal static class MessageFormatter { internal static string Format(string format, object[] args) => string.Format(format, args); }
    internal static class Rule { internal static void Invoke(IViewerNotification notifier) => notifier.NotifyDoubleClick(); }
    internal static class ProtectedInstanceHolder { internal static void Invoke(IViewerNotification notifier) => notifier.NotifyClick(); }

    internal static class SingletonHolder18 { internal static bool Invoke(AiphoneStationDetails station) => station.HasCamera; }
    internal static class Plan { internal static int Invoke(AiphoneStationDetails station) => station.ModelType; }
    internal static class CanvasRegistry { internal static string InvokeStatic(int modelType) => AiPhoneDeviceDescription.GetDeviceDescription(modelType)?.Abbreviations; }
    internal static class ThicketRegistry { internal static string Invoke(AiphoneStationDetails station) => station.Username; }
    internal static class Invoice { internal static string Invoke(AiphoneStationDetails station) => station.Password; }
    internal static class Queue { internal static string Invoke(AiphoneStationDetails station) => station.IPAddress; }

    internal static class RapidsRegistry { internal static void Invoke(LoggingOracle logger, LogLevel level, string message) => logger.WriteToLog(level, message); }
    internal static class Holder40 { internal static void Invoke(LoggingOracle logger, DeviceInfo device) => logger.LogVideoViewerInitialised(device); }
    internal static class PonderRegistry { internal static void Invoke(LoggingOracle logger, DeviceInfo device) => logger.LogVideoViewerConnected(device); }
    internal static class AnchorGamma { internal static void Invoke(LoggingOracle logger, DeviceInfo device) => logger.LogVideoViewerDisconnected(device); }
    internal static class MesaRegistry { internal static void Invoke(LoggingOracle logger, DeviceInfo device, AdvancedCCTVPtzControlRequest request) => logger.LogVideoViewerPtzCommand(device, request); }
    internal static class HollowRegistry { internal static void Invoke(LoggingOracle logger, DeviceInfo device, int preset) => logger.LogVideoViewerPtzPreset(device, preset); }
    internal static class PrairieRegistry { internal static void Invoke(LoggingOracle logger, DeviceInfo device, AudioCommand command, int argument) => logger.LogVideoViewerAudioCommand(device, command, argument); }
    internal static class Holder48 { internal static void Invoke(LoggingOracle logger, DeviceInfo device, int volume) => logger.LogVideoViewerAudioVolumeUpdated(device, volume); }

    internal static class Comment { internal static DeviceCapabilities InvokeStatic() => new DeviceCapabilities(); }
    internal static class Holder42 { internal static void Invoke(DeviceCapabilities capabilities, List<PtzPresetDetails> presets) => capabilities.PtzPresets = presets; }
    internal static class Holder05 { internal static void Invoke(DeviceCapabilities capabilities, List<PtzPresetDetails> tours) => capabilities.PtzTours = tours; }
    internal static class Holder62 { internal static void Invoke(DeviceCapabilities capabilities, AudioCommand commands) => capabilities.SupportedAudioCommands = commands; }
    internal static class Holder69 { internal static void Invoke(DeviceCapabilities capabilities, ExportCommand commands) => capabilities.SupportedExportCommands = commands; }
    internal static class GorgeRegistry { internal static void Invoke(DeviceCapabilities capabilities, PlaybackCommand commands) => capabilities.SupportedPlaybackCommands = commands; }
    internal static class RockyRegistry { internal static void Invoke(DeviceCapabilities capabilities, PtzCommand commands) => capabilities.SupportedPtzCommands = commands; }
    internal static class AnchorBeta { internal static void Invoke(DeviceCapabilities capabilities, bool physical) => capabilities.SupportsPhysicalPtz = physical; }
}
