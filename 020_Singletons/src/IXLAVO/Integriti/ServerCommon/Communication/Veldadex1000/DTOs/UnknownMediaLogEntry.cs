/*
 * Models a log entry for an unrecognised access medium read from JSON. It carries the media
 * details and gives the area and terminal ids as strings to the base class's GetArea and GetLift.
 */
using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    public partial class UnknownMediaLogEntry : AccessLogEntryBase
    {
        [JsonProperty(PropertyName = "area")]
        public int AreaId { get; set; }

        [JsonProperty(PropertyName = "terminal")]
        public int TerminalId { get; set; }

        [JsonProperty(PropertyName = "media_type")]
        public string MediaType { get; set; }

        [JsonProperty(PropertyName = "media_cc")]
        public string MediaCc { get; set; }

        [JsonProperty(PropertyName = "media_id")]
        public string MediaId { get; set; }

        public override string GetArea()
        {
            int areaId = this.AreaId;
            return areaId.ToString();
        }

        /// <summary>
        /// Gives the terminal id as the lift value. TerminalId is a non-nullable int, so a missing
        /// key gives "0" and never null.
        /// </summary>
        public override string GetLift()
        {
            int terminalId = this.TerminalId;
            return terminalId.ToString();
        }
    }
}
