/*
 * Turns query-string style name/value pairs into ORM filter expressions for a described object
 * type, and writes XML replies to HttpListener requests. BuildFilter matches each parameter key to
 * a property and converts its text value to that property's type. It can also strip the keys it
 * skipped from the caller's collection. WriteResponse encodes an XML element as UTF-8,
 * gzip-compressing large bodies when allowed and accepted, then closes the response.
 * WriteErrorResponse records the failure on the supplied log and sends the message through
 * WriteResponse without compression.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using System.Xml.Linq;
using System.Text;
using System.Net.Http;
using System.Net;
using System.IO;
using System.IO.Compression;
namespace Singletons
{
    static class FilterBuilder
    {
        /// <summary>
        /// Returns null when no key yields a filter, the single filter when exactly one does, and
        /// an And of all of them otherwise. With removeUnmatchedKeys set, both excluded keys and
        /// keys matching no property are removed from parameters after the loop. Values that fail
        /// int, enum or type conversion make the method throw.
        /// </summary>
        internal static FilterExpression BuildFilter(DBObjectTypeInfo typeInfo, NameValueCollection parameters, string[] excludedKeys, bool removeUnmatchedKeys = false)
        {
            int fieldNumber;
            // Stays null unless removeUnmatchedKeys is set, so it is only touched under that flag.
            List<string> unmatchedKeys = null;
            if (removeUnmatchedKeys)
                unmatchedKeys = new List<string>();
            var filters = new List<FilterExpression>();
            // Enumerating a NameValueCollection yields its keys. Removals are deferred to after
            // the loop because changing the collection while enumerating it would throw.
            foreach (string key in parameters)
            {
                if (excludedKeys != null && excludedKeys.Contains(key))
                {
                    if (!removeUnmatchedKeys)
                        continue;
                    unmatchedKeys.Add(key);
                    continue;
                }
                // A purely numeric key becomes a Like filter on a field named by that number,
                // using the raw text value and no property lookup.
                if (int.TryParse(key, out fieldNumber))
                {
                    filters.Add(new PropertyExpression(key, OperatorType.Like, parameters[key]));
                    continue;
                }
                // These keys are handled only for User. They match users through a Card subquery,
                // or directly on one field, before the general property lookup runs.
                if (typeInfo.Type == typeof(User))
                {
                    if (key == ResourceStrings.FromMilliseconds(159925))
                    {
                        filters.Add(IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(159958), IXLAVO.ORM.Filter.Subquery(typeof(Card), ResourceStrings.FromMilliseconds(3385)).Where(IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(159925), parameters[key]))));
                        continue;
                    }
                    if (key == ResourceStrings.FromMilliseconds(26458))
                    {
                        filters.Add(IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(159958), IXLAVO.ORM.Filter.Subquery(typeof(Card), ResourceStrings.FromMilliseconds(3385)).Where(IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(26458), parameters[key]))));
                        continue;
                    }
                    if (key == ResourceStrings.FromMilliseconds(26479))
                    {
                        // This key's value is parsed as an int, so non-numeric text throws
                        // FormatException here.
                        filters.Add(IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(159958), IXLAVO.ORM.Filter.Subquery(typeof(Card), ResourceStrings.FromMilliseconds(3385)).Where(IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(26479), int.Parse(parameters[key])))));
                        continue;
                    }
                    if (key == ResourceStrings.FromMilliseconds(3385))
                    {
                        filters.Add(IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(3385), parameters[key]));
                        continue;
                    }
                }

                // Property names match case-insensitively under the current culture. For example,
                // "name" matches a property "Name", and the filter then uses the property's own
                // spelling.
                var descriptor = typeInfo.Properties.FirstOrDefault(
                candidate
                =>
                string.Equals(candidate.Name, key, StringComparison.CurrentCultureIgnoreCase));
                if (descriptor == null)
                {
                    if (removeUnmatchedKeys)
                        unmatchedKeys.Add(key);
                    continue;
                }
                Type valueType;
                // For a generic enum expression type, its first generic argument is the value type
                // instead of the declared property type.
                if (descriptor.EnumExpressionType != null && descriptor.EnumExpressionType.IsGenericType)
                    valueType = descriptor.EnumExpressionType.GetGenericArguments().First();
                else
                    valueType = descriptor.PropertyType;
                // Nullable types are unwrapped, so "5" for an int? property converts as int.
                var underlyingType = Nullable.GetUnderlyingType(valueType) ?? valueType;
                var value = underlyingType.IsEnum ? Enum.Parse(underlyingType, parameters[key]) : Convert.ChangeType(parameters[key], underlyingType);
                // Converted strings use Like and every other type uses Equals.
                var operatorType = value is string ? OperatorType.Like : OperatorType.Equals;
                filters.Add(new PropertyExpression(descriptor.Name, operatorType, new object[] { value }));
            }
            if (removeUnmatchedKeys)
            {
                foreach (var unmatchedKey in unmatchedKeys)
                    parameters.Remove(unmatchedKey);
            }
            if (filters.Count == 0)
                return null;
            else if (filters.Count == 1)
                return filters[0];
            else
                return IXLAVO.ORM.Filter.And(filters);
        }
        public static bool AcceptsCompression(HttpListenerContext context)
        {
            // Matches by substring on the raw header, so a listed encoding with a quality value
            // still counts.
            string acceptEncoding = context.Request.Headers[ResourceStrings.FromMilliseconds(159969)];
            if (!string.IsNullOrEmpty(acceptEncoding))
                if (acceptEncoding.Contains(ResourceStrings.FromMilliseconds(135235)) || acceptEncoding.Contains(ResourceStrings.FromMilliseconds(160000)))
                    return true;
            return false;
        }
        public static bool AcceptsCompression(HttpRequestMessage request)
        {
            var acceptEncodings = request.Headers.AcceptEncoding;
            // Unlike the HttpListener overload, this one compares each parsed header value for
            // exact equality.
            return acceptEncodings.FirstOrDefault(
                encoding => encoding.Value == ResourceStrings.FromMilliseconds(135235) || encoding.Value == ResourceStrings.FromMilliseconds(160000)) != null;
        }
        internal static void WriteResponse(HttpListenerContext context, XElement element, bool allowCompression)
        {
            context.Response.ContentType = ResourceStrings.FromMilliseconds(160015);
            byte[] content = Encoding.UTF8.GetBytes(element.ToString());
            // Compression happens only when the caller allows it, the UTF-8 body exceeds 10000
            // bytes, and the client accepts it. A 9000-byte body is therefore always sent
            // uncompressed.
            if (allowCompression)
                if (content.Length > 10000)
                    if (AcceptsCompression(context))
                    {
                        context.Response.Headers.Add(HttpResponseHeader.ContentEncoding, ResourceStrings.FromMilliseconds(135235));
                        using (MemoryStream memoryStream = new MemoryStream())
                        using (GZipStream gzipStream = new GZipStream(memoryStream, CompressionMode.Compress))
                        {
                            gzipStream.Write(content, 0, content.Length);
                            // Closing the gzip stream flushes its final block before the buffer is
                            // copied. Reading the buffer before the close would give truncated
                            // data.
                            gzipStream.Close();
                            content = memoryStream.ToArray();
                        }
                    }

            // Set from the final array, so it reflects the compressed size when compression ran.
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
            // Closing ends the response, so nothing can be written to this context afterwards.
            context.Response.Close();
        }
        internal static void WriteErrorResponse(HttpListenerContext context, AutoLog log, string message, HttpStatusCode statusCode = HttpStatusCode.InternalServerError)
        {
            try
            {
                // Marks the logged operation as failed before any attempt to write the reply.
                log.ResultCode = -1L;
                log.AppendToMessage(ResourceStrings.FromMilliseconds(160032), new object[]{
                    statusCode,
                    (int)statusCode,
                    (message ?? ResourceStrings.FromMilliseconds(13385))
                });
                HttpListenerExtensions.SetStatusCode(context.Response, statusCode);
                // A null message yields an empty element.
                var errorElement = new XElement(ResourceStrings.FromMilliseconds(6811), message);
                WriteResponse(context, errorElement, false);
            }
            catch (Exception ex)
            {
                // Any exception from logging or writing is logged here rather than rethrown to the
                // caller.
                Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(160099), new object[] { message ?? ResourceStrings.FromMilliseconds(160335) });
            }
        }
    }
}
