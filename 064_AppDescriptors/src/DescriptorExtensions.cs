using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace App.Schematics
{
    public static class DescriptorExtensions
    {
        /// <summary>Every property descriptor of the type, including those its type description provider adds (custom fields).</summary>
        public static IEnumerable<PropertyDescriptor> GetAllProperties(this Type type)
        {
            return TypeDescriptor.GetProperties(type).Cast<PropertyDescriptor>();
        }

        /// <summary>The base types of the type, nearest first (object last).</summary>
        public static IEnumerable<Type> GetAncestors(this Type type)
        {
            for (Type t = type.BaseType; t != null; t = t.BaseType)
                yield return t;
        }

        /// <summary>
        /// The column width the property asks for; no attribute in the system sets one, so this is
        /// 0, which leaves the column at its automatic width.
        /// </summary>
        public static int GetColumnWidth(this PropertyDescriptor property)
        {
            return 0;
        }
    }
}
