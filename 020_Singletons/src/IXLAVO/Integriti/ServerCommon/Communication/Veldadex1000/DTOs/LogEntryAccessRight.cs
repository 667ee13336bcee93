/*
 * Maps one access-right JSON object, keyed in snake_case, onto typed properties through
 * Newtonsoft.Json attributes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    public class LogEntryAccessRight
    {
        [JsonProperty(PropertyName = "action_id")]
        public int ActionId { get; set; }

        /// <summary>
        /// There is no initializer, so this stays null when allowed_areas is absent from the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "allowed_areas")]
        public List<int> AllowedAreas { get; set; }

        [JsonProperty(PropertyName = "direct")]
        public bool Direct { get; set; }

        [JsonProperty(PropertyName = "group_call")]
        public bool GroupCall { get; set; }
    }
}
