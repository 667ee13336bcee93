using System.ComponentModel;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace HanwhaTechwinPlugin
{
    /// <summary>
    /// The data of the plug-in's commands; XmlSerializer reads a derived command through this base
    /// only for the types listed here.
    /// </summary>
    [XmlInclude(typeof(HanwhaTechwinPtzPresetCommandData))]
    [XmlInclude(typeof(HanwhaTechwinPtzTourCommandData))]
    public class BaseCommand
    {
    }

    public class HanwhaTechwinPtzPresetCommandData : BaseCommand
    {
        [Category("Command Details")]
        [IRDisplayName("Preset Number")]
        [IRDescription("The number of the PTZ preset to send the camera to.")]
        public int PresetNumber { get; set; }

        public int GetPresetToken() => PresetNumber;
    }

    public class HanwhaTechwinPtzTourCommandData : BaseCommand
    {
        [Category("Command Details")]
        [IRDisplayName("Tour Number")]
        [IRDescription("The number of the PTZ tour to run on the camera.")]
        public int TourNumber { get; set; }

        [Category("Command Details")]
        [IRDisplayName("Start")]
        [IRDescription("Set to True to start the tour, or to False to stop it.")]
        public bool Start { get; set; } = true;

        public int GetPatternToken() => TourNumber;

        public bool GetOperationType() => Start;
    }
}
