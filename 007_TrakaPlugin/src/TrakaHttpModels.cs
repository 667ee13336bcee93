/*
 * Two plain data shapes Json.NET can map to and from JSON: a name/value header pair and a response
 * message.
 */
using Newtonsoft.Json;

namespace TrakaPlugin
{
    /// <summary>
    /// Title only names the type in JSON schemas generated from it.
    /// </summary>
    [JsonObject(Title = "CustomHeader")]
    public class TrakaCustomHeader
    {
        public TrakaCustomHeader() { }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    [JsonObject(Title = "Response")]
    public class TrakaResponse
    {
        public TrakaResponse() 
        { 
        }

        public string Message { get; set; }
    }
}
