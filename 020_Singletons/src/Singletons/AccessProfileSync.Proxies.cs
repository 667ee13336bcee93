using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.ORM;
using IXLAVO.Integriti.Common;
using Newtonsoft.Json;
using Relationships = IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations;

namespace Singletons
{
    /// <summary>One changed database object as the VELDADEX 1K profile sync handles it.</summary>
    public class EntityRecord
    {
        public static EntityRecord Create(DBObject entity)
        {
            return new EntityRecord
            {
                Entity = entity,
                Key = (entity?.GetIdentity() as long?).GetValueOrDefault(),
                RowVersion = (entity as IRowVersionedObject)?.RowVersion ?? 0L
            };
        }

        public DBObject Entity { get; private set; }

        /// <summary>The object's id (its natural key).</summary>
        public long Key { get; private set; }

        public long RowVersion { get; private set; }

        /// <summary>Why the record is left out of the lift system (none when it is sent).</summary>
        public OptionFlags Flags { get; set; }

        public bool IsExcluded { get; set; }
    }

    public enum Oper
    {
        Add,
        DeletePermanent
    }

    /// <summary>One object to send to (Add) or remove from (DeletePermanent) the lift system.</summary>
    public class Change
    {
        /// <summary>A change without a converted object removes the object from the lift system.</summary>
        public static Change Create(EntityRecord record, object converted)
        {
            return new Change
            {
                EntityId = record.Key,
                Entity = converted,
                Operation = converted == null ? Oper.DeletePermanent : Oper.Add,
                Ticks = record.RowVersion
            };
        }

        public long EntityId { get; set; }

        /// <summary>The object built for the lift system (a Person, zone, profile entry, time or day).</summary>
        public object Entity { get; set; }

        public Oper Operation { get; set; }

        public OptionFlags Flags { get; set; }

        /// <summary>The row version of the changed object.</summary>
        public long Ticks { get; set; }
    }

    public partial class AccessProfileSync
    {
        /// <summary>The delegates the sync hands to LINQ, made once.</summary>
        private static class DelegateCache
        {
            internal static Func<Relationships.VeldadexGroupControllerRelationship, object> groupControllerSelector;
            internal static Func<Relationships.VeldadexAccessBlockControllerRelationship, object> accessBlockControllerSelector;
            internal static Func<EntityChangeRecord, long> changeOrderSelector;

            internal static class HolidaySelectors
            {
                internal static object SelectGroupControllerId(Relationships.VeldadexGroupControllerRelationship r) => r.Controller.ID;
                internal static object SelectAccessBlockControllerId(Relationships.VeldadexAccessBlockControllerRelationship r) => r.Controller.ID;
                internal static long SelectChangeOrder(EntityChangeRecord r) => r.RowVersion;
                internal static long SelectVersion(Change c) => c.Ticks;
                internal static long SortKey(Change c) => c.EntityId;
                internal static int Identity(int id) => id;

                /// <summary>Person changes are sync requests, handled one by one (ProcessSyncRequest).</summary>
                internal static bool IsSyncRequest(Change c) => NaturalKey.GetEntityType(c.EntityId) == EntityType.User;
                internal static bool IsOutgoing(Change c) => !IsSyncRequest(c);

                // The profile is rebuilt from the leaves up: validity times and special days,
                // then access zones, then the access rights and profiles that use them.
                internal static bool InFirstBatch(Change c) => IsType(c, EntityType.ValidityTime) || IsType(c, EntityType.SpecialDay);
                internal static bool InSecondBatch(Change c) => IsType(c, EntityType.AccessZone);
                internal static bool InThirdBatch(Change c) => !InFirstBatch(c) && !InSecondBatch(c);

                private static bool IsType(Change c, EntityType type) => NaturalKey.GetEntityType(c.EntityId) == type;
            }
        }

        /// <summary>The permission container a change record holds, tested against the served controllers.</summary>
        private class PermissionClosure
        {
            internal IPermissionContainer container;

            /// <summary>True when none of the container's permissions is on the controller.</summary>
            internal bool HasController(int controllerId)
            {
                return !container.PermissionRows.Any(row => row.What is IControllerEntity entity && entity.ControllerID == controllerId);
            }
        }

        public static string NormalisePin(ulong cardNumber)
        {
            return cardNumber.ToString();
        }

        // Call proxies of AccessProfileSync, each written from its call sites as the one call it hides.
        private static class Delay { internal static TimeSpan InvokeStatic(double seconds) => TimeSpan.FromSeconds(seconds); }
        private static class SingletonHolder69
        {
            internal static Veldadex1KServiceData GetSiteCache(VeldadexElevatorService2 s) => s.VeldadexServiceStatusData;
            internal static Veldadex1KServiceData Invoke(VeldadexElevatorService2 s) => s.VeldadexServiceStatusData;
            internal static Veldadex1KServiceData Call(VeldadexElevatorService2 s) => s.VeldadexServiceStatusData;
        }
        private static class InstanceHolder0763 { internal static long Invoke(Veldadex1KServiceData d) => d.UserSyncRowVersion; }
        private static class SingletonHolder03113 { internal static long Invoke(Veldadex1KServiceData d) => d.PermissionSyncRowVersion; }
        // The sync resumes from the lower of the two stored marks, so nothing after either is missed.
        private static class SingletonHolder1358 { internal static long InvokeStatic(long a, long b) => Math.Min(a, b); }
        private static class Holder26 { internal static void InvokeStatic(AccessProfileSync s, long version) => s.HighestSyncedRowVersion = version; }
        private static class LiftHolder89 { internal static List<Relationships.VeldadexGroupControllerRelationship> Invoke(Veldadex1KElevatorIntegrationServiceSettings s) => s.ControllerVELDADEXGroupRelationships; }
        private static class StateHolder020 { internal static List<Relationships.VeldadexAccessBlockControllerRelationship> Invoke(Veldadex1KElevatorIntegrationServiceSettings s) => s.ControllerVELDADEXAccessBlockRelationships; }
        private static class FilteredEnumeratorFactory { internal static IEnumerator<object> Invoke(IEnumerable<object> items) => items.GetEnumerator(); }
        private static class SingletonHolder1179 { internal static bool Advance<T>(IEnumerator<T> e) => e.MoveNext(); }
        private static class SingletonHolder0353 { internal static object Invoke(IEnumerator<object> e) => e.Current; }
        private static class SliderControl
        {
            internal static HashSet<int> InvokeStatic(AccessProfileSync s) => s.ValidControllers;
            internal static HashSet<int> CreateVisitedSet(AccessProfileSync s) => s.ValidControllers;
        }
        private static class ServiceHolder005
        {
            internal static bool Invoke(HashSet<int> set, int id) => set.Add(id);
            internal static bool Add(HashSet<int> set, int id) => set.Add(id);
        }
        private static class SingletonHolder0905 { internal static bool Invoke(HashSet<int> set, int id) => set.Contains(id); }
        private static class ComponentSlot032 { internal static CustomEnhancement Invoke(Veldadex1KElevatorIntegrationServiceSettings s) => s.UserSync_CardCodec; }
        private static class Sentinel134 { internal static Guid Invoke(VeldadexElevatorService2 s) => s.ServiceSettings.ID; }
        private static class EntityTypeSetProvider { internal static HashSet<EntityType> InvokeStatic() => new HashSet<EntityType>(); }
        private static class SharedHolder0622 { internal static bool Invoke(HashSet<EntityType> set, EntityType t) => set.Add(t); }
        private static class SingletonHolder11313 { internal static HashSet<EntityStateType> InvokeStatic() => new HashSet<EntityStateType>(); }
        private static class InstanceHolder0474 { internal static bool Invoke(HashSet<EntityStateType> set, EntityStateType t) => set.Add(t); }
        private static class InstanceHolder05510 { internal static HashSet<Type> InvokeStatic() => new HashSet<Type>(); }
        private static class InstanceHolder0923 { internal static bool Invoke(HashSet<Type> set, Type t) => set.Add(t); }
        private static class InstanceHolder1314 { internal static int Invoke(ConcurrentQueue<ChangeSet> queue) => queue.Count; }
        private static class StateHolder093 { internal static int Invoke(List<EntityChangeRecord> changes) => changes.Count; }
        private static class InstanceHolder0754 { internal static IEnumerator<EntityChangeRecord> Invoke(IEnumerable<EntityChangeRecord> items) => items.GetEnumerator(); }
        private static class SingletonHolder12918 { internal static EntityChangeRecord Invoke(IEnumerator<EntityChangeRecord> e) => e.Current; }
        private static class ServiceHolder094
        {
            internal static DBObject Invoke(EntityChangeRecord r) => r.Entity;
            internal static DBObject InvokeStatic(EntityChangeRecord r) => r.Entity;
        }
        private static class InstanceHolder0239 { internal static long Invoke(EntityChangeRecord r) => r.EntityID; }
        private static class SharedHolder087 { internal static long Invoke(EntityRecord r) => r.Key; }
        private static class SingletonHolder322
        {
            internal static DBObject Invoke(EntityRecord r) => r.Entity;
            internal static DBObject GetEntity(EntityRecord r) => r.Entity;
        }
        private static class SingletonHolder12913 { internal static long Invoke(EntityRecord r) => r.RowVersion; }
        private static class InstanceHolder0256
        {
            internal static EntityType InvokeStatic(long key) => NaturalKey.GetEntityType(key);
            internal static EntityType Call(long key) => NaturalKey.GetEntityType(key);
            internal static EntityType GetEntityType(long key) => NaturalKey.GetEntityType(key);
        }
        private static class SingletonHolder1204 { internal static Type InvokeStatic(long key) => EntityManager.GetType(key); }
        private static class SingletonHolder35 { internal static int InvokeStatic(long key) => NaturalKey.GetPartitionOrControllerID(key); }
        private static class Holder1124 { internal static List<LiftFloor> Invoke(LiftFloorList list) => list.LiftFloors; }
        private static class Sentinel1112
        {
            internal static string InvokeStatic(string format, object a, object b) => string.Format(format, a, b);
            internal static string Invoke(string format, object a, object b) => string.Format(format, a, b);
            internal static string Call(string format, object a, object b) => string.Format(format, a, b);
        }
        private static class InstanceHolder0349
        {
            internal static string InvokeStatic(Enum value) => value.ToString();
            internal static string Call(Enum value) => value.ToString();
        }
        private static class InstanceHolder1337
        {
            internal static string InvokeStatic(long value) => value.ToString();
            internal static string Call(long value) => value.ToString();
            internal static int ToInt32(long value) => Convert.ToInt32(value);
        }
        private static class InstanceHolder04210
        {
            internal static string Invoke(Exception ex) => ex.Message;
            internal static string Call(Exception ex) => ex.Message;
        }
        private static class SentinelHolder086 { internal static List<Change> Invoke(ChangeSet set) => set.Changes; }
        private static class InstanceHolder1303 { internal static void Invoke(List<Change> changes, Change change) => changes.Add(change); }
        private static class SingletonHolder1316 { internal static void Invoke(ConcurrentQueue<ChangeSet> queue, ChangeSet set) => queue.Enqueue(set); }
        private static class SingletonHolder804 { internal static bool Invoke(System.Threading.AutoResetEvent signal) => signal.Set(); }

        // AccessProfileSync.CardsAndPermissions: cards, profiles and access rights.
        private static class ValueHolder63 { internal static string GetCardNumber(Card card) => card.CardNumber; }
        private static class BoundingBox { internal static string GetFacilityCode(Card card) => card.FacilityCode; }
        private static class ValueHolder09 { internal static string GetFormattedNumber(Card card) => card.ToString(); }
        private static class Holder1024 { internal static CardTypes GetCardType(CardFormat format) => format.CardType; }
        private static class CardDataDecoder { internal static bool CanDecode(CodeSnippetCardCodec codec, CardFormat format, CardTemplate template, Card card) => codec.FromCardData(format, template, card); }
        private static class SingletonHolder1422 { internal static string TrimStart(string value, char[] chars) => value.TrimStart(chars); }
        private static class Holder07 { internal static string Normalize(string value) => value.Normalize(); }
        private static class StringLength { internal static int GetLength(string value) => value.Length; }
        private static class SingletonHolder11312 { internal static int ToInt32(string value, int fromBase) => Convert.ToInt32(value, fromBase); }
        private static class SingletonHolder05510 { internal static string Substring(string value, int start, int length) => value.Substring(start, length); }
        private static class SingletonHolder01 { internal static string Substring(string value, int start) => value.Substring(start); }
        private static class SingletonHolder04011 { internal static string Format(string format, object a, object b, object c) => string.Format(format, a, b, c); }
        private static class InstanceHolder75
        {
            internal static IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomValueAccessor GetCustomProperties(Entity e) => e.CustomFieldAccessor;
            internal static IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomValueAccessor Invoke(Entity e) => e.CustomFieldAccessor;
        }
        private static class InstanceHolder10713
        {
            internal static object GetValue(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomValueAccessor a, string field) => a.GetValue(field);
            internal static object Invoke(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomValueAccessor a, string field) => a.GetValue(field);
        }
        private static class TokenHolder026 { internal static string GetPermissionTypeKey(Veldadex1KElevatorIntegrationServiceSettings s) => s.VeldadexCF_PermissionGroup_PermissionType; }
        private static class Sentinel31 { internal static string Invoke(Veldadex1KElevatorIntegrationServiceSettings s) => s.VeldadexCF_ProfileValidityTime; }
        private static class SingletonHolder04711 { internal static void SetPermissionType(PermissionEntry e, Veldadex1KPermissionType t) => e.PermissionType = t; }
        private static class SelfInstanceHolder105 { internal static void SetProfile(PermissionEntry e, Profile p) => e.Profile = p; }
        private static class ServiceHolder136 { internal static void SetAccessRight(PermissionEntry e, AccessRight r) => e.AccessRight = r; }
        private static class SingletonHolder0917 { internal static HashSet<int> CreateIntSet() => new HashSet<int>(); }
        private static class SingletonHolder812 { internal static HashSet<long> CreateLongSet() => new HashSet<long>(); }
        private static class SingletonHolder1164 { internal static List<PermissionGroupPermission> GetPermissions(PermissionGroup g) => g.Permissions; }
        private static class LiftHolder52 { internal static IEnumerable<PermissionQPair> GetPermissionPairs(PermissionGroup g) => g.PermissionRows; }
        private static class InstanceHolder0246 { internal static Entity GetEntity(QPair pair) => pair.What; }
        private static class ComponentSlot048 { internal static int GetId(Entity e) => (int)e.ID; }
        private static class SentinelHolder052 { internal static Profile CreateProfile() => new Profile(); }
        private static class InstanceHolder95 { internal static void SetId(Profile p, int id) => p.Id = id; }
        private static class Holder0163 { internal static void SetName(Profile p, string name) => p.Name = name; }
        private static class ProfileAccessSetter { internal static void SetAccessLevels(Profile p, List<int> ids) => p.AccessRightIds = ids; }
        private static class Sentinel089 { internal static AccessRight CreateAccessRight() => new AccessRight(); }
        private static class InstanceHolder0344 { internal static void SetId(AccessRight r, int id) => r.Id = id; }
        private static class SelfInstanceHolder052 { internal static void SetDescription(AccessRight r, string name) => r.Name = name; }
        private static class ServiceHolder009 { internal static void SetDeny(AccessRight r, bool deny) => r.Deny = deny; }
        private static class SelfInstanceHolder050 { internal static TimePeriod GetOwner(AccessSchedule s) => s.AssociatedTimePeriod; }
        private static class StaticHolder084
        {
            internal static XmlDictionary<long, long> GetParentLookup(Veldadex1KServiceData d) => d.PermissionGroupToTimePeriodMap;
            internal static XmlDictionary<long, long> Invoke(Veldadex1KServiceData d) => d.PermissionGroupToTimePeriodMap;
        }
        private static class SharedInstanceHolderAG
        {
            internal static XmlDictionary<long, HashSet<long>> GetChildLookup(Veldadex1KServiceData d) => d.AccessRightUseOfTimePeriodMap;
            internal static XmlDictionary<long, HashSet<long>> Invoke(Veldadex1KServiceData d) => d.AccessRightUseOfTimePeriodMap;
        }
        private static class DefaultHolder070 { internal static XmlDictionary<long, HashSet<long>> Invoke(Veldadex1KServiceData d) => d.TimePeriodToHolidayMap; }
        private static class SingletonHolder03711 { internal static XmlDictionary<long, HashSet<long>> Invoke(Veldadex1KServiceData d) => d.ValidityTimeUseOfHolidayMap; }
        private static class SingletonHolder0416
        {
            internal static bool TryGetParentId(XmlDictionary<long, long> map, long key, ref long value) => map.TryGetValue(key, out value);
            internal static bool Invoke(XmlDictionary<long, long> map, long key, ref long value) => map.TryGetValue(key, out value);
        }
        private static class SingletonHolder873
        {
            internal static bool TryGetValue(XmlDictionary<long, HashSet<long>> map, long key, ref HashSet<long> value) => map.TryGetValue(key, out value);
            internal static bool Invoke(XmlDictionary<long, HashSet<long>> map, long key, ref HashSet<long> value) => map.TryGetValue(key, out value);
        }
        private static class SharedHolder037
        {
            internal static bool Remove(HashSet<long> set, long id) => set.Remove(id);
            internal static bool Invoke(HashSet<long> set, long id) => set.Remove(id);
        }
        private static class SingletonHolder03612 { internal static void SetParent(XmlDictionary<long, long> map, long key, long parent) => map[key] = parent; }
        private static class Sentinel1322 { internal static void Add(XmlDictionary<long, HashSet<long>> map, long key, HashSet<long> set) => map.Add(key, set); }
        private static class SingletonHolder0442 { internal static bool Add(HashSet<long> set, long id) => set.Add(id); }
        private static class SingletonHolder1052 { internal static void Add(List<int> list, int id) => list.Add(id); }
        private static class InstanceHolder12114 { internal static List<int> GetOwnerIds(AccessRight r) => r.ValidityTimeIds; }
        private static class Singleton132 { internal static List<int> GetLiftFloors(AccessRight r) => r.FloorIds; }
        private static class Holder1093 { internal static List<int> GetLiftFloorLists(AccessRight r) => r.AccessZoneIds; }
        private static class InstanceHolder0873 { internal static bool TryGetValue(ConcurrentDictionary<long, int> map, long key, ref int value) => map.TryGetValue(key, out value); }
        private static class Holder1282 { internal static ConcurrentDictionary<long, int> GetLiftFloorMap(VeldadexElevatorService2 s) => s.FloorMappings; }
        private static class SingletonHolder12916 { internal static List<LiftCar> GetLiftCars(LiftCarList list) => list.LiftCars; }

        // AccessProfileSync.Schedules: time periods and holidays of a permission group.
        private static class SentinelHolder006 { internal static List<DBObject> Call() => new List<DBObject>(); }
        private static class SingletonHolder1365 { internal static object Invoke(DBObject item) => item.GetIdentity(); }
        private static class StaticHolder089 { internal static void Invoke(AccessSchedule s, TimePeriod period) => s.AssociatedTimePeriod = period; }
        private static class InstanceHolder12315 { internal static List<Holiday> Invoke(AccessSchedule s) => s.AssociatedHolidays; }
        private static class DefaultHolder102 { internal static void Invoke(List<Holiday> holidays, Holiday holiday) => holidays.Add(holiday); }
        private static class SingletonHolder0936 { internal static void Invoke(List<DBObject> items, DBObject item) => items.Add(item); }
        /// <summary>An object that was linked before and is gone now, handed on as deleted.</summary>
        private static class Singleton122 { internal static DBObject Call(long id) => new DeletedEntity { ID = id }; }
        private static class LiftHolder104 { internal static bool Invoke(XmlDictionary<long, long> map, long key) => map.Remove(key); }
        private static class StaticHolder132 { internal static bool Invoke(XmlDictionary<long, HashSet<long>> map, long key) => map.Remove(key); }
        private static class Sentinel010 { internal static List<Holiday> Invoke(TimePeriod period) => period.Holidays; }
        private static class GraniteToken { internal static void Invoke(List<DBObject> items, IEnumerable<Holiday> holidays) => items.AddRange(holidays); }

        // AccessProfileSync.Processing: connection watch.
        private static class Translator { internal static string Translate(string text) => IXLAVO.Util.TS.Translate(text); }

        private bool IsOffline => ConnectionMonitor.Current.IsOffline(ClientId);

        private void ConfigureUpdates(ReviewBuilder review)
        {
            review.Transition = StatusTransition;
        }

        /// <summary>Runs the card's own snippet (its template's) when it has one, else the service's card codec.</summary>
        private string RunSnippet(Card card, string snippet, CodeSnippetCardCodec codec)
        {
            return GetCardValue(card, "", string.IsNullOrWhiteSpace(snippet) ? codec : new CodeSnippetCardCodec(snippet));
        }
    }

    internal static class LiftSyncExtensions
    {
        internal static EntityType ToEntityType(this long id) => NaturalKey.GetEntityType(id);

        internal static EntityType GetEntityType(this Entity entity) => NaturalKey.GetEntityType(entity.ID);

        internal static EntityType GetEntityType(this DeletedEntity entity) => NaturalKey.GetEntityType(entity.ID);
    }

    /// <summary>The lift system links a sync reports as reachable or not, by the sync's client id.</summary>
    public class ConnectionMonitor
    {
        public static ConnectionMonitor Current { get; } = new ConnectionMonitor();

        private readonly ConcurrentDictionary<Guid, ISyncState> registered = new ConcurrentDictionary<Guid, ISyncState>();
        private readonly ConcurrentDictionary<Guid, bool> offline = new ConcurrentDictionary<Guid, bool>();

        public void Register(ISyncState sync) => registered[sync.SourceId] = sync;

        public void Unregister(Guid id)
        {
            registered.TryRemove(id, out _);
            offline.TryRemove(id, out _);
        }

        public void SetOnline(Guid id) => offline[id] = false;

        public void SetOffline(Guid id) => offline[id] = true;

        public bool IsOffline(Guid id) => offline.TryGetValue(id, out bool value) && value;
    }

    /// <summary>A permission group that the lift system's profile format cannot carry.</summary>
    public class IntegribusException : Exception
    {
        public IntegribusException(string message) : base(message)
        {
        }
    }

    /// <summary>A phone credential (no card kind of this code base is one yet).</summary>
    public interface MobilePass
    {
    }
}

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    public partial class AccessRight
    {
        /// <summary>Set for a deny rule: the right takes the zones away instead of granting them.</summary>
        [JsonProperty(PropertyName = "deny")]
        public bool Deny { get; set; }

        /// <summary>Single floors granted beside the zones (lift system floor numbers).</summary>
        [JsonProperty(PropertyName = "floor_ids")]
        public List<int> FloorIds { get; set; } = new List<int>();
    }

    /// <summary>The keys the profile sync files the lift system's objects under.</summary>
    public static class Constants
    {
        public static int GetAccessZoneIndex(AccessZone zone) => zone.Id;
        public static int GetAccessRightIndex(AccessRight right) => right.Id;
        public static int GetProfileIndex(Profile profile) => profile.Id;
        public static int GetProfileIndex(long profileId) => (int)profileId;
        public static int GetValidityTimeIndex(ValidityTime time) => time.Id;
        /// <summary>Special days are numbered from their holiday's id plus 100 (AccessProfileSync.CreateSpecialDay).</summary>
        public static int GetSpecialDayIndex(SpecialDay day) => (int)day.DayNo;
    }

    /// <summary>Fresh empty values for the parts of a profile update that have nothing to send.</summary>
    public static class PrimitiveConstants
    {
        public static List<T> EmptyList<T>() => new List<T>();

        public static TimeProfiles EmptyTimeProfiles() => new TimeProfiles();
    }

    public partial class UpdateProfileRequest
    {
        public static UpdateProfileRequest GetNewRequest() => new UpdateProfileRequest();

        [JsonProperty(PropertyName = "del_access_zones")]
        public List<AccessZone> DelAccessZones { get; set; }

        [JsonProperty(PropertyName = "del_access_rights")]
        public List<AccessRight> DelAccessRights { get; set; }

        [JsonProperty(PropertyName = "del_locked_devices")]
        public List<LockedDevice> DelLockedDevs { get; set; }

        [JsonProperty(PropertyName = "del_profiles")]
        public List<Profile> DelProfiles { get; set; }
    }
}
