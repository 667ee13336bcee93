using System;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    internal static class EntityExtensions
    {
        /// <summary>
        /// Stamps the object's last-modified time with the current UTC time.
        /// </summary>
        internal static void MarkModified(this AbstractIntegritiObject entity)
        {
            entity.ModifiedDate = DateTime.UtcNow;
        }

        /// <summary>
        /// The progress text as shown to the operator.
        /// </summary>
        internal static string FormatHumanR(this string text)
        {
            return text;
        }
    }
}
