/*
 * Applies add and delete requests, given as typed ids, to an existing list of DBObject-derived
 * items, and writes such lists as arrays of entity JSON. Reading fills an UpdateList, creates
 * identity-only objects for new ids of a permitted type, and then removes the listed ids. The same
 * list instance is edited and returned. Writing does not produce the UpdateList shape; it emits
 * one BuildEntityJson object per item.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WebInterface;
using IXLAVO.Integriti.WebInterface.Models;
using IXLAVO.ORM;
using IXLAVO.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IXLAVO.Integriti.WebInterface
{
    /// <summary>
    /// Request body read by UpdateListConverter, holding the ids to attach and the ids to detach.
    /// </summary>
    public class UpdateList
    {
        public List<TypedId> ToAdd = new List<TypedId>();
        public List<TypedId> ToDelete = new List<TypedId>();
    }
}

namespace ActionCommands
{
    public class UpdateListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            if (objectType.IsGenericList())
            {
                return typeof(DBObject).IsAssignableFrom(objectType.GetGenericArguments()[0]);
            }

            return false;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var list = existingValue as IList;
            var existingObjects = list.OfType<DBObject>();
            // Built before any adds, so ToDelete can only remove items that were in the list on
            // entry, matched by identity string.
            var dictionary = existingObjects.ToDictionary(dbObject => dbObject.GetIdentity().ToString(), dbObject => dbObject);
            var listType = objectType.GetGenericArguments()[0];
            var update = new UpdateList();

            serializer.Populate(reader, update);

            foreach (var item in update.ToAdd)
            {
                if (!string.IsNullOrEmpty(item.Id) && !string.IsNullOrEmpty(item.Type))
                {
                    if (!dictionary.ContainsKey(item.Id))
                    {
                        var info = DBObjectTypeInfo.Get(item.Type);
                        // Types that are neither the list's element type nor a subtype of it are
                        // skipped.
                        if (!listType.IsAssignableFrom(info.Type))
                        {
                            continue;
                        }
                        // The string id is converted to the primary key's type before it becomes
                        // the new object's identity, for example "42" to 42 for an integer key.
                        var id = Convert.ChangeType(item.Id, info.ORMTypeInfo.PrimaryKey.TargetType);
                        var newObject = Activator.CreateInstance(info.Type);
                        ORMUtilities.SetEntityIdentity(newObject, id);
                        ORMUtilities.AcceptEntityChanges(newObject);
                        list.Add(newObject);
                    }
                }
            }
            foreach (var item in update.ToDelete)
            {
                if (dictionary.TryGetValue(item.Id, out var item1))
                {
                    list.Remove(item1);
                }
            }


            return existingValue;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var enumerable = value as IEnumerable;
            var array = new JArray();

            foreach (var item in enumerable)
            {
                var jObject = WebHelpers.BuildEntityJson(item);

                array.Add(jObject);
            }

            serializer.Serialize(writer, array);
        }
    }
}
