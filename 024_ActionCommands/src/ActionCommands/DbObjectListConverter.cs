/*
 * Reads a JSON array of change entries into an existing list of DBObject-derived items, editing
 * and returning that same list instance. The Id, Data and VPos keys of each entry decide whether
 * an item is updated, created, removed or moved, and moves are applied only after all edits are
 * done. Writing passes the list to the serializer unchanged.
 */
using IXLAVO.ORM;
using IXLAVO.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ActionCommands
{
    public class DbObjectListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Applies only to generic lists whose element type is DBObject or derives from it.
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
            // Keyed by identity string, so an Id of "42" matches an item whose identity is 42;
            // duplicate identities make ToDictionary throw.
            var dictionary = existingObjects.ToDictionary(dbObject => dbObject.GetIdentity().ToString(), dbObject => dbObject);
            var listType = objectType.GetGenericArguments()[0];
            List<(DBObject, int)> sorted = new List<(DBObject, int)>();

            foreach (var jObject in JToken.ReadFrom(reader).OfType<JObject>().ToList())
            {
                var hasPkey = jObject.ContainsKey("Id");
                var hasVpos = jObject.ContainsKey("VPos");
                var hasData = jObject.ContainsKey("Data");

                if (hasPkey && dictionary.TryGetValue(jObject["Id"].ToString(), out var existing))
                {
                    if (hasData)
                    {
                        using (var subReader = jObject["Data"].CreateReader())
                        {
                            serializer.Populate(subReader, existing);
                        }
                    }

                    if (hasVpos)
                    {
                        sorted.Add((existing, (int)jObject["VPos"]));
                    }

                    // An entry that names an existing item but has neither Data nor VPos is a
                    // delete request.
                    if (!hasData && !hasVpos)
                    {
                        list.Remove(existing);
                    }
                }
                else
                {
                    // An Id that matches nothing is treated as a new item, and an unmatched entry
                    // without Data is ignored.
                    if (hasData)
                    {
                        var newObject = Activator.CreateInstance(listType);

                        using (var subReader = jObject["Data"].CreateReader())
                        {
                            serializer.Populate(subReader, newObject);
                        }

                        _ = list.Add(newObject);

                        if (hasVpos)
                        {
                            sorted.Add(((DBObject)newObject, (int)jObject["VPos"]));
                        }
                    }
                }
            }

            if (sorted.Count() > 0)
            {
                // All moved items are removed first and then inserted in rising VPos order, so
                // each index counts the items already placed. For example, from [A,B,C] with C at
                // 0 and A at 2, removal leaves [B], then [C,B], then [C,B,A].
                sorted.Sort((a, b) => a.Item2.CompareTo(b.Item2));
                sorted.ForEach(set => list.Remove(set.Item1));
                sorted.ForEach(set =>
                {
                    list.Insert(set.Item2, set.Item1);
                });
            }

            return existingValue;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
