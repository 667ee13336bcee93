/*
 * Reads a System.Version for Newtonsoft.Json from either a version string or an object with Major,
 * Minor, Build and Revision fields; CanWrite is false, so this converter is not used for writing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace IXLAVO.Skytunnel.Common {
    public class NetCoreVersionJsonConverter : JsonConverter<Version> {
        public NetCoreVersionJsonConverter() : base() { }

        public override Version ReadJson(JsonReader reader, Type objectType, Version existingValue, bool hasExistingValue, JsonSerializer serializer) {
            JToken jObject = JToken.ReadFrom(reader);
            if (Version.TryParse(jObject.ToString(), out Version v)) {
                return v;
            }
            string text = $"{jObject["Major"]}.{jObject["Minor"]}";
            // A Build of -1 gives only Major.Minor, and Revision is appended only after a Build;
            // for example, Major 3, Minor 1, Build 2 and Revision -1 gives "3.1.2".
            if (jObject["Build"]?.ToString() != "-1") {
                text += $".{jObject["Build"]}";
                if (jObject["Revision"]?.ToString() != "-1") {
                    text += $".{jObject["Revision"]}";
                }
            }
            return new Version(text);
        }

        public override void WriteJson(JsonWriter writer, Version value, JsonSerializer serializer) {
            throw new NotSupportedException();
        }

        public override bool CanWrite => false;
    }
}
