using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Xml;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM.XML;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using Action = IXLAVO.Integriti.DbObjects.Action;
using OperatorType = IXLAVO.Integriti.DbObjects.Permissions.OperatorType;

namespace Singletons
{
    // Call proxies of the xml web service's request handler (RequestHandler2.*),
    // each one call written from its callers there. They sit inside the class because several
    // names stand elsewhere in 020 for another call (Holder1252, InstanceHolder0089, ...).
    internal partial class RequestHandler2
    {
        // --- the request and the caller ---
        private static class Sentinel08 { internal static IPrincipal Invoke(HttpListenerContext c) => c.User; }
        private static class InstanceHolder252 { internal static IIdentity Invoke(IPrincipal p) => p.Identity; }
        private static class IdentityNameReader { internal static string Invoke(HttpListenerBasicIdentity i) => i.Name; }
        private static class SingletonHolder08911 { internal static string Invoke(HttpListenerBasicIdentity i) => i.Password; }
        private static class SingletonHolder682 { internal static string Create(WindowsIdentity i) => i.Name; }
        private static class SingletonHolder0039 { internal static Uri Invoke(HttpListenerRequest r) => r.Url; }
        private static class SingletonHolder13510 { internal static string Invoke(Uri u) => u.AbsolutePath; }
        private static class InstanceHolder0710 { internal static string Invoke(Uri u) => u.ToString(); }
        private static class Sentinel022 { internal static bool Invoke(string text, string end) => text.EndsWith(end); }
        private static class Holder07 { internal static string Invoke(string s) => s.ToLower(); }
        private static class InstanceHolder482 { internal static void Call(HttpListenerResponse r) => r.Close(); }
        private static class NotifyCenter { internal static RequestHandler.RequestTypes Invoke(RequestHandler r) => r.RequestType; }
        private static class InstanceHolder0855 { internal static Type Call(RequestHandler r) => r.Type; internal static Type Invoke(RequestHandler r) => r.Type; }
        private static class EventBridge { internal static string Call(RequestHandler r) => r.Id; }
        private static class ActionTypeHolder { internal static ActionType Invoke(RequestHandler r) => r.ActionType; }
        private static class LiftHolder55 { internal static int Invoke(RequestHandler r) => r.TimeParameterSeconds; }
        private static class SingletonHolder1298 { internal static void Invoke(NameValueCollection values, string key) => values.Remove(key); }
        private static class SingletonHolder1086 { internal static string Invoke(NameValueCollection values, string key) => values.Get(key); }

        // --- sign-in ---
        private static class Sentinel042 { internal static LoginParameters Create(string user, string password, Guid key) => new LoginParameters(user, password, key); }
        private static class SingletonHolder0452 { internal static LoginResult.AuthenticationResult Invoke(LoginResult r) => r.Result; }
        private static class InstanceHolder10812 { internal static Operator Invoke(LoginResult r) => r.MatchingOperator; }
        private static class SingletonHolder0743 { internal static string Invoke(LoginResult r) => r.Description; }
        private static class SingletonHolder0016 { internal static OperatorType Invoke(Operator o) => o.OperatorType; }
        private static class InstanceHolder0046 { internal static List<ACLSite> Invoke(OperatorType t) => t.SiteACL; }
        private static class ServiceHolder034 { internal static List<ACLEntity> Invoke(OperatorType t) => t.EntityACL; }
        private static class SingletonHolder734 { internal static Operator Invoke(XMLWebServiceServiceSettings s) => s.Operator; }
        private static class SingletonHolder10211 { internal static long Invoke(Operator o) => o.ID; }

        // --- values ---
        private static class SingletonHolder655 { internal static int Create(string s) => int.Parse(s); }
        private static class IronMarker { internal static int Call(string s) => int.Parse(s); }
        private static class SingletonHolder1432 { internal static DateTime Call(string s) => DateTime.Parse(s); }
        private static class InstanceHolder0099 { internal static bool Invoke(string s, ref int value) => int.TryParse(s, out value); }
        private static class Holder78 { internal static bool Invoke(string s, ref long value) => long.TryParse(s, out value); }
        private static class InstanceHolder1296 { internal static bool Invoke(string s) => Guid.TryParse(s, out _); }
        private static class StaticHolder103 { internal static object Invoke(string s) => Guid.Parse(s); }
        private static class SingletonHolder01810 { internal static object Invoke(string s) => Guid.Parse(s); }
        private static class ComponentSlot023 { internal static object Invoke(string s, Type type) => Convert.ChangeType(s, type); }
        private static class SingletonHolder356 { internal static bool Invoke(Type a, Type b) => a == b; }
        private static class SharedHolder1162 { internal static string Call(ref int value) => value.ToString(); }
        private static class InstanceHolder04 { internal static string Invoke(string s, int start, int count) => s.Remove(start, count); }
        private static class StringLength { internal static int Call(string s) => s.Length; }
        private static class SingletonHolder0934 { internal static bool Invoke(string a, string b) => string.Equals(a, b); }
        private static class LiftHolder80 { internal static string Invoke(XmlNode n) => n.InnerText; internal static string Call(XmlNode n) => n.InnerText; }
        private static class AppendixIndex { internal static string Call(XmlNode n) => n.InnerText; }
        private static class SingletonHolder11116 { internal static int Invoke(IList list) => list.Count; }
        private static class TokenHolder097 { internal static bool Call(IEnumerable<ReviewBase.Transitions> list, ReviewBase.Transitions t) => list.Contains(t); }

        // --- dates ---
        private static class InstanceHolder354 { internal static DateTime Invoke() => DateTime.Now; }
        private static class InstanceHolder0124 { internal static string Invoke() => Environment.MachineName; }
        private static class InstanceHolder1316 { internal static string Invoke(ref DateTime d) => d.ToString(); }
        private static class MarkerCz { internal static int Invoke(ref DateTime d) => d.Year; }
        private static class SlateMarker { internal static DateTime Invoke(ref DateTime d, double days) => d.AddDays(days); }
        private static class InstanceHolder0726 { internal static DateTime Invoke(ref DateTime d) => d.ToLocalTime(); }
        private static class InstanceHolder11412 { internal static bool Invoke(DateTime a, DateTime b) => a > b; }
        private static class SingletonHolder57 { internal static double Invoke(ref TimeSpan t) => t.TotalHours; }
        private static class Holder0522 { internal static double Invoke(double v) => Math.Abs(v); }

        // --- the review ---
        private static class SingletonHolder106 { internal static void Invoke(Review r, long id) => r.Entity_1_ID = id; }
        private static class SingletonHolder0098 { internal static void Invoke(Review r, long id) => r.Entity_2_ID = id; }
        private static class SingletonHolder372 { internal static void Invoke(Review r, long id) => r.Entity_3_ID = id; }
        private static class SharedInstanceHolderBB { internal static void Invoke(Review r, long id) => r.Entity_4_ID = id; }
        private static class SharedHolder0922 { internal static void Invoke(Review r, long id) => r.Entity_5_ID = id; }
        private static class SingletonHolder0752 { internal static void Invoke(Review r, object value) => r.Object_1 = value; }
        private static class SelfHolder012 { internal static void Invoke(Review r, object value) => r.Object_2 = value; }
        private static class Holder87 { internal static void Invoke(Review r, ReviewBase.Transitions t) => r.Transition = t; internal static void Call(Review r, ReviewBase.Transitions t) => r.Transition = t; }
        private static class Holder1252 { internal static ReviewBase.Transitions Invoke(Review r) => r.Transition; internal static ReviewBase.Transitions Call(Review r) => r.Transition; }
        private static class DefaultHolder029 { internal static void Invoke(Review r, ReviewBase.ReviewTypes t) => r.Type = t; internal static void Call(Review r, ReviewBase.ReviewTypes t) => r.Type = t; }
        private static class InstanceHolder0089 { internal static ReviewBase.ReviewTypes Call(Review r) => r.Type; }
        private static class InstanceHolder1183 { internal static IEnumerable<ReviewBase.Transitions> Invoke(ReviewBase.ReviewTypes t) => TransitionMetadataOracle.GetTransitionsFromType(t); }
        private static class SingletonHolder0622 { internal static ReviewBase.ReviewTypes Invoke(ReviewBase.Transitions t) => TransitionMetadataOracle.GetTypeFromTransition(t); }
        private static class SingletonHolder802 { internal static DateTime Call(Review r) => r.UTCTimeGenerated; }
        private static class StateHolder137 { internal static void Call(Review r, DateTime d) => r.UTCTimeGenerated = d; }
        private static class InstanceHolder0672 { internal static DateTime Call(Review r) => r.LocalTimeGenerated; }
        private static class SingletonHolder946 { internal static void Call(Review r, DateTime d) => r.LocalTimeGenerated = d; }
        private static class SingletonHolder0186 { internal static long Call(Review r) => r.Actor_ID; }
        private static class InstanceHolder1432 { internal static void Call(Review r, Actor a) => r.Actor_ID = a.ID; }
        private static class CodeReader { internal static long Invoke(Controller c) => c.ID; }

        // --- records and sessions ---
        private static class Holder23 { internal static SiteKeyword Call(Entity e) => e.Site; }
        private static class SharedHolder892 { internal static void Call(Entity e, SiteKeyword site) => e.Site = site; }
        private static class SharedHolder001 { internal static object Call(ISession s, Type type, object id) => s.GetObject(type, id); }
        private static class SingletonHolder03810 { internal static void Call(ISession s, object item) => s.Delete(item); }
        private static class SingletonHolder087 { internal static object Invoke(int partition, int controller, string value) => string.Format("{0}:{1}:{2}", partition, controller, value); }
        private static class InstanceHolder11210 { internal static DBObjectTypeInfo Invoke(Type t) => DBObjectTypeInfo.Get(t); internal static DBObjectTypeInfo Call(Type t) => DBObjectTypeInfo.Get(t); }
        private static class InstanceHolder0398 { internal static IXLAVO.ORM.Engine.ORMTypeInfo Call(DBObjectTypeInfo t) => t.ORMTypeInfo; }
        private static class SingletonHolder0711 { internal static IXLAVO.ORM.Engine.ORMPropertyInfo Call(IXLAVO.ORM.Engine.ORMTypeInfo t) => t.PrimaryKey; }
        private static class SentinelHolder126 { internal static System.Reflection.PropertyInfo Call(IXLAVO.ORM.Engine.ORMPropertyInfo p) => p.PropertyInfo; }
        private static class SingletonHolder09412 { internal static Type Call(System.Reflection.PropertyInfo p) => p.PropertyType; }
        private static class InstanceHolder0462 { internal static IEnumerable<DBObjectPropertyDescriptor> Invoke(DBObjectTypeInfo t) => t.Properties; }
        private static class SingletonHolder0458 { internal static Type Get(DBObjectTypeInfo t) => t.Type; }
        private static class SingletonHolder383 { internal static IQuery Invoke(ISession s, Type type) => s.CreateQuery(type); }
        private static class SingletonHolder566 { internal static object Invoke(IQuery q) => q.FirstResult(); }
        private static class SingletonHolder1003 { internal static IQuery Invoke(ISession s, Type type, FilterExpression filter, SortExpression sort) => s.CreateQuery(type, filter, sort); }
        private static class InstanceHolder34 { internal static IList Invoke(IQuery q) => q.List(); }
        private static class InstanceHolder1029 { internal static IQuery Invoke(ISession s, Type type, QParams query) => s.CreateQuery(type, query); }

        // --- filters and queries ---
        private static class AlertBanner { internal static FilterExpression Create(string name, object value) => IXLAVO.ORM.Filter.Greater(name, value); internal static FilterExpression Call(string name, object value) => IXLAVO.ORM.Filter.Greater(name, value); }
        private static class MarkerBx { internal static FilterExpression Call(string name, object value) => IXLAVO.ORM.Filter.GreaterOrEqual(name, value); }
        private static class TokenHolder013 { internal static FilterExpression Call(string name, object value) => IXLAVO.ORM.Filter.LessOrEqual(name, value); }
        private static class OrFilterHolder { internal static FilterExpression Call(FilterExpression[] filters) => IXLAVO.ORM.Filter.Or(filters); }
        private static class InstanceHolder0144 { internal static QParams Call(Type type) => new QParams(type); }
        private static class InstanceHolder13510 { internal static QParams Call(QParams q, FilterExpression filter) => q.Where(filter); }
        private static class SingletonHolder1235 { internal static QParams Invoke(QParams q, int limit) => q.Top(limit); }
        private static class SelfHolder126 { internal static QParams Invoke(QParams q, SortExpression sort) => q.OrderBy(sort); }
        private static class SingletonHolder0398 { internal static SortExpression Call() => new SortExpression(); }
        private static class InstanceHolder13214 { internal static SortExpression Invoke(SortExpression s, string name, SortOrder order) => s.Add(name, order); internal static SortExpression Call(SortExpression s, string name, SortOrder order) => s.Add(name, order); }

        // --- xml ---
        /// <summary>A new XML document that resolves no outside entities.</summary>
        private static class XmlHelper { internal static XmlDocument CreateDoc() => new XmlDocument { XmlResolver = null }; }
        private static class SingletonHolder12210 { internal static XElement Invoke(XName name, object content) => new XElement(name, content); }
        private static class StateHolder126 { internal static XElement Invoke(XName name, object[] content) => new XElement(name, content); }
        private static class TokenHolder008 { internal static XElement Call(XName name) => new XElement(name); }
        private static class Holder1273 { internal static void Invoke(XElement parent, object child) => parent.Add(child); }
        private static class SingletonHolder0948 { internal static XElement Invoke(DbObjectXmlReader reader, DBObject obj, bool isReference) => reader.Serialize(obj, isReference); }

        // --- actions ---
        private static class PathResolver { internal static Action Call(ActionType type) => Action.CreateAction(type); }
        private static class Holder075 { internal static bool Invoke(Action a, DBObject target) => a.SetAffectedObject(target); }
        private static class TokenHolder016 { internal static void Invoke(Action a, ActionPredicate p) => a.OnAssert = p; }
        private static class LiftHolder01 { internal static void Invoke(Action a, ActionPredicate p) => a.OnDeAssert = p; }
        private static class Sentinel77 { internal static void Invoke(Action a, TimeSpan t) => a.SetPrimaryTimeParameter(t); }
        private static class Delay { internal static TimeSpan Call(double seconds) => TimeSpan.FromSeconds(seconds); }
        private static class SingletonHolder1209 { internal static void Invoke(TriggerInputAction a, GlobalState s) => a.InputState = s; }
        private static class SelfHolder015 { internal static void Invoke(Action a) => a.PrepareActionForUse(); }
        private static class Sentinel04 { internal static Guid Call() => Guid.NewGuid(); }
        private static class SentinelHolder068 { internal static string Invoke(DBObjectXMLSerializer s, DBObject o) => s.Serialize(o); }
        private static class Holder0553 { internal static DBObject Invoke(Operator o) => o; }
        private static class StateHolder079 { internal static string Invoke(DBObjectXMLSerializer s, DBObject o) => s.SerializeRef(o); }
        private static class InstanceHolder0317 { internal static IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage Call(Guid id, string actionXml, string userXml, ActionEdgeType edge) => new IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage(id, actionXml, userXml, edge); }
    }
}
