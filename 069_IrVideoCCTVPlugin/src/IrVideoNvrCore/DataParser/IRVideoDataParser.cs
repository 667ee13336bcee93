/*
 * Turns one delimited text record into a typed object by reflection. The record is split into
 * tokens, and each token is split into a key and a value; each key is looked up in a per-type
 * key-to-property map that is built once and cached. Scalar values are converted one by one, while
 * a list-start key hands the shared enumerator to CastListFromEnumerator, which recurses back into
 * ProcessParserEnumerator for each item, so every token is read once and in order.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Metadata;
using IXLAVO.Util;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataParser
{
    public static class IRVideoDataParser
    {
        // This is a static dictionary to store the Key : structure for each type once parsed - for behind the scenes optimising
        // like how .NET does the Regex tokenising into string : Regex
        private static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyMapping>>
            DataParsingHelpers =
                new ConcurrentDictionary<Type, Dictionary<string, PropertyMapping>>();

        /// <summary>
        /// StringSplitOptions.None keeps empty tokens. An empty token splits into one part, which
        /// ends parsing there. The top level has no use for the 'more' flag.
        /// </summary>
        public static T Parse<T>(string s)
        {
            bool _;
            return (T) ProcessParserEnumerator(
                s.Split(new[] { IrVideoConstants.CameraDataSplitter }, StringSplitOptions.None).GetEnumerator(),
                typeof(T),
                out _);
        }

        /// <summary>
        /// Pairs a property with its list settings; ListSettings is null for a property filled from
        /// a single value.
        /// </summary>
        private class PropertyMapping
        {
            public PropertyMapping(PropertyInfo property, IrVideoParserListAttribute list)
            {
                TargetProperty = property;
                ListSettings = list;
            }

            internal PropertyInfo TargetProperty { get; }
            internal IrVideoParserListAttribute ListSettings { get; }
        }

        /// <summary>
        /// Needs a public parameterless constructor on objectType. Reads pairs until the tokens run
        /// out, a token does not split into exactly two parts, or a key is a terminator. On return,
        /// more is false only when the tokens ran out; otherwise enumerator.Current is still the
        /// token that stopped the loop.
        /// </summary>
        private static object ProcessParserEnumerator(
            IEnumerator enumerator,
            Type objectType,
            out bool more,
            params string[] terminators)
        {
            var o = Activator.CreateInstance(objectType);
            if (o == null) throw new Exception(IrVideoConstants.ResourceFileParserUnableToInstance + objectType.Name);

            var obj = o;

            Dictionary<string, PropertyMapping> typeDataParsingKeyPairs;
            // If two threads build the same type's map at once, TryAdd keeps one, and this call
            // still uses its own identical copy.
            if (!DataParsingHelpers.TryGetValue(objectType, out typeDataParsingKeyPairs))
            {
                typeDataParsingKeyPairs = CreatePropertySetupDictionary(objectType);
                var success = DataParsingHelpers.TryAdd(objectType, typeDataParsingKeyPairs);
            }

            while (more = enumerator.MoveNext())
            {
                // Read in the next pair
                var pair = enumerator.Current.ToString()
                    .Split(new[] { IrVideoConstants.CameraDataKeyValueSplitter }, StringSplitOptions.None);

                if (pair.Length != 2) break;

                var pairKey = pair[0];
                var pairValue = pair[1];

                // This is tested before the property lookup, so a terminator key ends the object
                // even if it also names a property.
                if (terminators != null && terminators.Any() && terminators.Contains(pairKey)) break;

                if (typeDataParsingKeyPairs.TryGetValue(pairKey, out var propertyItem))
                {
                    object value;

                    // For a list, the start token's own value is dropped; the items come from the
                    // tokens after it.
                    if (propertyItem.ListSettings != null)
                        value = CastListFromEnumerator(propertyItem, enumerator);
                    else
                        value = ProcessValueFromString(pairValue, propertyItem.TargetProperty.PropertyType);

                    propertyItem.TargetProperty.SetValue(obj, value);
                }
            }

            return obj;
        }

        /// <summary>
        /// Its only caller leaves decodeBase64 false, so byte arrays are read as hex.
        /// </summary>
        private static object ProcessValueFromString(string value,
            Type targetType, bool decodeBase64 = false)
        {
            if (value == null) return null;

            if (targetType == typeof(Guid))
                return new Guid(value);
            else if (targetType == typeof(DateTime) || targetType == typeof(DateTime?))
                return DateTime.Parse(value, null, System.Globalization.DateTimeStyles.RoundtripKind);
            else if (targetType == typeof(DateTimeOffset) || targetType == typeof(DateTimeOffset?))
                return DateTimeOffset.Parse(value, null, System.Globalization.DateTimeStyles.RoundtripKind);
            else if (targetType == typeof(TimeSpan) || targetType == typeof(TimeSpan?))
                return TimeSpan.Parse(value);
            else if (targetType == typeof(byte[]))
                return decodeBase64 ? Convert.FromBase64String(value) : HexConverter.FromHex(value);
            else if (targetType.IsEnum)
                return Enum.Parse(targetType, value);
            // Other types, such as int or bool, go through Convert.ChangeType, which uses the
            // current culture.
            return Convert.ChangeType(value, targetType);
        }

        /// <summary>
        /// Parses one item object after another from the shared enumerator. A NextListItem key or a
        /// malformed token ends the current item and starts another. A token beginning with
        /// ListEnd, or the end of input, finishes the list. Every pass adds an item, even an empty
        /// one.
        /// </summary>
        private static IList CastListFromEnumerator(PropertyMapping dataParsingKeyPair,
            IEnumerator enumerator)
        {
            if (dataParsingKeyPair.ListSettings == null) return null;

            if (!dataParsingKeyPair.TargetProperty.PropertyType.IsGenericType)
                throw new Exception(IrVideoConstants.ResourceFileParserDataParsingKeysValueNotList);
            var genericArgument = dataParsingKeyPair.TargetProperty.PropertyType.GetGenericArguments()[0];
            if (!(Activator.CreateInstance(dataParsingKeyPair.TargetProperty.PropertyType) is IList casted))
                return null;

            if (genericArgument == null) return null;

            while (true)
            {
                var v = ProcessParserEnumerator(enumerator, genericArgument, out var more,
                    dataParsingKeyPair.ListSettings.NextListItem,
                    dataParsingKeyPair.ListSettings.ListEnd);
                casted.Add(v);
                if (!more)
                    break;
                var s = enumerator.Current.ToString();
                // This is a prefix match on the whole token, whereas the terminator test compares
                // the key exactly.
                if (s.StartsWith(dataParsingKeyPair.ListSettings.ListEnd)) break;
            }

            return casted;
        }

        /// <summary>
        /// The key is the rename attribute's name or else the property name. It is replaced by
        /// ListStart when a generic list property has a list attribute. A later duplicate key
        /// overwrites an earlier one.
        /// </summary>
        private static Dictionary<string, PropertyMapping> CreatePropertySetupDictionary(Type objectType)
        {
            var dataParsingKeys = new Dictionary<string, PropertyMapping>();
            foreach (var prop in objectType.GetProperties())
            {
                var parserPropertyNameAttribute = prop.GetCustomAttribute<IrVideoParserPropertyNameAttribute>(true);
                var parsingKey = parserPropertyNameAttribute?.PropertyName ?? prop.Name;

                var parserListAttribute = prop.PropertyType.IsGenericList()
                    ? prop.GetCustomAttribute<IrVideoParserListAttribute>(true)
                    : null;
                if (parserListAttribute != null) parsingKey = parserListAttribute.ListStart;

                dataParsingKeys[parsingKey] = new PropertyMapping(prop, parserListAttribute);
            }

            return dataParsingKeys;
        }
    }
}
