namespace AiphonePlugin.PluginDescription
{
    using App.Holders;
    using IXLAVO.Integration.Util;
    using System.ComponentModel;
    using IXLAVO.Integriti.Integration.Interface;
    using IXLAVO.Util;
    using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// Command enumeration. Allows command strings to be changed easily.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AiphoneCommandType
    {
        /// <summary>
        /// Gets the call intercom command description.
        /// </summary>
        [CommandDataType(typeof(AiphoneCallUpCommandData))]
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"Call Intercom")]
        CallIntercom = 1,
        /// <summary>
        /// Gets the call workstation command description.
        /// </summary>
        [CommandDataType(typeof(AiphoneCallWorkstationCommandData))]
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"Call Workstation")]
        CallWorkstation = 8,
        /// <summary>
        /// Gets the end call command description.
        /// </summary>
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"End Call")]
        EndCall = 2,
        /// <summary>
        /// Gets the set door release ability command description.
        /// </summary>
        [CommandDataType(typeof(AiphoneSetDoorReleaseCommandData))]
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"Enable/Disable Door Release Ability")]
        SetDoorReleaseAbility = 3,
        /// <summary>
        /// Gets the set contact state command description.
        /// </summary>
        [CommandDataType(typeof(AiphoneSetContactStateCommandData))]
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"Set Contact Input/Output State")]
        SetContactState = 4,
        /// <summary>
        /// Gets the restart intercom command description.
        /// </summary>
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"Restart Intercom")]
        RestartIntercom = 5,
        /// <summary>
        /// Gets the change sound command description.
        /// </summary>
        [CommandDataType(typeof(AiphoneChangeSoundCommandData))]
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"Change Sound")]
        ChangeSound = 7,
        /// <summary>
        /// Gets the advanced command command description.
        /// </summary>
        [CommandDataType(typeof(AiphoneAdvancedCommandData))]
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"Advanced Command")]
        AdvancedCommand = 6,
        /// <summary>
        /// Gets the talk command description.
        /// </summary>
        [CommandSupportedDeviceTypes(new InterfaceTypes.DeviceType[] { InterfaceTypes.DeviceType.IntercomController })]
        [IRDescription(@"Talk")]
        Talk = 9,
    }
}
