/*
 * Provides a context with no data of its own beyond what ContextBase holds.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Context")]
    public class GenericContext : ContextBase
    {
        public GenericContext() : base()
        { }

        /// <summary>
        /// Returns a new list with only the two inherited timestamp descriptors, local first then
        /// UTC, so only the time members are described.
        /// </summary>
        public static List<System.ComponentModel.PropertyDescriptor> GetPropertyDescriptors()
        {
            var l = new List<System.ComponentModel.PropertyDescriptor>();

            l.Add(
                new DynamicPropertyDescriptor(nameof(LocalDateTime), typeof(DateTimeOffset),
                    new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(UtcDateTime), typeof(DateTimeOffset),
                    new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") }));

            return l;
        }
    }
}
