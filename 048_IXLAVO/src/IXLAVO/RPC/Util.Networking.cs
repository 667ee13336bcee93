/*
 * Helpers for RPC code: finding the session bound to the running task, releasing remote proxies
 * without failing on a lost connection, and turning objects into short log strings that do not
 * throw. GetSession and HasSession both read the context that RemoteSession sets up through
 * TaskContextStore.RunWithContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Logging;
using IXLAVO.RPC;
using IXLAVO.RPC.Protocol;
using IXLAVO.RPC.DynamicProxy;
using IXLAVO.Util;
using App.Networking;

namespace IXLAVO.RPC
{
    public static partial class Util
    {
        /// <summary>
        /// Throws NoRPCSessionException outside a session context; HasSession is the non-throwing
        /// check.
        /// </summary>
        public static ISession GetSession()
        {
            var result = TaskContextStore.GetCurrentContext();

            if (result == null)
                throw new NoRPCSessionException();

            return result;
        }

        public static bool HasSession()
        {
            return TaskContextStore.GetCurrentContext() != null;
        }

        /// <summary>
        /// Objects that are not proxies are ignored, and a lost connection during release is
        /// swallowed, so cleanup code can call this unconditionally.
        /// </summary>
        public static void ReleaseRemoteObject(object o)
        {

            try
            {
                if (o is BaseProxyType)
                    (o as BaseProxyType).Release();
            }
            catch (NoRPCConnectionException)
            {

            }

        }

        /// <summary>
        /// Collections show their first generic argument: a List of int gives
        /// "List`1&lt;Int32&gt;", while a string, which is enumerable but not generic, gives
        /// "String&lt;&gt;". Types whose compiler-made names contain "&lt;&gt;" are shown as
        /// "Anonymous object".
        /// </summary>
        internal static string DescribeObject(object value)
        {
            if (value == null)
                return "null";

            try
            {
                var enumerable = value as System.Collections.IEnumerable;

                if (enumerable != null)
                    return $"{enumerable.GetType().Name}<{enumerable.GetType().GetGenericArguments().FirstOrDefault()?.Name}>";

                else if (value.GetType().Name.Contains("<>"))
                    return "Anonymous object";
                else
                    return value.GetType().Name;
            }
            catch (Exception)
            {
                return value.GetType().Name;
            }
        }

        /// <summary>
        /// Falls back to DescribeObject when ToString throws, so logging never fails on a faulty
        /// override.
        /// </summary>
        internal static string SafeToString(object value)
        {
            if (value == null)
                return "null";

            try
            {
                return value.ToString();
            }
            catch (Exception)
            {
                return DescribeObject(value);
            }
        }


    }
}
