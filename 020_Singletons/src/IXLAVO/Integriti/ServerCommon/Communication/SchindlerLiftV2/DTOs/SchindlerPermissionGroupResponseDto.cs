/*
 * A permission group as read back from the remote service, with the same fields as the request
 * plus a number.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
    public class SchindlerPermissionGroupResponseDto
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("zones")]
        public List<string> Zones { get; set; }
        /// <summary>
        /// Non-nullable, so it reads as 0 when the key is absent.
        /// </summary>
        [JsonProperty("number")]
        public int Number { get; set; }
        [JsonProperty("timePattern")]
        public string TimePattern { get; set; }

    }
}
