using System;
using System.Reflection;

// Call proxies that stand for one framework call (texts, reflection, types).
namespace Holders
{
    internal static class ProtectedSingleton095 { internal static int Invoke(string text, string value) => text.IndexOf(value); }
    internal static class StaticSelfHolder139 { internal static int Invoke(string text) => text.Length; }
    internal static class SingletonHolder0853 { internal static string Invoke(string text, int startIndex, int length) => text.Substring(startIndex, length); }
    internal static class SingletonHolder0023 { internal static string Invoke(string text, int startIndex) => text.Substring(startIndex); }
    internal static class StaticHolder046 { internal static uint Call(string text) => Convert.ToUInt32(text, 16); }
    internal static class StaticHolder099 { internal static FieldInfo[] Invoke(Type type, BindingFlags flags) => type.GetFields(flags); }
    internal static class Sentinel1404 { internal static Type Call(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle); internal static Type Invoke(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle); }
    internal static class SelfHolder011 { internal static string Invoke(MemberInfo member) => member.Name; }
    internal static class InstanceHolder0106 { internal static bool Invoke(string text, string value) => text.StartsWith(value); }
    internal static class InstanceHolder0747 { internal static object Invoke(FieldInfo field, object target) => field.GetValue(target); }
    internal static class InstanceHolder11311 { internal static bool Call(Type left, Type right) => left == right; internal static bool Invoke(Type left, Type right) => left == right; }
    internal static class SingletonHolder8 { internal static Type Invoke(object o) => o.GetType(); internal static Type Call(object o) => o.GetType(); }
    internal static class InstanceHolder1444 { internal static string Call(string a, string b, string c, string d) => string.Concat(a, b, c, d); }
    internal static class InstanceHolder0847 { internal static string Call(string[] values) => string.Concat(values); }
}
