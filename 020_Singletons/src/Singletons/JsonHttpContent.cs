/*
 * Sends an HTTP request built from a body object's RouteAttribute2: its route template is turned
 * into a URL, its content builder makes the request body, and the exchange is logged.
 * JsonContentFactory2 and TemplateFormatter implement IContentBuilder and IValueResolver. They
 * build JSON bodies for two method names and fill template placeholders from the body's
 * properties.
 */
namespace Singletons
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Web.UI;

    using IXLAVO.Logging;

    using Newtonsoft.Json;

    public static class HttpClientExtensions2
    {
        public static async Task<HttpResponseMessage> SendJsonAsync<T>(this HttpClient client , T body , string path = "")
        {
            HttpRequestMessage req = null;

            // Single() throws unless the body's type, or a base type since inherit is true,
            // carries exactly one RouteAttribute2. A null body throws at GetType.
            var route = body.GetType().GetCustomAttributes(typeof(RouteAttribute2), true).OfType<RouteAttribute2>().Single();

            // The URL is the resolved template, then a fixed resource string, then path; the
            // default empty path adds nothing.
            var url = string.Concat(route.RouteEntryResolver.Resolve(route.RouteTemplate , body) , ResourceStrings.FromMilliseconds(154697) , path);

            req = new HttpRequestMessage(new HttpMethod(route.Method) , url);
            // The content can be null, as JsonContentFactory2 gives for other methods; the log
            // line below falls back to a resource string then.
            req.Content = route.BodyContentProvider.BuildContent(route.Method , body);

            AutoLog timestampLog = new AutoLog(LogLevel.Debug , ResourceStrings.FromMilliseconds(1800) , new object[]
            {
                string.Concat(
                    ResourceStrings.FromMilliseconds(283431) ,
                    req.ToString() ,
                    ResourceStrings.FromMilliseconds(283474) ,
                    req.Content?.ToString() ?? ResourceStrings.FromMilliseconds(178768) ,
                    ResourceStrings.FromMilliseconds(5261))
            });

            System.Net.Http.HttpResponseMessage resp = null;

            try
            {
                // ResponseHeadersRead returns once headers arrive without buffering the body, so
                // the caller reads the stream and disposes the response.
                resp = await client.SendAsync(req , HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);

                timestampLog.AppendToMessage(ResourceStrings.FromMilliseconds(1800) , new object[]
                {
                    string.Concat(ResourceStrings.FromMilliseconds(283495) , resp.ToString() , ResourceStrings.FromMilliseconds(5261))
                });
                // The threshold is one millisecond past the client timeout, e.g. a 100-second
                // timeout gives 100001.
                timestampLog.IgnoreIfShorterThanMS((long)client.Timeout.TotalMilliseconds + 1L);
            }
            finally
            {
               // Runs even when SendAsync throws; the response text is then never appended and the
               // exception propagates.
               timestampLog.Dispose();
            }

            return resp;
        }
    }

    public class JsonContent2 : StringContent
    {
        private const string JsonMediaType = "application/json";
        public JsonContent2(string json) : base(json , Encoding.UTF8 , ResourceStrings.FromMilliseconds(155787))
        {
        }

        public JsonContent2(object value , Newtonsoft.Json.JsonSerializerSettings settings) : this(JsonConvert.SerializeObject(value , settings))
        {
        }
    }

    public class JsonPayload : JsonContent2
    {
        /// <summary>
        /// Kept so ToString returns the serialized JSON, which SendJsonAsync writes to its log
        /// through req.Content.
        /// </summary>
        private readonly string json;

        private JsonPayload(string json) : base(json)
        {
           this.json = json;
        }

        /// <summary>
        /// Built once at type initialization and shared by every Create call; null properties are
        /// left out of the JSON.
        /// </summary>
        private static readonly Newtonsoft.Json.JsonSerializerSettings Settings = 
new Func<Newtonsoft.Json.JsonSerializerSettings>(() => { var settings = new Newtonsoft.Json.JsonSerializerSettings(); settings.Converters.Add(new Newtonsoft.Json.Converters.IsoDateTimeConverter() { DateTimeFormat = ResourceStrings.FromMilliseconds(296643) ,
         });
            settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
            return settings; }).Invoke();

        public static JsonPayload Create(object value)
        {
            return new JsonPayload(JsonConvert.SerializeObject(value , Settings));
        }

        public override string ToString()
        {
            return json;
        }
    }

    public class JsonContentFactory2 : IContentBuilder
    {
        public JsonContentFactory2()
        {
        }

        public HttpContent BuildContent(string method , object value)
        {
            // A case-insensitive match against two method names; any other method, null included,
            // gets no body.
            if (string.Equals(method , ResourceStrings.FromMilliseconds(26184) , System.StringComparison.OrdinalIgnoreCase) || 
            string.Equals(method , ResourceStrings.FromMilliseconds(172170) , System.StringComparison.OrdinalIgnoreCase))
            {
                return JsonPayload.Create(value);
            }

            return null;
        }
    }

    public class TemplateFormatter : IValueResolver
    {
        public TemplateFormatter()
        {
        }

        public string Resolve(string template , object value)
        {
            // Each match is replaced by DataBinder.Eval of its named group against value; null
            // results become empty text.
            return 
        Regex.Replace(template , ResourceStrings.FromMilliseconds(172234) , match =>
            {
                var resolved = DataBinder.Eval(value , match.Groups[ResourceStrings.FromMilliseconds(283542)].Value);

               if(resolved == null)
                {
                   resolved = "";
                }

                return resolved.ToString();
            });
        }
    }
}
