/*
 * Body of a request that creates or updates a holiday: a name and a list of day ranges, each
 * written by Json.NET as "from" and "to" strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
    public sealed class HolidayPostOrPatch
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("days")]
        public List<DayRange> Days { get; set; }
    }
    public class DayRange
    {
        [JsonProperty("from")]
        public string From { get; set; }
        [JsonProperty("to")]
        public string To { get; set; }
    }
}
