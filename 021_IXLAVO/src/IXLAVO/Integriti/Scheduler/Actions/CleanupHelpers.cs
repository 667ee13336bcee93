using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// One CSV line from its cells: cells holding a comma, quote or line break are quoted, quotes doubled.
    /// </summary>
    internal static class CsvHelper
    {
        public static string ToCsvLine(IEnumerable<string> cells)
        {
            return string.Join(",", cells.Select(c => c == null ? "" : (c.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + c.Replace("\"", "\"\"") + "\"" : c)));
        }
    }

    /// <summary>
    /// Signs texts under a key: HMAC-SHA256 keyed by the key's bytes over the purpose and the text, as Base64.
    /// </summary>
    internal sealed class Encryptor
    {
        private readonly byte[] key;

        public Encryptor(Guid key)
        {
            this.key = key.ToByteArray();
        }

        /// <param name="entropy">Extra bytes mixed in after the text, when given.</param>
        public string Encrypt(string text, string purpose, byte[] entropy)
        {
            using (var hmac = new HMACSHA256(key))
            {
                var data = Encoding.UTF8.GetBytes(purpose + "\n" + text).Concat(entropy ?? new byte[0]).ToArray();
                return Convert.ToBase64String(hmac.ComputeHash(data));
            }
        }
    }

    internal static class CleanupExtensions
    {
        /// <summary>
        /// The cleanup kind as the summary names it: the value's description (e.g. "Purge").
        /// </summary>
        public static string ToBoundTypeString(this Enum value)
        {
            return EnumDescriptionTypeConverter.GetEnumDescription(value);
        }

        /// <summary>
        /// Runs the statement once for each value (its one parameter) and returns the rows affected in all.
        /// </summary>
        public static int ExecuteBatchedSql(this ISession session, string sql, IEnumerable values)
        {
            int count = 0;
            foreach (var value in values)
            {
                count += session.ExecuteNonQuery(sql, value);
            }
            return count;
        }
    }
}
