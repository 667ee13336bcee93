/*
 * Records the name of a file in a context object, with descriptors exposing that filename and the
 * two inherited timestamps.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("DUIM Context")]
    public class DUIMContext : ContextBase
    {
        /// <summary>
        /// Passes no user to the base, since the parameterless ContextBase constructor runs; the
        /// filename is stored as given, null included.
        /// </summary>
        public DUIMContext(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; set; }

        /// <summary>
        /// A new list is returned on each call, holding three descriptors in the order filename,
        /// local time, UTC time.
        /// </summary>
        public static List<System.ComponentModel.PropertyDescriptor> GetPropertyDescriptors()
        {
            var l = new List<System.ComponentModel.PropertyDescriptor>();

            l.Add(
                new DynamicPropertyDescriptor(nameof(Filename), typeof(string),
                    new Attribute[] {new IRDisplayNameAttribute("Filename")}));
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
