namespace Singletons
{
    using System;
    using System.Reflection;
    using IXLAVO.ORM;

    // Call proxies of AssemblyLocator and EntityCache<T> (EntityCache.cs); each hides one call.

    /// <summary>Call proxy: Assembly.GetAssembly (the assembly a type is defined in).</summary>
    internal static class SingletonHolder194 { internal static Assembly GetAssembly(Type type) => Assembly.GetAssembly(type); }

    /// <summary>Call proxy: the throttle delay of an entity cache, in seconds.</summary>
    internal static partial class Delay { internal static TimeSpan FromSeconds(double seconds) => TimeSpan.FromSeconds(seconds); }

    /// <summary>Call proxy: the messaging services of a session provider (ISessionProvider.MessagingServices).</summary>
    internal static class InstanceHolder0679 { internal static IMessagingServices GetMessageSource(ISessionProvider provider) => provider.MessagingServices; }

    /// <summary>Call proxy: a new session from a session provider (ISessionProvider.GetSession).</summary>
    internal static partial class SessionFactory { internal static ISession OpenSession(ISessionProvider provider) => provider.GetSession(); }
}
