/*
 * Resolves the element type of a sequence type by searching for a closed IEnumerable<T> it
 * implements. Arrays use their element type, generic types try each of their type arguments, and
 * then each interface and the base class chain are searched recursively. ResolveElementType
 * returns the input type when nothing matches, so string and non-sequence types map to themselves.
 */
using System;
using System.Collections.Generic;

namespace App.Persistence
{
    internal static class EnumerableTypeHelper
    {
        /// <summary>
        /// Gets the element type.
        /// </summary>
        /// <param name="seqType">Type of the seq.</param>
        internal static Type ResolveElementType(Type seqType)
        {
            // For List<int> this finds IEnumerable<int> and yields int; for int[] it also yields
            // int.
            Type ienum = EnumerableTypeHelper.FindIEnumerable(seqType);
            if (ienum == null) return seqType;
            return ienum.GetGenericArguments()[0];
        }

        /// <summary>
        /// Finds the IEnumerable.
        /// </summary>
        /// <param name="seqType">Type of the seq.</param>
        private static Type FindIEnumerable(Type seqType)
        {
            // String is excluded so it is treated as a scalar instead of a sequence of char; null
            // ends the recursion.
            if (seqType == null || seqType == typeof(string))
                return null;
            if (seqType.IsArray)
                return typeof(IEnumerable<>).MakeGenericType(seqType.GetElementType());
            if (seqType.IsGenericType)
            {
                foreach (Type arg in seqType.GetGenericArguments())
                {
                    Type ienum = typeof(IEnumerable<>).MakeGenericType(arg);
                    if (ienum.IsAssignableFrom(seqType))
                    {
                        return ienum;
                    }
                }
            }
            Type[] ifaces = seqType.GetInterfaces();
            if (ifaces != null && ifaces.Length > 0)
            {
                foreach (Type iface in ifaces)
                {
                    // The first interface that yields a match wins, in the order GetInterfaces
                    // returns them.
                    Type ienum = FindIEnumerable(iface);
                    if (ienum != null) return ienum;
                }
            }
            // Stopping at object skips a useless last step; interface types have a null BaseType
            // and end here.
            if (seqType.BaseType != null && seqType.BaseType != typeof(object))
            {
                return FindIEnumerable(seqType.BaseType);
            }
            return null;
        }
    }
}
