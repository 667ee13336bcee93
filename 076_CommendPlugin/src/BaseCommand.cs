/*
 * Defines the payloads of the commands the plugin can send to an intercom server. Each payload is
 * a subclass of an empty base type, so a single BaseCommand reference can carry any of them. Their
 * DisplayName and Description attributes supply labels and help text to editors that read
 * component metadata.
 */
namespace CommendPlugin
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlSerializer accepts a derived type in a member typed as BaseCommand only if that type is
    /// listed here, so a new command class left off this list fails to serialize.
    /// </summary>
    [XmlInclude(typeof(CommendSendDataCommandData))]
    [XmlInclude(typeof(CommendCreateCallCommandData))]
    [XmlInclude(typeof(CommendButtonSimulateCommandData))]
    [XmlInclude(typeof(CommendVolumeCommandData))]
    [XmlInclude(typeof(CommendAnswerCallCommandData))]
    [XmlInclude(typeof(CommendOutputControlCommandData))]
    public class BaseCommand
    {
    }

    [System.Serializable]
    public class CommendSendDataCommandData : BaseCommand
    {
        [DisplayName("Data")]
        [Description("The data to send")]
        public string Data { get; set; }
    }

    [System.Serializable]
    public class CommendCreateCallCommandData : BaseCommand
    {
        [DisplayName("Station From")]
        [Description("The station to create a call from (Central Control Desk)")]
        public string StationFrom { get; set; }

        [DisplayName("Station To")]
        [Description("The station to create a call to")]
        public string StationTo { get; set; }
    }

    [System.Serializable]
    public class CommendAnswerCallCommandData : BaseCommand
    {
        [DisplayName("Station From")]
        [Description("The station to answer a call from (if a call exists)")]
        public string StationFrom { get; set; }
    }

    [System.Serializable]
    public class CommendVolumeCommandData : BaseCommand
    {
        [DisplayName("Station Number")]
        [Description("Select the station to control the volume on")]
        public string StationNumber { get; set; }

        /// <summary>
        /// The value is stored as given; the 0 to 9 range appears only in the description.
        /// </summary>
        [DisplayName("Volume")]
        [Description("Select the desired volume for the selected station (Between 0 and 9)")]
        public int Volume { get; set; }
    }
}
