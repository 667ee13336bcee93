/*
 * Marker attribute, allowed once per property, carrying no data.
 */
using System;

namespace IXLAVO.Util
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DoNotDuplicateAttribute : Attribute
    {
    }
}
