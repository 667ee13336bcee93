/*
 * Combines six interfaces into one video integration contract and adds four queries that map a
 * DeviceType to its supported audio, playback, PTZ or export command value.
 */
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// IPluginDescription also arrives through ISpecifyTargetProcessorType and
    /// ISpecifyLicenseRequirements, and C# merges repeated bases into one member set.
    /// </summary>
    public interface IVideoIntegration : IIntegrationSummary, IPluginDescription, ISpecifyTargetProcessorType, ISpecifyLicenseRequirements, ISpecifySupportedTransitions, IUseDefaultConfigurationEditor
    {
        Interface.InterfaceTypes.AudioCommand GetSupportedAudioCommands(Interface.InterfaceTypes.DeviceType deviceType);
        Interface.InterfaceTypes.PlaybackCommand GetSupportedPlaybackCommands(Interface.InterfaceTypes.DeviceType deviceType);
        Interface.InterfaceTypes.PtzCommand GetSupportedPtzCommands(Interface.InterfaceTypes.DeviceType deviceType);
        Interface.InterfaceTypes.ExportCommand GetSupportedExportCommands(Interface.InterfaceTypes.DeviceType deviceType);
    }
}
