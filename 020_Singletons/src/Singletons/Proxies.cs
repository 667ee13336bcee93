using System;
using System.Collections.Generic;
using IXLAVO.Logging;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    /// <summary>Call proxy: the filter a query's QParams carries (DeferredPagedQuery, DeferredUntypedPagedQuery).</summary>
    internal static class DefaultHolder009
    {
        internal static FilterExpression Invoke(QParams qParams) => qParams.Filter;
    }

    /// <summary>Call proxy: Type.GetTypeFromHandle (every caller passes typeof(X).TypeHandle).</summary>
    internal static class InstanceHolder1017
    {
        internal static Type Invoke(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        internal static Type Call(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        internal static Type InvokeStatic(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        internal static Type GetValue(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        internal static Type FromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        internal static Type c6d42727a81d8ac7743b18d76d716f596(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
    }

    /// <summary>Call proxy: Type.IsAssignableFrom (the first type is a base of, or equal to, the second).</summary>
    internal static class StateHolder071
    {
        internal static bool Invoke(Type baseType, Type type) => baseType.IsAssignableFrom(type);
        internal static bool Call(Type baseType, Type type) => baseType.IsAssignableFrom(type);
        internal static bool IsAssignable(Type baseType, Type type) => baseType.IsAssignableFrom(type);
        internal static bool Matches(Type baseType, Type type) => baseType.IsAssignableFrom(type);
        internal static bool AreEqual(Type baseType, Type type) => baseType.IsAssignableFrom(type);
        internal static bool cb0e0a2ef5edde80d05008e5d2bce0aad(Type baseType, Type type) => baseType.IsAssignableFrom(type);
    }

    /// <summary>Call proxy: Log.WriteNamed (level, filter key, message format, arguments).</summary>
    internal static class SingletonHolder12811
    {
        internal static void Invoke(LogLevel level, string filterKey, string message, object[] args) => IXLAVO.Logging.Log.WriteNamed(level, filterKey, message, args);
        internal static void Log(LogLevel level, string filterKey, string message, object[] args) => IXLAVO.Logging.Log.WriteNamed(level, filterKey, message, args);
    }

    /// <summary>Call proxy: string.Format(string, object[]).</summary>
    internal static class SingletonHolder14010
    {
        internal static string Invoke(string format, params object[] args) => string.Format(format, args);
        internal static string Call(string format, params object[] args) => string.Format(format, args);
        internal static string Create(string format, params object[] args) => string.Format(format, args);
        internal static string Execute(string format, params object[] args) => string.Format(format, args);
        internal static string Format(string format, params object[] args) => string.Format(format, args);
        internal static string Get(string format, params object[] args) => string.Format(format, args);
        internal static string c6d42727a81d8ac7743b18d76d716f596(string format, params object[] args) => string.Format(format, args);
    }

    /// <summary>Call proxy: string.Concat(string[]).</summary>
    internal static class ValueHolder84
    {
        internal static string Invoke(string[] values) => string.Concat(values);
        internal static string Call(string[] values) => string.Concat(values);
    }

    /// <summary>Call proxy: string.Concat of two strings.</summary>
    internal static class SingletonHolder24
    {
        internal static string Invoke(string a, string b) => string.Concat(a, b);
        internal static string Call(string a, string b) => string.Concat(a, b);
        internal static string Concat(string a, string b) => string.Concat(a, b);
        internal static string c6d42727a81d8ac7743b18d76d716f596(string a, string b) => string.Concat(a, b);
    }

    /// <summary>Call proxy: string.Concat of three strings.</summary>
    internal static class TokenHolder084
    {
        internal static string Invoke(string a, string b, string c) => string.Concat(a, b, c);
        internal static string Call(string a, string b, string c) => string.Concat(a, b, c);
        internal static string Concat(string a, string b, string c) => string.Concat(a, b, c);
    }

    /// <summary>Call proxy: string.Concat of four strings.</summary>
    internal static class InstanceHolder13010
    {
        internal static string Invoke(string a, string b, string c, string d) => string.Concat(a, b, c, d);
        internal static string Concat(string a, string b, string c, string d) => string.Concat(a, b, c, d);
        internal static string InvokeStatic(string a, string b, string c, string d) => string.Concat(a, b, c, d);
    }

    /// <summary>Call proxy: string.Join over a sequence of strings.</summary>
    internal static class SingletonHolder0947
    {
        internal static string Invoke(string separator, IEnumerable<string> values) => string.Join(separator, values);
        internal static string Call(string separator, IEnumerable<string> values) => string.Join(separator, values);
        internal static string Create(string separator, IEnumerable<string> values) => string.Join(separator, values);
    }

    /// <summary>Call proxy: an exception made from a message (callers only throw it; the exception type is not pinned down).</summary>
    internal static class InstanceHolder1339
    {
        internal static Exception Invoke(string message) => new Exception(message);
        internal static Exception Call(string message) => new Exception(message);
        internal static Exception Create(string message) => new Exception(message);
        internal static Exception CreateException(string message) => new Exception(message);
        internal static Exception Execute(string message) => new Exception(message);
    }

    /// <summary>Call proxy: object.ToString (the text of a user, card, group or schedule in log and review messages).</summary>
    internal static class InstanceHolder097
    {
        internal static string Invoke(object value) => value.ToString();
        internal static string Call(object value) => value.ToString();
        internal static string Describe(object value) => value.ToString();
        internal static string GetName(object value) => value.ToString();
    }

    /// <summary>Call proxy: ISession.Save (a new or changed record).</summary>
    internal static class DefaultHolder059
    {
        internal static void Invoke(IXLAVO.ORM.ISession session, object entity) => session.Save(entity);
        internal static void Call(IXLAVO.ORM.ISession session, object entity) => session.Save(entity);
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IXLAVO.ORM.ISession session, object entity) => session.Save(entity);
    }

    /// <summary>Call proxy: ISessionProvider.GetSession (a session of the server's database manager).</summary>
    internal static class InstanceHolder0618
    {
        internal static IXLAVO.ORM.ISession Invoke(IXLAVO.ORM.ISessionProvider provider) => provider.GetSession();
        internal static IXLAVO.ORM.ISession Call(IXLAVO.ORM.ISessionProvider provider) => provider.GetSession();
        internal static IXLAVO.ORM.ISession OpenSession(IXLAVO.ORM.ISessionProvider provider) => provider.GetSession();
        internal static IXLAVO.ORM.ISession cb0e0a2ef5edde80d05008e5d2bce0aad(IXLAVO.ORM.ISessionProvider provider) => provider.GetSession();
    }

    /// <summary>Call proxy: NameValueCollection's indexer (the value of one query key).</summary>
    internal static class TokenHolder083
    {
        internal static string Invoke(System.Collections.Specialized.NameValueCollection values, string key) => values[key];
    }

    /// <summary>Call proxy: NameValueCollection.AllKeys (the query keys).</summary>
    internal static class TokenHolder035
    {
        internal static string[] Invoke(System.Collections.Specialized.NameValueCollection values) => values.AllKeys;
    }

    /// <summary>Call proxy: Convert.ToInt32(bool) (AreaSnapshot stores each flag as an int).</summary>
    internal static class InstanceHolder33
    {
        internal static int Invoke(bool value) => Convert.ToInt32(value);
    }

    /// <summary>Call proxy: Card.CardType, the card's template.</summary>
    internal static class SingletonHolder1198
    {
        internal static IXLAVO.Integriti.DbObjects.CardTemplate GetTemplate(IXLAVO.Integriti.DbObjects.Card card) => card.CardType;
        internal static IXLAVO.Integriti.DbObjects.CardTemplate GetCardTemplate(IXLAVO.Integriti.DbObjects.Card card) => card.CardType;
    }

    /// <summary>Call proxy: AreaState.State.</summary>
    internal static class Holder0922
    {
        internal static IXLAVO.Integriti.DbObjects.AreaState.AState Call(IXLAVO.Integriti.DbObjects.AreaState state) => state.State;
    }

    /// <summary>Call proxy: List&lt;ServerType&gt;.Contains.</summary>
    internal static class Sentinel57
    {
        internal static bool Contains(List<IXLAVO.Integriti.DbObjects.ServerType> list, IXLAVO.Integriti.DbObjects.ServerType value) => list.Contains(value);
    }

    /// <summary>Call proxy: ServerInstance.ServerType.</summary>
    internal static class InstanceHolder803
    {
        internal static IXLAVO.Integriti.DbObjects.ServerType GetServerType(IXLAVO.Integriti.DbObjects.ServerInstance server) => server.ServerType;
        internal static IXLAVO.Integriti.DbObjects.ServerType cb0e0a2ef5edde80d05008e5d2bce0aad(IXLAVO.Integriti.DbObjects.ServerInstance server) => server.ServerType;
    }

}
