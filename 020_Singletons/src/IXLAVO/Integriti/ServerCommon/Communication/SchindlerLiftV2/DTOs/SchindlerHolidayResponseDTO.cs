/*
 * A holiday as read back from the remote service: a name and its date ranges.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
    public class SchindlerHolidayResponseDto
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// Read from the "holidays" key, while HolidayPostOrPatch sends its ranges under "days";
        /// both range types have the same from and to fields.
        /// </summary>
        [JsonProperty("holidays")]
        public List<Holidays> Holidays { get; set; }
    }
    public class Holidays
    {
        [JsonProperty("from")]
        public string From { get; set; }
        [JsonProperty("to")]
        public string To { get; set; }
    }
}
