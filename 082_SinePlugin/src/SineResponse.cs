/*
 * Response bodies mapped from JSON: every response has a code, an error adds a message and reason,
 * and a provisioning reply nests its details under "data". No type hint is read, so the caller
 * picks the class to deserialize into.
 */
using Newtonsoft.Json;

namespace SinePlugin
{
    public class SineResponse
    {
        public SineResponse()
        {
        }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
    }

    public class SineResponseError : SineResponse
    {
        public SineResponseError()
        {
        }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Why the request failed, beside the general message.
        /// </summary>
        [JsonProperty(PropertyName = "reason")]
        public string Reason { get; set; }
    }

    public class SineProvisionedResponse : SineResponse
    {
        public SineProvisionedResponse()
        {
        }

        /// <summary>
        /// This is null when the JSON has no "data" member.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public SineProvisioningData Data { get; set; }
    }

    public class SineProvisioningData
    {
        public SineProvisioningData()
        {
        }

        [JsonProperty(PropertyName = "barcode")]
        public string Barcode { get; set; }

        /// <summary>
        /// This is a string, unlike the Guid VisitID on requests, so the returned id is kept as raw
        /// text.
        /// </summary>
        [JsonProperty(PropertyName = "visitId")]
        public string VisitID { get; set; }

        [JsonProperty(PropertyName = "locationId")]
        public string LocationID { get; set; }

        [JsonProperty(PropertyName = "destinationName")]
        public string DestinationName { get; set; }

        [JsonProperty(PropertyName = "destinationId")]
        public string DestinationID { get; set; }
    }
}
