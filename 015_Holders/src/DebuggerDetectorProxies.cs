using System;
using System.Diagnostics;
using System.Text;

// Call proxies of DebuggerDetector: each stands for the one call its callers make.
namespace Holders
{
    // The managed debugger check that runs first.
    internal static class SingletonHolder073 { internal static bool Invoke() => Debugger.IsAttached; }
    // Window class names compared with case ignored; zero means equal.
    internal static class SingletonHolder0754 { internal static int Invoke(string a, string b, bool ignoreCase) => string.Compare(a, b, ignoreCase); }
    internal static class Tern { internal static StringBuilder Invoke(int capacity) => new StringBuilder(capacity); }
    internal static class ProtectedSingletonHolder014 { internal static int InvokeVirtual(StringBuilder builder) => builder.Capacity; }
    internal static class AddressFormatter { internal static string InvokeVirtual(StringBuilder builder) => builder.ToString(); }
    // The exception thrown when a debugger is found.
    internal static class Holder0442 { internal static Exception Invoke(string message) => new Exception(message); }
    // The native entry points, called through their delegates.
    internal static class Holder0112 { internal static int InvokeVirtual(DebuggerDetector.IsDebuggerPresentProc proc) => proc(); }
    internal static class InstanceHolder1262 { internal static bool Invoke(IntPtr a, IntPtr b) => a != b; }
    internal static class Holder042 { internal static int InvokeVirtual(DebuggerDetector.CheckRemoteDebuggerPresentProc proc, IntPtr process, ref int debuggerPresent) => proc(process, ref debuggerPresent); }
    internal static class Holder0632 { internal static int InvokeVirtual(DebuggerDetector.EnumWindowsProc proc, DebuggerDetector.EnumWindowCallback callback, IntPtr lParam) => proc(callback, lParam); }
}
