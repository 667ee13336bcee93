/*
 * Mediates between a serializer and its services under one StreamingContext fixed at construction.
 * Object ids go through a per-adapter index table, name and secondary strings through a
 * StringTable, field access and serialization constructors through a MemberCache, and surrogates
 * through an optional selector. Reading an object by id unwraps IObjectReference instances, and
 * type names resolve through a cache that falls back to scanning loaded assemblies.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Collections.Generic;

namespace Utilities {
    class FormatterAdapter
    {
        MemberCache memberCache;
        StreamingContext streamingContext;
        ISurrogateSelector surrogateSelector;
        /// <summary>
        /// Built here with the given sort order, unlike the string table and member cache, which
        /// are passed in.
        /// </summary>
        IndexTable<object> objectTable;
        StringTable stringTable; // To store the names of the types.

        // Note: using dictionary to improve performance. Avoids reflection each time we need a specific type we already found.
        Dictionary<string, Type> typeCache = new Dictionary<string, Type>();


        public FormatterAdapter(
            SortOrder sortOrder,
            StreamingContext context,
            MemberCache cache,
            StringTable strings,
            ISurrogateSelector selector)
        {
            objectTable = new IndexTable<object>(sortOrder);
            streamingContext = context;
            surrogateSelector = selector;
            memberCache = cache;
            stringTable = strings;
        }

        public int GetObjectId(object obj)
        {
            return objectTable.Intern(obj);
        }

        public object ReadObjectById(int id)
        {
            try {
                object obj = objectTable.GetItem(id);
                // An object implementing IObjectReference is replaced by the object it resolves
                // to, using this adapter's context, and this is done again on every read.
                IObjectReference reference = obj as IObjectReference;
                if (reference != null) {
                    return reference.GetRealObject(streamingContext);
                }
                return obj;
            } catch (KeyNotFoundException) {
                throw new SerializationException(ErrorMessages.Resolve(18270));
            }
        }

        public StreamingContext Context
        {
            get { return streamingContext; }
        }

        internal IFieldAccessor[] GetSerializableMembers(Type type)
        {
            return memberCache.GetSerializableFields(type);
        }

        internal object SetObjectData(Type type, object obj, SerializationInfo info)
        {
            return memberCache.InvokeSerializationConstructor(type, obj, info, streamingContext);
        }

        public int GetNameIndex(string name)
        {
            return stringTable.GetNameIndex(name);
        }

        public string GetNameById(int id)
        {
            return stringTable.GetNameById(id);
        }

        public int GetSecondaryIndex(string value)
        {
            return stringTable.GetSecondaryIndex(value);
        }

        public string GetSecondaryById(int id)
        {
            return stringTable.GetSecondaryById(id);
        }

        public ISerializationSurrogate GetSurrogate(Type type)
        {
            // With no selector configured, no type gets a surrogate.
            if (surrogateSelector == null) {
                return null;
            }
            ISurrogateSelector selector;
            return surrogateSelector.GetSurrogate(type, streamingContext, out selector);
        }

        internal Type ResolveType(string assemblyName, string typeName)
        {
            string fullName = string.Format(ErrorMessages.Resolve(13749), typeName, assemblyName);
            Type type;
            // The key combines both names, so one type name under two assemblies is cached as two
            // entries.
            if (typeCache.TryGetValue(fullName, out type)) {
                return type;
            }
            type = Type.GetType(fullName);
            // Type.GetType found nothing, so loaded assemblies are searched for one whose full
            // name equals assemblyName exactly, and the type is looked up by name there.
            if (type == null) {
                Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == assemblyName);
                if (assembly != null) {
                    type = assembly.GetType(typeName);
                }
            }
            // A null result is cached as well, so later calls for the same names return null
            // without searching again.
            typeCache.Add(fullName, type);
            return type;
        }

        private class ObjectEntry
        {
            internal int objectId;
            internal object storedObject;

            public ObjectEntry(int id, object obj)
            {
                objectId = id;
                storedObject = obj;
            }
        }
    }
}
