/*
 * Json.NET converters and value providers for ORM entities. EntityJsonConverter writes full entity
 * JSON through WebHelpers but reads back only a reference, which is an empty instance carrying
 * just its identity. TimeSpanJsonConverter inherits its CanConvert test and replaces both
 * directions with its own formatting. CardListJsonConverter edits a card list in place: it loads
 * unknown cards through its session, populates and saves cards that carry data, drops key-only
 * cards and reorders indexed ones. The value providers mask a string property and expose an
 * entity's state summary as read-only text.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ActionCommands
{
    public class EntityJsonConverter : JsonConverter
    {
        public EntityJsonConverter()
        {
            
        }
        public override bool CanConvert(Type objectType)
        {
            return typeof(Entity).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// Expects {"$type": {"Key": ..., "DBObjectTypeName": ...}}. Null JSON or any missing part
        /// gives null. Nothing is loaded; only the identity is set on a new instance.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jo = (JObject)serializer.Deserialize(reader);
            if (jo == null)
                return null;
            if (jo["$type"] == null || jo["$type"]["Key"] == null || jo["$type"]["DBObjectTypeName"] == null)
                return null;
            var objectTypeString = ("" + jo["$type"]["Key"]);
            var objectName = ("" + jo["$type"]["DBObjectTypeName"]);

            object id = objectTypeString;
            var objInfo = DBObjectTypeInfo.Get(objectName);
            // The key arrives as text and is converted to the primary key's type, so "42" becomes
            // the integer 42 for an integer key.
            id = Convert.ChangeType(id, objInfo.ORMTypeInfo.PrimaryKey.TargetType);
            var target = Activator.CreateInstance(objInfo.Type);
            ORMUtilities.SetEntityIdentity(target, id);
            if (target is Partition partition)
            {
                partition.PartitionID = partition.ID;
            }
            ORMUtilities.AcceptEntityChanges(target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JObject jo = WebHelpers.BuildEntityJson(value);
            serializer.Serialize(writer, jo);
        }
    }
}
namespace ActionCommands
{
    public class CardListJsonConverter : JsonConverter
    {
        private readonly ISession session;

        public CardListJsonConverter(ISession session)
        {
            this.session = session;
        }
        public override bool CanConvert(Type objectType)
        {
            // Needs a session because unknown keys are loaded through it. Applies only to generic
            // lists whose element type is Card or derives from it.
            return session != null && Misc.IsGenericList(objectType) && typeof(Card).IsAssignableFrom(objectType.GetGenericArguments()[0]);
        }

        /// <summary>
        /// Mutates existingValue instead of building a new list. Items without a Key are skipped.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            System.Collections.IList list = existingValue as System.Collections.IList;
            // Matching compares identities as text, which is the same form the JSON Key is turned
            // into.
            var existing = list.OfType<DBObject>().ToDictionary(e => "" + e.GetIdentity(), e => e);
            var t = objectType.GetGenericArguments()[0];
            List<(DBObject entity, int index)> orderedEntities = new List<(DBObject entity, int index)>();
            foreach (var jo in JToken.ReadFrom(reader).ToList().OfType<JObject>().ToList())
            {
                bool containsKey = jo.ContainsKey("Key");
                bool hasIndex = jo.ContainsKey("index");
                bool containsData = jo.ContainsKey("Data");
                if (!containsKey) continue;
                object keyValue = jo["Key"];
                if (!existing.TryGetValue("" + keyValue, out var entity))
                {
                    // A key that is not in the list is loaded from the session. It enters the list
                    // only if the item also has an index, through the reinsertion below.
                    var dbTypeInfo = DBObjectTypeInfo.Get(t);
                    keyValue = Convert.ChangeType(keyValue, dbTypeInfo.ORMTypeInfo.PrimaryKey.TargetType);
                    entity = (DBObject)session.GetObject(dbTypeInfo.Type, keyValue);
                    var k = ORMUtilities.AcceptEntityChanges(entity);
                }

                if (containsData)
                {
                    var dataReader = jo["Data"].CreateReader();

                    // The same serializer populates the entity, so these converters also apply to
                    // its properties.
                    serializer.Populate(dataReader, entity);
                    session.Save(entity);
                }

                if (hasIndex)
                {
                    orderedEntities.Add((entity, (int)jo["index"]));
                }
                // remove the entities that are just keys
                if (!containsData && !hasIndex)
                {
                   list.Remove(entity);
                }
            }

            // Entities are placed in ascending index order: each is removed, then inserted at its
            // index. For example, list A, B, C with C at index 0 becomes C, A, B.
            if (orderedEntities.Count() != 0)
            {
                orderedEntities.Sort((e1, e2) => e1.index.CompareTo(e2.index));
                orderedEntities.ForEach(e =>
                {
                    list.Remove(e.entity);
                    list.Insert(e.index, e.entity);
                });
            }
            // already modified the list, so no need to return it.

            return existingValue;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
namespace ActionCommands
{
    /// <summary>
    /// Reads show only whether the string has a value. Writing the placeholder back leaves the real
    /// value unchanged.
    /// </summary>
    public class MaskedPropertyValueProvider : IValueProvider
    {
        private readonly System.ComponentModel.PropertyDescriptor v;

        public MaskedPropertyValueProvider(System.ComponentModel.PropertyDescriptor v)
        {
            this.v = v;
        }

        private static readonly string EMPTY_STRING = "try anything";
        public object GetValue(object target)
        {
            var result = v.GetValue(target);
            var stringResult = result as string;
            // Null, empty and non-string values read as an empty string; any other text reads as
            // the EMPTY_STRING placeholder.
            if (string.IsNullOrEmpty(stringResult)) return "";
            return EMPTY_STRING;
        }

        public void SetValue(object target, object value)
        {
            // A returned placeholder means the field was not edited, so it is ignored. Other
            // values, including empty ones, go through v.
            if (EMPTY_STRING.Equals(value)) return;
            v.SetValue(target, value);
        }
    }
}
namespace ActionCommands
{
    /// <summary>
    /// Returns State.Summary, or an empty string when the target is not an Entity or has no state.
    /// Writes are ignored.
    /// </summary>
    public class EntityStateValueProvider : IValueProvider
    {
        public EntityStateValueProvider()
        {
        }

        public object GetValue(object target)
        {
            Entity entity = target as Entity;
            string result = "";
            if (entity != null && entity.State != null)
            {
                return entity.State.Summary;
            }
            return result;
        }

        public void SetValue(object target, object value)
        {
            
        }
    }
}
namespace ActionCommands
{
    public class TimeSpanJsonConverter : EntityJsonConverter
    {
        public TimeSpanJsonConverter() : base()
        {
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The value must be an Int64 tick count. For example, 9,000,000,000 ticks is written
            // as "00:15:00".
            var l = (System.Int64)value;
            var asTimespan = TimeSpan.FromTicks(l);
            serializer.Serialize(writer, asTimespan.ToString());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var secondsString = serializer.Deserialize(reader) as string;
            if (!string.IsNullOrWhiteSpace(secondsString))
            {
                DateTime ts;
                // Only the time of day is kept, so "00:15:00" reads back as 9,000,000,000 ticks.
                // Blank or unparseable text returns existingValue.
                if (DateTime.TryParse(secondsString, out ts))
                {
                    return ts.TimeOfDay.Ticks;
                }
            }
            return existingValue;
        }
    }
}
