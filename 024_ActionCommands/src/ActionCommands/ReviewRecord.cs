/*
 * Flattens a Review into JSON-named string fields for the grid, with Index holding the review's
 * position in the ReviewCache snapshot.
 */
using Newtonsoft.Json;
using IXLAVO.Integriti.DbObjects;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using System;

namespace ActionCommands
{
    public class ReviewRecord
    {
        [JsonProperty("id")] public string Id;
        [JsonProperty("time")] public string Time;
        [JsonProperty("message")] public string Message;
        [JsonProperty("source")] public string Source;
        [JsonProperty("category")] public string Category;
        [JsonProperty("index")] public int Index;

        public ReviewRecord(Review review, int index)
        {
            Id = review.ID.ToString();
            // DateTime.ToString uses the current culture's format.
            Time = review.LocalTimeGenerated.ToString();
            Message = review.Text;
            // A missing source becomes an empty string rather than null.
            Source = review.SourceName ?? "";
            Category = IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(review.Transition);
            Index = index;
        }
    }
}
