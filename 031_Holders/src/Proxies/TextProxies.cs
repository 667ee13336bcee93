using System;
using System.Collections.Generic;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

// Call proxies for texts, logging and small framework calls: each stands for the one call its callers make.
namespace Holders
{
    internal static class EmberJunction
    {
        internal static string Translate(string text) => TS.Translate(text);
        internal static string Invoke(string text) => TS.Translate(text);
        internal static string Apply(string text) => TS.Translate(text);
        internal static string Call(string text) => TS.Translate(text);
    }
    internal static class Language { internal static string Translate(string text) => TS.Translate(text); }
    internal static class Localization { internal static string Translate(string text) => TS.Translate(text); }
    internal static class SelfHolder108
    {
        internal static string Call(string format, object arg0) => string.Format(format, arg0);
        internal static string Invoke(string format, object arg0) => string.Format(format, arg0);
    }
    internal static class InstanceHolder0994
    {
        internal static string Invoke(string format, params object[] args) => string.Format(format, args);
        internal static string Apply(string format, params object[] args) => string.Format(format, args);
    }
    internal static class SingletonHolder1010
    {
        internal static string Invoke(string format, params object[] args) => string.Format(format, args);
        internal static string Apply(string format, params object[] args) => string.Format(format, args);
        internal static string InvokeStatic(string format, params object[] args) => string.Format(format, args);
    }
    internal static class ExceptionMessageFactory
    {
        internal static string Apply(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
        internal static string Format(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
        internal static string InvokeStatic(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
    }
    internal static class Sentinel1062
    {
        internal static string Call(ref int number) => number.ToString();
        internal static string Apply(ref int number) => number.ToString();
    }
    internal static class SingletonHolder0342
    {
        internal static string Call(string a, string b) => string.Concat(a, b);
        internal static string Apply(string a, string b) => string.Concat(a, b);
    }
    internal static class StaticHolder0183
    {
        internal static long Invoke(long a, long b) => Math.Min(a, b);
        internal static long Apply(long a, long b) => Math.Min(a, b);
    }
    internal static class SingletonHolder993 { internal static void Invoke(List<DBObject> objects, DBObject item) => objects.Add(item); }
    internal static class Logger
    {
        internal static void Log(LogLevel level, string message) => IXLAVO.Logging.Log.Write(level, message);
        internal static void Log(LogLevel level, Exception exception, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exception, message, args);
    }
    internal static class MicroLogger { internal static void Log(LogLevel level, Exception exception, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exception, message, args); }
    internal static class InstanceHolder128 { internal static void Invoke(LogLevel level, string format, params object[] args) => Log.Write(level, format, args); }
}
