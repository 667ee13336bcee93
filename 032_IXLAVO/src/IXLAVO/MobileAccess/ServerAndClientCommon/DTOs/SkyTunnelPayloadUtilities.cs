/*
 * Converts DTOs to and from UTF-8 JSON payload bytes for the SkyTunnel, embedding .NET type names
 * so the receiver can rebuild the exact object. On decode, core library assembly names are first
 * rewritten for the current runtime. Then every "$type" in the JSON is checked against an
 * allow-list of primitive, framework-collection and IXLAVO types, and only after that is the
 * object deserialized. Payloads with no '{' are returned as plain strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IXLAVO.MobileAccess.ServerAndClientCommon.DTOs
{
    public static class SkyTunnelPayloadUtilities
    {
        /// <summary>
        /// Set once when the class initializes and read on every decode to pick which direction to
        /// rewrite core library names.
        /// </summary>
        private static bool m_isLinkedWithMscorlib;

        static SkyTunnelPayloadUtilities()
        {
            m_isLinkedWithMscorlib = AppDomain.CurrentDomain.GetAssemblies().Any(assembly => assembly.FullName.StartsWith("mscorlib", StringComparison.OrdinalIgnoreCase));
        }

        public static object CreateDtoFromSkyTunnelPayloadBytes(byte[] payloadBytes)
        {
            if (payloadBytes == null) return null;
            var payloadString = Encoding.UTF8.GetString(payloadBytes);
            if (m_isLinkedWithMscorlib)
            {
                // Type names embed their assembly, for example "System.Int32,
                // System.Private.CoreLib". Rewriting to the local name lets Type.GetType resolve
                // payloads written on the other runtime. The replacement applies to the whole
                // text, not only to "$type" values.
                payloadString = payloadString.Replace("System.Private.CoreLib", "mscorlib");
            }
            else
            {
                payloadString = payloadString.Replace("mscorlib", "System.Private.CoreLib");
            }
            if (payloadString.Contains('{'))
            {
                EnsurePayloadTypesAreKnown(payloadString);
                var jsonObject = JsonConvert.DeserializeObject(payloadString, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All
                });
                return jsonObject;
            }
            else
            {
                return payloadString;
            }
        }

        private static void EnsurePayloadTypesAreKnown(string payloadString)
        {
            var root = JToken.Parse(payloadString) as JContainer;
            if (root == null) return;
            // Throws before deserialization if any "$type" names a type that cannot be resolved or
            // is not allowed. For example, System.IO.FileInfo is rejected, while
            // List<DtoDownloadedFile> passes because List<> is in System.Collections.Generic and
            // DtoDownloadedFile is in an IXLAVO namespace.
            foreach (var property in root.Descendants().OfType<JProperty>())
            {
                if (property.Name == "$type" && !IsPayloadType(Type.GetType(property.Value.ToString(), false)))
                    throw new JsonSerializationException("Type is not allowed in a SkyTunnel payload: " + property.Value);
            }
        }

        private static bool IsPayloadType(Type type)
        {
            if (type == null)
                return false;
            if (type.IsArray)
                return IsPayloadType(type.GetElementType());
            if (type.IsGenericType)
            {
                var definition = type.GetGenericTypeDefinition();
                if (definition != typeof(Nullable<>) && definition.Namespace != typeof(List<>).Namespace && !IsOwnType(definition))
                    return false;
                return type.GetGenericArguments().All(IsPayloadType);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(DateTimeOffset)
                || type == typeof(TimeSpan) || IsOwnType(type);
        }

        private static bool IsOwnType(Type type)
        {
            // This is the first namespace segment, "IXLAVO". A match needs that exact namespace or
            // that segment followed by a dot, so "IXLAVOX.Tools" does not match.
            var rootNamespace = typeof(SkyTunnelPayloadUtilities).Namespace.Split('.')[0];
            return type.Assembly == typeof(SkyTunnelPayloadUtilities).Assembly
                || (type.Namespace != null && (type.Namespace == rootNamespace || type.Namespace.StartsWith(rootNamespace + ".", StringComparison.Ordinal)));
        }

        public static byte[] GetSkyTunnelPayloadBytesFromDto(object dtoObject)
        {
            var dtoString = JsonConvert.SerializeObject(dtoObject, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            });
            string toSend = dtoString;
            return Encoding.UTF8.GetBytes(toSend);
        }
    }
}
