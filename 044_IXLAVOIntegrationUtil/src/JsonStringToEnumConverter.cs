using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// JSON string to enum. Names are matched case-insensitively, and an integer token is accepted when it is an underlying value of the enum.
    /// Values that cannot be read fall back to an "Unknown" or "Unspecified" member, or to the first member, for non-nullable enums.
    /// </summary>
    public class JsonStringToEnumConverter : StringEnumConverter
    {
        public JsonStringToEnumConverter()
        {
        }

        /// <summary>
        /// Nullable enums are accepted too, so an enum? property can use this converter.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            var type = IsNullableType(objectType) ? Nullable.GetUnderlyingType(objectType) : objectType;
            return type.IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var isNullable = IsNullableType(objectType);
            var enumType = isNullable ? Nullable.GetUnderlyingType(objectType) : objectType;
            var names = Enum.GetNames(enumType);

            if (reader.TokenType == JsonToken.String)
            {
                var enumText = reader.Value.ToString();

                if (!string.IsNullOrEmpty(enumText))
                {
                    // Case-insensitive ordinal match; the declared name is what gets parsed, so
                    // "SMART" reads as Smart.
                    var match = names.FirstOrDefault(n => string.Equals(n, enumText, StringComparison.OrdinalIgnoreCase));

                    if (match != null)
                    {
                        return Enum.Parse(enumType, match);
                    }
                }
            }
            else if (reader.TokenType == JsonToken.Integer)
            {
                // try check for underling integer of enum - this lets the caller send a number that the builtin converter will ignore.
                if (typeof(int).IsAssignableFrom(Enum.GetUnderlyingType(enumType)))
                {
                    // Only int-backed enums reach here; byte-, long- or other-backed enums take
                    // the fallback below.
                    var integer = Convert.ToInt32(reader.Value);
                    // A number that is no defined member, such as 7 when members are 0 to 2, takes
                    // the fallback.
                    if (((int[])Enum.GetValues(enumType)).Contains(integer))
                    {
                        return Enum.Parse(enumType, integer.ToString());
                    }
                }
            }

            // Empty strings, unknown names, undefined numbers and other tokens, including null,
            // land here; nullable targets then read as null.
            if (!isNullable)
            {
                // Whichever of Unknown or Unspecified is declared first wins, otherwise the first
                // member; an enum with no members throws.
                var value = names.Where(n => string.Equals(n, "unknown", StringComparison.OrdinalIgnoreCase) ||
                                             string.Equals(n, "Unspecified", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                if (value == null)
                {
                    value = names.First();
                }

                return Enum.Parse(enumType, value);
            }

            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }

        private bool IsNullableType(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
