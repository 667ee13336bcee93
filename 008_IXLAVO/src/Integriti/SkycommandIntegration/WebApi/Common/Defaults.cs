/*
 * Holds one shared Newtonsoft.Json settings instance, built once when the static class initializes
 * and reused by every caller.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common
{
    public static class Defaults
    {
        /// <summary>
        /// Omits null-valued members when writing and skips reference loops instead of throwing.
        /// Full assembly-qualified type names are embedded only when a runtime type differs from
        /// its declared type.
        /// </summary>
        public static readonly JsonSerializerSettings DefaultJsonSerializerSettings = new JsonSerializerSettings()
        {
            Converters = new JsonConverter[]
            {
                new StringEnumConverter()
                {
                    // Enums are written as camelCase strings rather than numbers.
                    NamingStrategy = new CamelCaseNamingStrategy(),
                }, 
                new IsoDateTimeConverter()
            },
            NullValueHandling = NullValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Full,
            TypeNameHandling = TypeNameHandling.Auto
        };
    }
}
