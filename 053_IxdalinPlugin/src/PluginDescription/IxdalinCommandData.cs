using System;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace IxdalinPlugin.PluginDescription
{
    /// <summary>
    /// XmlSerializer reads a derived command where a BaseCommand is declared only when its type is
    /// listed here.
    /// </summary>
    [XmlInclude(typeof(IxdalinPtzCommandData))]
    [XmlInclude(typeof(IxdalinControlVirtualInputCommandData))]
    [XmlInclude(typeof(IxdalinControlRelayCommandData))]
    public class BaseCommand
    {
    }

    [Serializable]
    public class IxdalinPtzCommandData : BaseCommand
    {
        [IRDisplayName("Preset Position")]
        [IRDescription("The dome camera's predefined position to move to")]
        public int PredefinedPosition { get; set; }
    }

    [Serializable]
    public class IxdalinControlVirtualInputCommandData : BaseCommand
    {
        [IRDisplayName("Virtual Input Name")]
        [IRDescription("The name of the virtual input on the VMS server")]
        public string VirtualInputName { get; set; }

        [IRDisplayName("High")]
        [IRDescription("Switch the virtual input on (high) or off (low)")]
        public bool IsHigh { get; set; }
    }

    [Serializable]
    public class IxdalinControlRelayCommandData : BaseCommand
    {
        [IRDisplayName("Relay Name")]
        [IRDescription("The name of the relay on the VMS server")]
        public string RelayName { get; set; }

        [IRDisplayName("Open")]
        [IRDescription("Open or close the relay")]
        public bool IsOpen { get; set; }
    }
}
