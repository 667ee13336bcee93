/*
 * Builds and memoizes, per type, the list of field accessors a serializer walks. It also finds and
 * memoizes the (SerializationInfo, StreamingContext) constructor used to rebuild ISerializable
 * objects. All instances share one static factory for creating accessors, but each cache instance
 * keeps its own dictionaries, so a type is reflected over once per instance.
 */
using IXLAVO.Util.FastAccessors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using IXLAVO.Util;

namespace IXLAVO.Util.CompactSerializer
{
    public class FieldAccessorCache
    {
        //Declared field cache per type
        Dictionary<Type, IFieldAccessor[]> fieldCache = new Dictionary<Type, IFieldAccessor[]>();

        Dictionary<Type, ConstructorInfo> constructorCache = new Dictionary<Type, ConstructorInfo>();

        public FieldAccessorCache()
        {

        }
       
        public IFieldAccessor[] GetFieldAccessors(Type type)
        {
            if (!fieldCache.TryGetValue(type, out var fields))
            {
                var fieldList = new List<IFieldAccessor>();
                var baseType = type;
                // Walks from the given type up its base chain and stops before System.Object, the
                // only class here that is assignable from object; fields of derived types
                // therefore come before those of their bases.
                while (baseType != null && !baseType.IsAssignableFrom(typeof(object)))
                {
                    // Ordering by metadata token gives each type's fields a fixed order, so
                    // writing and reading visit them identically.
                    foreach (FieldInfo fieldInfo in baseType.GetFields(
                                                        BindingFlags.Public
                                                        | BindingFlags.Instance
                                                        | BindingFlags.NonPublic
                                                        | BindingFlags.DeclaredOnly)
                            .OrderBy(fi => fi.MetadataToken))
                    {
                        // Fields marked NonSerialized or OptionalField get no accessor.
                        if ((fieldInfo.Attributes & FieldAttributes.NotSerialized) == 0
                            && !Attribute.IsDefined(fieldInfo, typeof(OptionalFieldAttribute)))
                        {
                            fieldList.Add(factory.Create(fieldInfo));
                        }
                    }

                    baseType = baseType.BaseType;
                }

                fields = fieldList.ToArray();
                fieldCache.Add(type, fields);
            }
            return fields;
        }

        public object ConstructISerializableObject(Type type, object instance, SerializationInfo info, StreamingContext context)
        {
            if (!constructorCache.TryGetValue(type, out var ctor))
            {
                ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);

                if (null == ctor)
                {
                    throw new SerializationException(String.Format("no appropriate serialization constructor found for type {0}", type.Name));
                }
                constructorCache.Add(type, ctor);
            }
            // Runs the constructor against the already created instance that is passed in, rather
            // than allocating a new object.
            return ctor.Invoke(instance, new object[] { info, context });
        }

        static FieldAccessorFactory factory = new FieldAccessorFactory();
    }
}
