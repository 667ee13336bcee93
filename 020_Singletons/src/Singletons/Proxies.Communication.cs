using System;
using System.Collections.Generic;
using System.IO;
using IXLAVO.Integriti.Common.Communication.Interfaces;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>Call proxy: sets a warning's Priority.</summary>
    internal static class StaticHolder080
    {
        internal static void Invoke(SystemWarning warning, WarningPriority priority) => warning.Priority = priority;
        internal static void Get(SystemWarning warning, WarningPriority priority) => warning.Priority = priority;
    }

    /// <summary>Call proxy: sets a warning's Details (the list of weakened settings; the service name goes to Text).</summary>
    internal static class InstanceHolder1352
    {
        internal static void Invoke(SystemWarning warning, string details) => warning.Details = details;
        internal static void Get(SystemWarning warning, string details) => warning.Details = details;
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(SystemWarning warning, string details) => warning.Details = details;
    }

    /// <summary>Call proxy: WebInterfaceServiceSettings.DisableSessionProtection (true is a weakened setting).</summary>
    internal static class SharedHolder023
    {
        internal static bool Get(WebInterfaceServiceSettings settings) => settings.DisableSessionProtection;
    }

    /// <summary>Call proxy: WebInterfaceServiceSettings.UseHTTPS (false is a weakened setting).</summary>
    internal static class MarkerFa
    {
        internal static bool Get(WebInterfaceServiceSettings settings) => settings.UseHTTPS;
    }

    /// <summary>Call proxy: a new empty list of strings.</summary>
    internal static class InstanceHolder0205
    {
        internal static List<string> Create() => new List<string>();
        internal static List<string> Call() => new List<string>();
    }

    /// <summary>Call proxy: List&lt;string&gt;.Add.</summary>
    internal static class SingletonHolder0964
    {
        internal static void Invoke(List<string> list, string item) => list.Add(item);
    }

    /// <summary>Call proxy: RestApiServiceSettings.UseSecurity (false is a weakened setting).</summary>
    internal static class SingletonHolder02511
    {
        internal static bool Invoke(RestApiServiceSettings settings) => settings.UseSecurity;
    }

    /// <summary>Call proxy: RestApiServiceSettings.SecurityType.</summary>
    internal static class SharedInstanceHolderAZ
    {
        internal static RestApiSecurityTypeOpt Invoke(RestApiServiceSettings settings) => settings.SecurityType;
    }

    /// <summary>Call proxy: a new SystemSecurityWarning of a warning type.</summary>
    internal static class InstanceHolder1402
    {
        internal static SystemSecurityWarning Create(WarningType type) => new SystemSecurityWarning(type);
    }

    /// <summary>Call proxy: Delegate.Combine (adds a handler to a delegate field).</summary>
    internal static class Singleton012
    {
        internal static Delegate Invoke(Delegate a, Delegate b) => Delegate.Combine(a, b);
    }

    /// <summary>Call proxy: Delegate.Remove (takes a handler off a delegate field).</summary>
    internal static class ValueHolder108
    {
        internal static Delegate Invoke(Delegate source, Delegate value) => Delegate.Remove(source, value);
    }

    /// <summary>Call proxy: the connection settings of a review sender.</summary>
    internal static class SharedInstanceHolderE
    {
        internal static CommunicationServiceConnectionSettings Get(ReviewSenderServiceSettings settings) => settings.ConnectionSettings;
    }

    /// <summary>Call proxy: CommunicationServiceConnectionSettings.ConnectionType.</summary>
    internal static class InstanceHolder07810
    {
        internal static EConnectionType Get(CommunicationServiceConnectionSettings settings) => settings.ConnectionType;
    }

    /// <summary>Call proxy: ConnectionEventArgs.ConnectionHandler.</summary>
    internal static class SharedHolder1192
    {
        internal static SecureConnectionBase Get(ConnectionEventArgs e) => e.ConnectionHandler;
    }

    /// <summary>Call proxy: ConnectionEventArgs.Stream.</summary>
    internal static class SingletonHolder10816
    {
        internal static Stream Get(ConnectionEventArgs e) => e.Stream;
    }

    /// <summary>Call proxy: the remote end of a connection (SecureConnectionBase.RemoteEndName).</summary>
    internal static class EndpointHolder
    {
        internal static string Get(SecureConnectionBase connection) => connection.RemoteEndName;
    }

    /// <summary>Call proxy: ReviewSenderWorker.Settings.</summary>
    internal static class SingletonHolder302
    {
        internal static ReviewSenderServiceSettings Get(ReviewSenderWorker worker) => worker.Settings;
    }

    /// <summary>Call proxy: ErrorEventArgs.Exception.</summary>
    internal static class TokenHolder015
    {
        internal static Exception Get(ErrorEventArgs e) => e.Exception;
    }

    /// <summary>Call proxy: ErrorEventArgs.Message.</summary>
    internal static class SharedHolder1052
    {
        internal static string Get(ErrorEventArgs e) => e.Message;
    }

    /// <summary>Call proxy: EventArgs&lt;T&gt;.Data.</summary>
    internal static class SentinelHolder134
    {
        internal static T Get<T>(IXLAVO.Util.EventArgs<T> e) => e.Data;
    }

    /// <summary>Call proxy: an exception's message (the callers do not pin down message or full text).</summary>
    internal static class InstanceHolder04210
    {
        internal static string Get(Exception ex) => ex.Message;
        internal static string Call(Exception ex) => ex.Message;
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(Exception ex) => ex.Message;
    }
}
