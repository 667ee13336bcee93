namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Text;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Scheduler;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Driver;
    using Npgsql;
    using NpgsqlTypes;
    using ParameterObject = IXLAVO.ORM.Driver.PostgreSQL.ParameterManager.ParameterObject;

    // Call proxies of the PostgreSQL review driver (ReviewPostgreSqlDriver), each written from its
    // callers there: one call apiece.

    // --- the review's columns ---
    /// <summary>Call proxy: the review's ID.</summary>
    internal static class DualHolder134 { internal static Guid Invoke(Review r) => r.ID; internal static Guid GetId(Review r) => r.ID; }
    /// <summary>Call proxy: the review's UTC time generated (the review date its quarter is taken from).</summary>
    internal static class SingletonHolder802 { internal static DateTime Invoke(Review r) => r.UTCTimeGenerated; internal static DateTime GetValue(ReviewBase r) => r.UTCTimeGenerated; }
    /// <summary>Call proxy: sets the review's UTC time generated.</summary>
    internal static class StateHolder137 { internal static void Invoke(Review r, DateTime value) => r.UTCTimeGenerated = value; }
    /// <summary>Call proxy: the review's local time generated.</summary>
    internal static class InstanceHolder0672 { internal static DateTime Invoke(Review r) => r.LocalTimeGenerated; internal static DateTime GetValue(ReviewBase r) => r.LocalTimeGenerated; }
    /// <summary>Call proxy: sets the review's local time generated.</summary>
    internal static class SingletonHolder946 { internal static void Invoke(Review r, DateTime value) => r.LocalTimeGenerated = value; }
    /// <summary>Call proxy: the time the review was added.</summary>
    internal static class InstanceHolder0908 { internal static DateTime Invoke(Review r) => r.UTCTimeInserted; internal static DateTime GetValue(ReviewBase r) => r.UTCTimeInserted; }
    /// <summary>Call proxy: the review's text.</summary>
    internal static class SingletonHolder1109 { internal static string Invoke(Review r) => r.Text; }
    /// <summary>Call proxy: the review's controller.</summary>
    internal static class SingletonHolder0526 { internal static int Invoke(Review r) => r.Controller_ID; }
    /// <summary>Call proxy: the review's source name.</summary>
    internal static class Singleton011 { internal static string Invoke(Review r) => r.SourceName; }
    /// <summary>Call proxy: the review's record number.</summary>
    internal static class SingletonHolder13010 { internal static long Invoke(Review r) => r.Record; }
    /// <summary>Call proxy: the review's transition.</summary>
    internal static class HashCalculator { internal static Review.Transitions Invoke(Review r) => r.Transition; }
    /// <summary>Call proxy: the review's transition as the number bound to a statement.</summary>
    internal static class InstanceHolder0742 { internal static DateTimeOffset Invoke(Review r) => r.GeneratedDateTimeOffset; }
    /// <summary>Call proxy: the review's priority.</summary>
    internal static class InstanceHolder005 { internal static Review.Priorities Invoke(Review r) => r.Priority; }
    /// <summary>Call proxy: the review's level.</summary>
    internal static class SelfInstanceHolder064 { internal static Review.Levels Invoke(Review r) => r.Level; }
    /// <summary>Call proxy: the review's classification.</summary>
    internal static class InstanceHolder0089 { internal static Review.ClassificationFlags Invoke(Review r) => r.Classification; }
    /// <summary>Call proxy: the review's actor.</summary>
    internal static class SingletonHolder0186 { internal static long Invoke(Review r) => r.Actor_ID; }
    /// <summary>Call proxy: the review's controller site.</summary>
    internal static class Holder1252 { internal static int Invoke(Review r) => r.ControllerSiteID; }
    /// <summary>Call proxy: the review's analog value.</summary>
    internal static class Sentinel1172 { internal static double Invoke(Review r) => r.AnalogValue; }
    /// <summary>Call proxy: the review's data.</summary>
    internal static class StaticHolder026 { internal static object Invoke(Review r) => r.Data; }
    /// <summary>Call proxy: the review's first object.</summary>
    internal static class InstanceHolder019 { internal static object Invoke(Review r) => r.Object_1; }
    /// <summary>Call proxy: the review's second object.</summary>
    internal static class InstanceHolder1109 { internal static object Invoke(Review r) => r.Object_2; }
    /// <summary>Call proxy: the review's first entity ID.</summary>
    internal static class TokenHolder069 { internal static long Invoke(Review r) => r.Entity_1_ID; }
    /// <summary>Call proxy: the review's second entity ID.</summary>
    internal static class InstanceHolder1353 { internal static long Invoke(Review r) => r.Entity_2_ID; }
    /// <summary>Call proxy: the review's second entity.</summary>
    internal static class SingletonHolder07911 { internal static Entity Invoke(Review r) => r.Entity_2; }
    /// <summary>Call proxy: the review's third entity ID.</summary>
    internal static class SingletonHolder10814 { internal static long Invoke(Review r) => r.Entity_3_ID; }
    /// <summary>Call proxy: the review's third entity.</summary>
    internal static class TokenHolder091 { internal static Entity Invoke(Review r) => r.Entity_3; }
    /// <summary>Call proxy: the review's fourth entity ID.</summary>
    internal static class SourceRefHolder { internal static long Invoke(Review r) => r.Entity_4_ID; }
    /// <summary>Call proxy: the review's fifth entity ID.</summary>
    internal static class SingletonHolder234 { internal static long Invoke(Review r) => r.Entity_5_ID; }
    /// <summary>Call proxy: the review's fifth entity.</summary>
    internal static class TargetRefHolder { internal static Entity Invoke(Review r) => r.Entity_5; }
    /// <summary>Call proxy: NaturalKey.GetEntityType of an entity ID.</summary>
    internal static class InstanceHolder0256 { internal static EntityType Call(long id) => NaturalKey.GetEntityType(id); }

    // --- cross references ---
    internal static class SingletonHolder536 { internal static string Invoke(XRef x) => x.TypeFrom; }
    internal static class SingletonHolder0954 { internal static object Invoke(XRef x) => x.IdFrom; }
    internal static class SingletonHolder785 { internal static string Invoke(XRef x) => x.TypeTo; }
    internal static class SelfInstanceHolder004 { internal static object Invoke(XRef x) => x.IdTo; }
    internal static class SingletonHolder0577 { internal static string Invoke(XRef x) => x.Property; }

    // --- review databases ---
    internal static class Singleton127 { internal static string Invoke(ReviewDB db) => db.TableName; }
    internal static class SingletonHolder04612 { internal static void Invoke(ReviewDB db, string connectionString) => db.CachedConnectionString = connectionString; }
    internal static class InstanceHolder463 { internal static void Invoke(ReviewDB db, DateTime value) => db.EarliestRecord = value; }
    internal static class SingletonHolder0892 { internal static void Invoke(ReviewDB db, DateTime value) => db.LatestRecord = value; }
    /// <summary>Call proxy: the connection string of a review database, formed from the main one's by DriverConfiguration.GetDriverConfiguration with its catalog.</summary>
    internal static class Sentinel61 { internal static string Invoke(DriverConfiguration configuration, ISession session, string catalog, string tableName) => configuration.GetDriverConfiguration(catalog).ConnectionString; }
    internal static class StateHolder116 { internal static DriverConfiguration Invoke(DatabaseManager manager) => manager.DriverConfiguration; }
    /// <summary>Call proxy: the configuration a connection is made from (the configuration itself).</summary>
    internal static partial class Holder0812 { internal static DriverConfiguration Invoke(DriverConfiguration configuration) => configuration; }
    internal static class ConnectionFactoryHolder { internal static DbConnection Invoke(DriverConfiguration configuration) => new NpgsqlConnection(configuration.ConnectionString); }
    internal static partial class ValueHolder104 { internal static string Invoke(DriverConfiguration configuration) => configuration.GetInitialCatalog(); }
    internal static class Holder41 { internal static ReviewCacheBase Invoke(ReviewCache2 cache) => cache.ReviewManager; }

    // --- queries ---
    internal static partial class Holder1063 { internal static object Invoke(ISession session, string sql, object[] args) => session.ExecuteScalar(sql, args); }
    internal static class SharedHolder048 { internal static int Invoke(ISession session, string sql, object[] args) => session.ExecuteNonQuery(sql, args); }
    internal static class InstanceHolder1347 { internal static IDataReader Invoke(ISession session, string sql, object[] args) => session.ExecuteReader(sql, args); }
    internal static class Holder1284 { internal static List<ReviewDB> Invoke(IQuery<ReviewDB> query) => query.List(); }
    internal static class Holder0752 { internal static IQuery<ReviewDB> Invoke(IQuery<ReviewDB> query, FilterExpression filter) => query.Where(filter); }
    internal static class OrderByHolder { internal static IQuery<ReviewDB> Invoke(IQuery<ReviewDB> query, string property, SortOrder order) => query.OrderBy(property, order); }
    internal static class Holder1412 { internal static ReviewDB Invoke(IQuery<ReviewDB> query) => query.FirstResult(); }
    internal static class InstanceHolder5 { internal static FilterExpression Call(string property, object value) => Filter.Equal(property, value); }
    internal static class SelfInstanceHolder065 { internal static IQuery<ScheduledTask> Invoke(IQuery<ScheduledTask> query, FilterExpression filter) => query.Where(filter); }
    internal static class SingletonHolder423 { internal static IQuery<ScheduledTask> Invoke(IQuery<ScheduledTask> query, int count) => query.Top(count); }
    internal static class StaticHolder056 { internal static List<ScheduledTask> Invoke(IQuery<ScheduledTask> query) => query.List(); }
    internal static class SingletonHolder1425 { internal static int Invoke(List<ScheduledTask> tasks) => tasks.Count; }
    internal static class StaticHolder099 { internal static RawSQLExpression Call(string sql) => new RawSQLExpression(sql); }
    internal static partial class DefaultHolder065 { internal static string Invoke(Type type) => type.Name; }

    // --- commands, parameters, readers ---
    internal static class SingletonHolder0175 { internal static void Invoke(IDbCommand command, string text) => command.CommandText = text; }
    internal static class CommandTextSetter { internal static void Invoke(IDbCommand command, string text) => command.CommandText = text; }
    internal static class InstanceHolder1264 { internal static string Invoke(IDbCommand command) => command.CommandText; }
    internal static class TokenHolder033 { internal static IDataParameterCollection Invoke(IDbCommand command) => command.Parameters; }
    internal static class SingletonHolder0239 { internal static int Invoke(IDataParameterCollection parameters, object parameter) => parameters.Add(parameter); }
    internal static class InstanceHolder0242 { internal static NpgsqlParameter Call(string name, object value) => new NpgsqlParameter(name, value); }
    internal static class SelfHolder114 { internal static int Invoke(IDbCommand command) => command.ExecuteNonQuery(); }
    internal static class SingletonHolder263 { internal static int Invoke(DbCommand command) => command.ExecuteNonQuery(); }
    internal static class SingletonHolder583 { internal static object Invoke(IDbCommand command) => command.ExecuteScalar(); }
    internal static class SingletonHolder04911 { internal static IDataReader Invoke(IDbCommand command) => command.ExecuteReader(); }
    internal static class TundraKey { internal static IDbCommand Invoke(IDbConnection connection) => connection.CreateCommand(); }
    internal static class StateHolder036 { internal static DbCommand Invoke(DbConnection connection) => connection.CreateCommand(); }
    internal static partial class ComponentSlot011 { internal static void Invoke(DbConnection connection) => connection.Open(); }
    internal static class SingletonHolder11915 { internal static NpgsqlParameterCollection Invoke(NpgsqlCommand command) => command.Parameters; }
    internal static class InstanceHolder095 { internal static void Invoke(NpgsqlParameterCollection parameters) => parameters.Clear(); }
    internal static class SingletonHolder1248 { internal static NpgsqlParameter Invoke(NpgsqlParameterCollection parameters, NpgsqlParameter parameter) => parameters.Add(parameter); }
    internal static class InstanceHolder0888 { internal static NpgsqlParameter Invoke(NpgsqlParameterCollection parameters, string name, object value) => parameters.AddWithValue(name, value); }
    internal static class ParameterFactory { internal static NpgsqlParameter Invoke(NpgsqlCommand command) => command.CreateParameter(); }
    internal static class SingletonHolder936 { internal static NpgsqlParameter Call() => new NpgsqlParameter(); }
    internal static class SingletonHolder13515 { internal static void Invoke(NpgsqlParameter parameter, object value) => parameter.Value = value; }
    internal static class InstanceHolder0117 { internal static void Invoke(NpgsqlParameter parameter, object value) => parameter.Value = value; }
    internal static class SingletonHolder0693 { internal static void Invoke(NpgsqlParameter parameter, string name) => parameter.ParameterName = name; }
    internal static class SharedInstanceHolderI { internal static void Invoke(NpgsqlParameter parameter, DbType type) => parameter.DbType = type; }
    internal static class SingletonHolder047 { internal static void Invoke(NpgsqlParameter parameter, NpgsqlDbType type) => parameter.NpgsqlDbType = type; }
    internal static class SingletonHolder0506 { internal static void Invoke(NpgsqlParameter parameter, string typeName) => parameter.DataTypeName = typeName; }
    internal static class SingletonHolder1268 { internal static object Invoke(NpgsqlCommand command) => command.ExecuteScalar(); }
    internal static class LiftHolder45 { internal static NpgsqlDataReader Invoke(NpgsqlCommand command, CommandBehavior behavior) => command.ExecuteReader(behavior); }
    internal static class SingletonHolder0664 { internal static bool Invoke(NpgsqlDataReader reader) => reader.Read(); }
    internal static class InstanceHolder0312 { internal static int Invoke(NpgsqlDataReader reader, string name) => reader.GetOrdinal(name); }
    internal static class InstanceHolder493 { internal static Guid Invoke(NpgsqlDataReader reader, int ordinal) => reader.GetGuid(ordinal); }
    internal static class SingletonHolder1404 { internal static bool Invoke(IDataReader reader) => reader.Read(); }
    internal static class Holder008 { internal static int Invoke(IDataReader reader, string name) => reader.GetOrdinal(name); }
    internal static class AmberHandle { internal static object Invoke(IDataReader reader, int ordinal) => reader.GetValue(ordinal); }
    internal static class SingletonHolder513 { internal static string Invoke(IDataReader reader, int ordinal) => reader.GetString(ordinal); }
    internal static class ReaderIntGetter { internal static int Invoke(IDataReader reader, int ordinal) => reader.GetInt32(ordinal); }
    internal static class Singleton061 { internal static ParameterObject Call() => new ParameterObject(); }

    // --- conversions, dates, text ---
    internal static class Holder0202 { internal static long Call(object value) => Convert.ToInt64(value); }
    internal static class SharedHolder10 { internal static long Call(object value) => Convert.ToInt64(value); }
    internal static class ServiceHolder119 { internal static DateTime Call(object value) => Convert.ToDateTime(value); }
    internal static class Holder33 { internal static DateTime Call(ref DateTimeOffset value) => value.UtcDateTime; }
    internal static partial class InstanceHolder354 { internal static DateTime Call() => DateTime.Now; }
    internal static class InstanceHolder11412 { internal static bool Call(DateTime a, DateTime b) => a > b; }
    internal static class SelfInstanceHolder080 { internal static DateTime Call(DateTime a, TimeSpan b) => a + b; }
    internal static class SingletonHolder705 { internal static string Call(ref DateTime value) => value.ToShortDateString(); }
    internal static partial class Sentinel02 { internal static string Call(ref DateTime value) => value.ToLongTimeString(); }
    internal static class StateHolder042 { internal static string Call(ref DateTime value, string format) => value.ToString(format); }
    internal static class InstanceHolder862 { internal static string Call(ref long value) => value.ToString(); }
    internal static class StateHolder008 { internal static bool Call(ref long? value) => value.HasValue; }
    internal static class InstanceHolder1208 { internal static long Call(ref long? value) => value.Value; }
    internal static class InstanceHolder58 { internal static object Invoke(object value) => ((Array)value).Clone(); }
    internal static class Holder07 { internal static string Invoke(string value) => value.ToLowerInvariant(); }
    internal static class StringLength { internal static int Invoke(string value) => value.Length; }
    internal static class BoolParser { internal static bool Invoke(string a, string b) => string.Equals(a, b); }
    internal static class MarkerDl { internal static string Invoke(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue); }
    internal static class SingletonHolder1106 { internal static string Call(string format, object[] args) => string.Format(format, args); }
    internal static class StringBuilderFactory { internal static StringBuilder Call() => new StringBuilder(); }
    internal static partial class StringBuilderText { internal static string Invoke(StringBuilder builder) => builder.ToString(); }
    internal static class SingletonHolder1462 { internal static StringBuilder Invoke(StringBuilder builder, string text) => builder.Append(text); }
    internal static partial class TokenHolder078 { internal static StringBuilder Invoke(StringBuilder builder, string text) => builder.Append(text); }
    internal static class SingletonHolder375 { internal static Exception Call(string message) => new ArgumentNullException(message); }
    internal static class InstanceHolder047 { internal static Exception Call() => new NotSupportedException(); }
    internal static class ValueHolder44 { internal static Tuple<int, int> Call(int a, int b) => Tuple.Create(a, b); }

    // --- collections ---
    internal static class DictionaryFactory { internal static Dictionary<object, string> Call() => new Dictionary<object, string>(); }
    internal static class SingletonHolder052 { internal static List<object> Call() => new List<object>(); }
    internal static class SingletonHolder0633 { internal static object[] Invoke(List<object> list) => list.ToArray(); }
    internal static class SingletonHolder765 { internal static Dictionary<int, Tuple<int, int>> Call() => new Dictionary<int, Tuple<int, int>>(); }
    internal static class Holder0972 { internal static void Invoke(Dictionary<int, Tuple<int, int>> map, int key, Tuple<int, int> value) => map.Add(key, value); }
    internal static class SelfInstanceHolder099 { internal static Dictionary<Guid, Review> Call() => new Dictionary<Guid, Review>(); }
    internal static class InstanceHolder1245 { internal static void Invoke(Dictionary<Guid, Review> map, Guid key, Review value) => map[key] = value; }
    internal static class Singleton119 { internal static Review Invoke(Dictionary<Guid, Review> map, Guid key) => map[key]; }
    internal static class SingletonHolder11515 { internal static Dictionary<Guid, Review>.ValueCollection Invoke(Dictionary<Guid, Review> map) => map.Values; }
    internal static class InstanceHolder752 { internal static List<Review> Call(IEnumerable<Review> reviews) => new List<Review>(reviews); }
    internal static class InstanceHolder0548 { internal static List<Review> Call() => new List<Review>(); }
    internal static class SingletonHolder805 { internal static void Invoke(List<Review> list, Review review) => list.Add(review); }
    internal static class InstanceHolder1085 { internal static List<Guid> Call() => new List<Guid>(); }
    internal static class SingletonHolder08111 { internal static void Invoke(List<Guid> list, Guid value) => list.Add(value); }
    internal static class SingletonHolder222 { internal static List<ReviewParameterRecord> Call() => new List<ReviewParameterRecord>(); }
    internal static class Holder021 { internal static void Invoke(List<ReviewParameterRecord> list, ReviewParameterRecord record) => list.Add(record); }
    internal static class SharedHolder128 { internal static ReviewParameterRecord[] Invoke(List<ReviewParameterRecord> list) => list.ToArray(); }
    internal static class MarkerDa { internal static IEnumerator<Review> Invoke(IEnumerable<Review> reviews) => reviews.GetEnumerator(); }
    internal static class SingletonHolder1179 { internal static bool Advance(IEnumerator<Review> e) => e.MoveNext(); }
    internal static class MarkerCr { internal static Review Invoke(IEnumerator<Review> e) => e.Current; }
    internal static class SingletonHolder009 { internal static List<Review>.Enumerator Invoke(List<Review> list) => list.GetEnumerator(); }
    internal static class SingletonHolder11518 { internal static bool Call(ref List<Review>.Enumerator e) => e.MoveNext(); }
    internal static class InstanceHolder0353 { internal static Review Call(ref List<Review>.Enumerator e) => e.Current; }
    internal static class SingletonHolder165 { internal static List<Guid>.Enumerator Invoke(List<Guid> list) => list.GetEnumerator(); }
    internal static class InstanceHolder1427 { internal static bool Call(ref List<Guid>.Enumerator e) => e.MoveNext(); }
    internal static class Holder0663 { internal static Guid Call(ref List<Guid>.Enumerator e) => e.Current; }
    internal static class SingletonHolder434 { internal static List<ReviewDB>.Enumerator Invoke(List<ReviewDB> list) => list.GetEnumerator(); }
    internal static class InstanceHolder904 { internal static bool Call(ref List<ReviewDB>.Enumerator e) => e.MoveNext(); }
    internal static class SingletonHolder0299 { internal static ReviewDB Call(ref List<ReviewDB>.Enumerator e) => e.Current; }
    internal static class SharedHolder0732 { internal static List<XRef>.Enumerator Invoke(List<XRef> list) => list.GetEnumerator(); }
    internal static class ValueHolder46 { internal static bool Call(ref List<XRef>.Enumerator e) => e.MoveNext(); }
    internal static class SingletonHolder1377 { internal static XRef Call(ref List<XRef>.Enumerator e) => e.Current; }
}

namespace Singletons
{
    /// <summary>
    /// Call proxy: the one step of ReviewPostgreSqlDriver's constructor. It takes and returns
    /// nothing, so its caller does not pin which call it hides; it makes none.
    /// </summary>
    internal static class SingletonHolder101 { internal static void Call() { } }
}
