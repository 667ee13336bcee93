using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity;

// Call proxies of this assembly (ResourceDecryptor, DoorQueries, EmbeddedAssemblyLoader,
// RemotePersistenceContext, QueryBase and the forms): each stands for the one call its callers make.
namespace Singletons
{
    // Locking and buffers (ResourceDecryptor).
    internal static class SingletonHolder125 { internal static object Invoke() => new object(); }
    internal static class Holder0492 { internal static void Invoke(object o) => Monitor.Enter(o); }
    internal static class ProgressMarker116 { internal static void Invoke(object o) => Monitor.Exit(o); }
    internal static class Holder132 { internal static MemoryStream Invoke(int capacity) => new MemoryStream(capacity); }

    // Assembly names and public key token.
    internal static class SingletonHolder1112 { internal static Assembly Invoke() => Assembly.GetExecutingAssembly(); }
    internal static class SingletonHolder312
    {
        internal static string InvokeOn(Assembly a) => a.FullName;
        internal static string Call(Assembly a) => a.FullName;
    }
    internal static class InstanceHolder048
    {
        internal static int InvokeOn(string s, char c) => s.IndexOf(c);
        internal static int Call(string s, char c) => s.IndexOf(c);
    }
    internal static class InstanceHolder037
    {
        internal static string InvokeOn(string s, int start, int length) => s.Substring(start, length);
        internal static string Call(string s, int start, int length) => s.Substring(start, length);
    }
    internal static class ProgressMarker031 { internal static int InvokeOn(string s, string value) => s.IndexOf(value); }
    internal static class SingletonHolder004 { internal static char InvokeOn(string s, int index) => s[index]; }
    internal static class Holder0062 { internal static long Invoke(string s, System.Globalization.NumberStyles style) => long.Parse(s, style); }
    internal static class Holder0202 { internal static byte[] Invoke(long value) => BitConverter.GetBytes(value); }
    internal static class Holder0252 { internal static void Invoke(Array array) => Array.Reverse(array); }
    internal static class InstanceHolder1192 { internal static string Invoke(string s, char oldChar, char newChar) => s.Replace(oldChar, newChar); }

    // Streams.
    internal static class InstanceHolder0362 { internal static int InvokeOn(Stream s) => s.ReadByte(); }
    internal static class SingletonHolder37 { internal static int InvokeOn(Stream s, byte[] buffer, int offset, int count) => s.Read(buffer, offset, count); }
    internal static class InstanceHolder0632 { internal static long InvokeOn(Stream s) => s.Length; }
    internal static class OnyxCatalog { internal static long InvokeOn(Stream s) => s.Position; }
    internal static class Holder109 { internal static void InvokeOn(Stream s, long position) => s.Position = position; }
    internal static class ProgressMarker042 { internal static void InvokeOn(MemoryStream s, int capacity) => s.Capacity = capacity; }
    internal static class Holder0752 { internal static void InvokeOn(Stream s, byte[] buffer, int offset, int count) => s.Write(buffer, offset, count); }
    internal static class Holder031 { internal static byte[] InvokeOn(MemoryStream s) => s.ToArray(); }
    internal static class Holder1152 { internal static DeflateStream Invoke(Stream s, CompressionMode mode) => new DeflateStream(s, mode); }

    // DES.
    internal static class InstanceHolder082 { internal static DESCryptoServiceProvider Invoke() => new DESCryptoServiceProvider(); }
    internal static class Holder117 { internal static void InvokeOn(SymmetricAlgorithm a, byte[] iv) => a.IV = iv; }
    internal static class InstanceHolder0872 { internal static void InvokeOn(SymmetricAlgorithm a, byte[] key) => a.Key = key; }
    internal static class SingletonHolder026 { internal static ICryptoTransform InvokeOn(SymmetricAlgorithm a) => a.CreateDecryptor(); }
    internal static class IvoryCache { internal static int InvokeOn(ICryptoTransform t) => t.InputBlockSize; }
    internal static class InstanceHolder1112 { internal static int InvokeOn(ICryptoTransform t) => t.OutputBlockSize; }
    internal static class Holder0622 { internal static int InvokeOn(ICryptoTransform t, byte[] input, int inputOffset, int count, byte[] output, int outputOffset) => t.TransformBlock(input, inputOffset, count, output, outputOffset); }
    internal static class ProgressMarker025 { internal static byte[] InvokeOn(ICryptoTransform t, byte[] input, int offset, int count) => t.TransformFinalBlock(input, offset, count); }

    // Expression trees (DoorQueries) and enumeration.
    internal static class SingletonHolder009 { internal static Type Invoke(RuntimeTypeHandle h) => Type.GetTypeFromHandle(h); }
    internal static class SingletonHolder1162 { internal static MethodBase Invoke(RuntimeMethodHandle h) => MethodBase.GetMethodFromHandle(h); }
    internal static class SingletonHolder1082 { internal static ParameterExpression Invoke(Type type, string name) => Expression.Parameter(type, name); }
    internal static class SingletonHolder522 { internal static MemberExpression Invoke(Expression instance, MethodInfo getter) => Expression.Property(instance, getter); }
    internal static class SingletonHolder76 { internal static ConstantExpression Invoke(object value, Type type) => Expression.Constant(value, type); }
    internal static class SingletonHolder202 { internal static BinaryExpression Invoke(Expression left, Expression right) => Expression.Equal(left, right); }
    internal static class Holder1292 { internal static BinaryExpression Invoke(Expression left, Expression right) => Expression.OrElse(left, right); }
    internal static class SingletonHolder018 { internal static MethodCallExpression Invoke(Expression instance, MethodInfo method, Expression[] arguments) => Expression.Call(instance, method, arguments); }
    internal static class Holder106 { internal static IEnumerator<T> InvokeOn<T>(IEnumerable<T> e) => e.GetEnumerator(); }
    internal static class YarrowDepot { internal static bool InvokeOn(IEnumerator e) => e.MoveNext(); }
    internal static class GarnetVault { internal static T InvokeOn<T>(IEnumerator<T> e) => e.Current; }
    internal static class InstanceHolder044
    {
        internal static void InvokeOn(IDisposable d) => d.Dispose();
        internal static void Call(IDisposable d) => d.Dispose();
    }

    // Events and delegates.
    internal static class SingletonHolder94 { internal static Delegate Invoke(Delegate a, Delegate b) => Delegate.Combine(a, b); }
    internal static class InstanceHolder0312 { internal static Delegate Invoke(Delegate source, Delegate value) => Delegate.Remove(source, value); }
    internal static class Holder037 { internal static EventArgs Invoke() => EventArgs.Empty; }
    internal static class ProgressMarker137 { internal static void Call(EventHandler handler, object sender, EventArgs e) => handler(sender, e); }
    internal static class Holder110 { internal static bool Call<T>(Predicate<T> predicate, T value) => predicate(value); }

    // Assembly resolution (EmbeddedAssemblyLoader).
    internal static class ProgressMarker110 { internal static AppDomain Invoke() => AppDomain.CurrentDomain; }
    internal static class Holder1422 { internal static void Call(AppDomain d, ResolveEventHandler h) => d.ResourceResolve += h; }
    internal static class BirchHolder { internal static void Call(AppDomain d, ResolveEventHandler h) => d.AssemblyResolve += h; }
    internal static class ProgressMarker138 { internal static string Call(ResolveEventArgs args) => args.Name; }
    internal static class Holder1232 { internal static bool Call(string a, string b) => a == b; }
    internal static class Holder1212 { internal static bool Invoke(string a, string b) => a == b; }
    internal static class KestrelRegistry { internal static Assembly Invoke(string name) => Assembly.Load(name); }
    internal static class InstanceHolder012 { internal static Stream Call(Assembly a, string name) => a.GetManifestResourceStream(name); }
    internal static class SingletonHolder001 { internal static Assembly Invoke(byte[] rawAssembly) => Assembly.Load(rawAssembly); }
    internal static class SingletonHolder007 { internal static string[] Call(Assembly a) => a.GetManifestResourceNames(); }

    // Timed log and reference cache (RemotePersistenceContext).
    internal static class SingletonHolder14 { internal static AutoLog Invoke(LogLevel level, string format, params object[] args) => new AutoLog(level, format, args); }
    internal static class SingletonHolder432 { internal static void Call(AutoLog log, long ms) => log.IgnoreIfShorterThanMS(ms); }
    internal static class TundraCatalog { internal static void Call(AutoLog log, long ms) => log.WarningIfLongerThanMS(ms); }
    internal static class Holder1062 { internal static void Call(AutoLog log, string text) => log.AppendToMessage(text); }
    internal static class InstanceHolder102 { internal static Type Call(object o) => o.GetType(); }
    internal static class Holder1332 { internal static object Invoke(object entity) => ORMUtilities.GetEntityIdentity(entity); }
    internal static class InstanceHolder074 { internal static object Call(WeakReferenceCache cache, Type type, object id) => cache.Get(type, id); }
    internal static class InstanceHolder118 { internal static void Call(WeakReferenceCache cache, Type type, object id, object value) => cache.Store(type, id, value); }
    internal static class SingletonHolder252 { internal static void Invoke(object entity, IPersistenceContext context) => ORMUtilities.SetPersistenceContext(entity, context); }
    internal static class SingletonHolder104 { internal static bool Invoke(object entity) => ORMUtilities.IsStub(entity); }
    internal static class Holder136 { internal static int Call(ICollection c) => c.Count; }
    internal static class Holder0122 { internal static object Call(IList list, int index) => list[index]; }
    internal static class SingletonHolder100 { internal static void Call(IList list, int index, object value) => list[index] = value; }

    // Query parameters (QueryBase).
    internal static class InstanceHolder081 { internal static QParams Call(QParams p, FilterExpression filter) => p.Where(filter); }
    internal static class Holder051 { internal static QParams Call(QParams p, string property, SortOrder order) => p.OrderBy(property, order); }
    internal static class ProgressMarker104 { internal static QParams Call(QParams p, SortExpression sort) => p.OrderBy(sort); }
    internal static class SingletonHolder107 { internal static QParams Call(QParams p, string property, FilterExpression onCriteria, string alias) => p.Join(property, onCriteria, alias); }
    internal static class SingletonHolder752 { internal static QParams Call(QParams p, int count) => p.Top(count); }
    internal static class Holder0672 { internal static Exception Invoke() => new NotImplementedException(); }

    // Translated texts (forms).
    internal static class InstanceHolder014
    {
        internal static string Invoke(string text) => IXLAVO.Util.TS.Translate(text);
        internal static string Translate(string text) => IXLAVO.Util.TS.Translate(text);
    }
}
