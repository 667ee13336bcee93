/*
 * Produces exception-free text descriptions of arbitrary objects, both methods returning "<null>"
 * for null. SafeToString falls back to DescribeObjectType when ToString throws. DescribeObjectType
 * in turn falls back to the bare runtime type name if building its richer description throws.
 */
using System;
using System.Linq;
using System.Collections;
using IXLAVO.RPC.Server;
using IXLAVO.RPC.DynamicProxy;
using Support;

namespace IXLAVO.RPC {
    public static partial class Util {
        internal static string DescribeObjectType(object obj) {
            if(obj == null) {
                return "<null>";
            }
            try {
                var enumerable = obj as IEnumerable;
                if(enumerable != null) {
                    // For example, a List<Order> gives "Collection of Orders". A type without
                    // generic arguments, including string, gives "Collection of s".
                    return "Collection of " + enumerable.GetType().GetGenericArguments().FirstOrDefault()?.Name + "s";
                }
                if(obj.GetType().Name.Contains("<")) {
                    return "Some Anonymous Type";
                }
                return obj.GetType().Name;
            }
            catch(Exception) {
                return obj.GetType().Name;
            }
        }
        internal static string SafeToString(object obj) {
            if(obj == null) {
                return "<null>";
            }
            try {
                return obj.ToString();
            }
            catch(Exception) {
                return DescribeObjectType(obj);
            }
        }
    }
}
