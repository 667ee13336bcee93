using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using System.Threading;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.SchemaManager;
using IXLAVO.Util;

namespace Singletons
{
    // Call proxies of IntegritiSchemaManager, DomainScriptUpdater and HeartBeatMonitor; each makes the one call its callers show.

    internal static class SingletonHolder12311 { internal static SchemaInfoBase Invoke(int databaseVersion, string description, Version productVersion) => new IXLAVO.Integriti.DbObjects.SchemaInfo(databaseVersion, description, productVersion); }
    internal static class ComponentSlot041 { internal static Version Call(AssemblyName name) => name.Version; }
    internal static class SingletonHolder13118 { internal static AssemblyName Call(Assembly assembly) => assembly.GetName(); }
    internal static class SingletonHolder11314 { internal static Assembly Call(Type type) => type.Assembly; }
    /// <summary>Call proxy: the ORM configuration of the domain model over a driver configuration (as 015's and 037's subclasses make it).</summary>
    internal static class InstanceHolder024 { internal static ORMConfiguration Invoke(DriverConfiguration configuration) => IXLAVO.Integriti.DbObjects.ORMConfigFactory.Create(configuration); }
    internal static class InstanceHolder12913 { internal static DriverConfiguration Invoke(AbstractSchemaManager manager) => manager.DriverConfig; }
    internal static partial class Holder0812 { internal static DriverConfiguration Call(DriverConfiguration configuration) => configuration; }
    internal static class ConnectionHolder { internal static DbConnection Call(DriverConfiguration configuration) => configuration.Helper.GetConnection(); }
    internal static partial class ComponentSlot011 { internal static void Call(DbConnection connection) => connection.Open(); }
    internal static class InstanceHolder0597 { internal static List<DriverConfiguration.SqlScriptID> Invoke() => new List<DriverConfiguration.SqlScriptID>(); }
    internal static class SharedHolder134 { internal static void Call(List<DriverConfiguration.SqlScriptID> scripts, DriverConfiguration.SqlScriptID script) => scripts.Add(script); }
    internal static class SingletonHolder08811 { internal static DriverConfiguration.SqlScriptID Invoke(string script, DriverConfiguration.ProvideType provider) => new DriverConfiguration.SqlScriptID(script, provider); }
    internal static class SharedHolder1113 { internal static List<string> Call(DriverConfiguration configuration, List<DriverConfiguration.SqlScriptID> scripts) => configuration.Helper.GetUpdateScripts(scripts); }
    internal static partial class Holder0473 { internal static List<string>.Enumerator Call(List<string> list) => list.GetEnumerator(); }
    internal static partial class InstanceHolder1239 { internal static bool Invoke(ref List<string>.Enumerator e) => e.MoveNext(); }
    internal static partial class SingletonHolder03911 { internal static string Invoke(ref List<string>.Enumerator e) => e.Current; }
    internal static class InstanceHolder1179 { internal static void Invoke(AbstractSchemaManager manager, string script, DbConnection connection, DbTransaction transaction) => manager.ExecuteScript(script, connection, transaction); }
    /// <summary>Call proxy: "configures the driver" before the schema manager hands out its database manager; the callers do not pin it down: the configuration's driver is released so it is made afresh.</summary>
    internal static class SingletonHolder1412 { internal static void Call(DriverConfiguration configuration) => configuration.ReleaseDriver(); }
    /// <summary>Call proxy: the configuration set to the database name the script updater is given; the callers do not pin it down further.</summary>
    internal static class SingletonHolder0649 { internal static void Call(DriverConfiguration configuration, string catalog) => configuration.SetInitialCatalog(catalog); }
    internal static partial class ValueHolder104 { internal static string Call(DriverConfiguration configuration) => configuration.GetInitialCatalog(); }

    internal static class SelfInstanceHolder032 { internal static NonReEntrantTimer Invoke(TimerCallback callback, string name, object state, int period) => new NonReEntrantTimer(callback, name, state, period); }
    internal static class StateHolder105 { internal static double Invoke(ref TimeSpan span) => span.TotalMilliseconds; }
    internal static class StaticHolder042 { internal static void Call(NonReEntrantTimer timer) => timer.Dispose(); }
    internal static class SingletonHolder886 { internal static DateTime? Call(HeartBeatMessage message) => message.SentTime; }
    internal static class SingletonHolder6 { internal static bool Invoke(ref DateTime? value) => value.HasValue; }
    internal static partial class SingletonHolder0424 { internal static DateTime Invoke(ref DateTime? value) => value.Value; }
    internal static class InstanceHolder944 { internal static double Invoke(ref TimeSpan span) => span.TotalSeconds; }
    internal static class SingletonHolder11115 { internal static string Call(HeartBeatMessage message) => message.Sender; }
    internal static class SingletonHolder0493 { internal static string Invoke(TimeSpan span) => span.ToString(); }
}
