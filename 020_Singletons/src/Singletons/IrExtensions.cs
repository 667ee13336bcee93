/*
 * Wraps JSON text as HTTP request content sent as UTF-8 with the application/json media type.
 * JsonPayload2 serialises a model with fixed settings and returns the same JSON text from
 * ToString. JsonContentFactory builds that payload for two request paths and returns null for any
 * other path.
 */
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace Singletons
{
    public class JsonContent : StringContent
    {
        private const string ContentType = "application/json";

        public JsonContent(string json) : base(json, Encoding.UTF8, ContentType)
        { }

        /// <summary>
        /// Serialises the model with the caller's settings, then reuses the string constructor.
        /// </summary>
        public JsonContent(object model, JsonSerializerSettings settings) : this(JsonConvert.SerializeObject(model, settings))
        { }
    }

    public class JsonPayload2 : JsonContent
    {
        private readonly string _queryString;

        private JsonPayload2(string json) : base(json)
        { _queryString = json; }

        /// <summary>
        /// One static settings object is shared by every Create call. Dates are written to the
        /// second with no fraction or offset, and null properties are left out of the JSON.
        /// </summary>
        private static readonly JsonSerializerSettings QueryStringSerialiser = new JsonSerializerSettings
        {
            Converters = { new Newtonsoft.Json.Converters.IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-ddTHH:mm:ss" } },
            NullValueHandling = NullValueHandling.Ignore
        };

        public static JsonPayload2 Create(object model)
        {
            return new JsonPayload2(JsonConvert.SerializeObject(model, QueryStringSerialiser));
        }

        public override string ToString() => _queryString;
    }

    public class JsonContentFactory : IContentFactory
    {
        public HttpContent CreateContent(string requestUri, object postData)
        {
            // The match ignores case, so "Desktop/validateenduserid" also matches. requestUri must
            // not be null.
            if (!requestUri.Equals("desktop/GetSkytunnelAgentLinks", StringComparison.OrdinalIgnoreCase) &&
                !requestUri.Equals("desktop/ValidateEndUserId", StringComparison.OrdinalIgnoreCase))
                return null;
            return JsonPayload2.Create(postData);
        }
    }
}
