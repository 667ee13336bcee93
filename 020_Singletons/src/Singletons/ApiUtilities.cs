using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Net;
using System.Reflection;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using System.Xml.Linq;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace Singletons
{
    /// <summary>
    /// Static helpers shared by the REST API controllers for reading request bodies, validating
    /// time values and building sample XML for the documentation.
    /// </summary>
    public class ApiUtilities
    {
        /// <summary>
        /// Asynchronously retrieves content from a HTTP content instance and deserializes it to an object of the type specified.
        /// </summary>
        /// <typeparam name="T">The type of the object to deserialize.</typeparam>
        /// <param name="request">The <see cref="HttpRequestMessage"/> to read.</param>
        /// <param name="throwIfEmpty">If true we will throw if the request has no content.</param>
        /// <returns>Returns <see cref="Task{T}"/>.</returns>
        public static async Task<T> ReadResponseAsync<T>(HttpRequestMessage request, bool throwIfEmpty = true) where T : class
        {
            // The whole body is read as a string, because the deserializer below takes text rather
            // than a stream.
            string content = await request.Content.ReadAsStringAsync();
            //If no content found then we don't know how to turn it from a string
            if (String.IsNullOrEmpty(content) & throwIfEmpty)
            {
                throw new BadRequestException(typeof(T).Name + ": " + nameof(ReadResponseAsync) + " does not support Deseriailizing");
            }
            // Any deserialization failure becomes a BadRequestException carrying the inner
            // message, so the caller sees a client error rather than a server fault.
            try
            {
                return SerializeHelper.DeserializeItem<T>(content);
            }
            catch (Exception ex)
            {
                throw new BadRequestException($"{nameof(ReadResponseAsync)} failed to Deserialize item", ex);
            }
        }

        /// <summary>
        /// Accepts 1 to 45 inclusive; anything outside that range becomes a 400 response naming
        /// parameterName, or "minutes" when none is given. The value is turned into that many
        /// minutes, so 30 gives 00:30:00.
        /// </summary>
        public static TimeSpan DaysToTimeSpan(int minutes, string parameterName = "")
        {
            if (minutes < 1 || minutes > 45)
            {
                throw new HttpStatusException((String.IsNullOrEmpty(parameterName) ? "minutes" : parameterName) + " must be greater than 0 and less Than 45.", HttpStatusCode.BadRequest);
            }
            return TimeSpan.FromMinutes(minutes);
        }

        /// <summary>
        /// Builds one element named after the runtime type of cls, with a child for each listed
        /// property found in clsProperties, in the order of properties. Names missing from the
        /// dictionary are skipped silently.
        /// </summary>
        internal static XElement BuildSampleXml(object cls, List<String> properties, Dictionary<String, PropertyInfo> clsProperties)
        {
            //Create the base
            XElement element = new XElement(cls.GetType().Name);
            foreach (var prop in properties)
            {
                PropertyInfo propertyInfo;
                if (clsProperties.TryGetValue(prop, out propertyInfo))
                {
                    // A property with an IRDescription gets that text as an XML comment just
                    // before its element, so the sample documents itself.
                    var descAttr = propertyInfo.GetCustomAttribute<IRDescriptionAttribute>()?.ToString();
                    if (descAttr != null)
                    {
                        element.Add(new XComment(descAttr));
                    }
                    // The element holds the property's current value on cls, so the sample shows
                    // whatever values were set on the instance beforehand.
                    element.Add(new XElement(propertyInfo.Name, propertyInfo.GetValue(cls)));
                }
            }
            return element;
        }
        internal static BasicCodeContent BuildCodeContent(object cls, List<String> properties, Dictionary<String, PropertyInfo> clsProperties)
        {
            return new BasicCodeContent(BuildSampleXml(cls, properties, clsProperties).ToString());
        }
    }
}
