/*
 * Body of a request that creates or updates a permission group, sent as JSON with its name, time
 * pattern and zone list under camel-case keys.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
    public class PermissionGroupPostOrPatch
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("timePattern")]
        public string TimePattern { get; set; }
        [JsonProperty("zones")]
        public List<string> Zones { get; set; }
    }
}
