/*
 * Models a closed-access-session log entry read from JSON. Its GetArea and GetLift overrides turn
 * the optional selected destination and lift into strings, and each returns null when its field
 * was absent or null in the JSON.
 */
using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    public class SessionCloseLogEntry : AccessLogEntryBase
    {
        [JsonProperty(PropertyName = "access_session")]
        public int AccessSessionId { get; set; }

        [JsonProperty(PropertyName = "access_closed_reason")]
        public string AccessClosedReason { get; set; }

        /// <summary>
        /// Nullable like the two selected_ fields, so a missing key stays null rather than becoming
        /// 0.
        /// </summary>
        [JsonProperty(PropertyName = "action_id")]
        public int? ActionId { get; set; }

        [JsonProperty(PropertyName = "selected_destination")]
        public int? SelectedDestinationAreaId { get; set; }

        [JsonProperty(PropertyName = "selected_lift")]
        public int? SelectedLiftId { get; set; }

        /// <summary>
        /// Gives null rather than an empty string when no destination was selected, and a value of
        /// 12 gives "12".
        /// </summary>
        public override string GetArea()
        {
            int? selectedDestinationAreaId = this.SelectedDestinationAreaId;
            if (!selectedDestinationAreaId.HasValue)
            {
                return null;
            }
            selectedDestinationAreaId = this.SelectedDestinationAreaId;
            int num = selectedDestinationAreaId.Value;
            return num.ToString();
        }

        public override string GetLift()
        {
            int? selectedLiftId = this.SelectedLiftId;
            if (!selectedLiftId.HasValue)
            {
                return null;
            }
            selectedLiftId = this.SelectedLiftId;
            int num = selectedLiftId.Value;
            return num.ToString();
        }
    }
}
