/*
 * Turns an object graph into a compact binary stream and back, using a BinaryWriter or
 * BinaryReader plus a shared SerializationContext that remembers objects, assembly names and type
 * names already seen. SerializeObject and DeserializeObject mirror each other: each picks a branch
 * from the declared (expected) type and, for class or interface slots, a one-byte payload token,
 * then recurses through fields, array elements or SerializationInfo members. Primitive, enum and
 * struct slots are written bare, with no token. Class slots get a token, optional type metadata
 * and back-reference handling. Reading only works if the reader visits members and registers
 * objects in exactly the order the writer did.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using IXLAVO.Util.FastAccessors;

namespace IXLAVO.Util.CompactSerializer {
    /// <summary>
    /// Each constructor sets only the writer or only the reader, so one instance can only serialize
    /// or only deserialize.
    /// </summary>
    public class SerializationCore {
        private BinaryWriter writer;
        private BinaryReader reader;
        /// <summary>
        /// Shared by every recursive call, so the ids its caches hand out stay consistent for the
        /// whole stream.
        /// </summary>
        private SerializationContext serializationContext;

        internal SerializationCore(BinaryWriter writer, SerializationContext serializationContext) {
            this.writer = writer;
            this.serializationContext = serializationContext;
        }

        internal SerializationCore(BinaryReader reader, SerializationContext serializationContext) {
            this.reader = reader;
            this.serializationContext = serializationContext;
        }

        /// <summary>
        /// The expected type is the declared type of the slot being written; when it is omitted it
        /// is object, so every non-null value gets a payload token.
        /// </summary>
        public void SerializeObject(object graph, Type expectedType = null) {
            if (null == expectedType) {
                expectedType = typeof(object);
            }

            if (graph == null) {
                writer.Write((byte)PayloadType.NULL);
                return;
            }

            Type type = graph.GetType();

            // Primitve Types
            if (IsPrimitiveType(expectedType)) {
                // The declared type already tells the reader what follows, so the value is written
                // bare; an int field holding 5 costs exactly four bytes.
                WritePrimitive(type, graph, false);
                return;
            }

            // Enum
            if (IsEnumType(expectedType)) {
                WriteEnum(type, graph);
                return;
            }

            // Subclass of object, so we might have a backreference, might have a new object
            SerializationInfo serializationInfo = null;
            if (IsSerializableObject(expectedType)) {
                // Check if we have already seen this object, if yes just write a back reference
                if (IsSerializableObject(type)) {
                    // A non-negative id means this instance was written earlier, so only the token
                    // and the id go out; this keeps shared references shared and stops cycles from
                    // recursing forever.
                    int objId = serializationContext.CacheObject(graph);
                    if (objId >= 0) {
                        writer.Write((byte)PayloadType.BACKREFERENCE);
                        writer.Write(objId);
                        return;
                    }
                }

                // Write object info
                PayloadType payloadType = PayloadTypeConverter.GetPayloadToken(type);
                // When the runtime type equals the declared type, the reader can use its own
                // declared type, so no type metadata is written. A field declared Foo holding a
                // Foo writes only the token; holding a subclass Bar writes OBJECT_SUBCLASS
                // followed by assembly and type names.
                if (PayloadType.OBJECT_SUBCLASS == payloadType && type.Equals(expectedType)) {
                    payloadType = PayloadType.OBJECT_STATIC;
                }

                WritePayloadType(payloadType);
                if (PayloadType.OBJECT_SUBCLASS == payloadType || PayloadType.ARRAY_OBJECTS == payloadType) {
                    WriteType(type);
                }

                // Handle serializable structures
                var surrogate = serializationContext.GetSurrogate(type);
                // A surrogate from the context wins over ISerializable. Either way the collected
                // members are written instead of the fields, and ObjectType may have been changed
                // by the callee.
                if (surrogate != null) {
                    serializationInfo = new SerializationInfo(graph.GetType(), new FormatterConverter());
                    surrogate.GetObjectData(graph, serializationInfo, serializationContext.Context);
                    type = serializationInfo.ObjectType;
                } else if (graph is ISerializable) {
                    serializationInfo = new SerializationInfo(graph.GetType(), new FormatterConverter());
                    (graph as ISerializable).GetObjectData(serializationInfo, serializationContext.Context);
                    type = serializationInfo.ObjectType;
                }

                if (serializationInfo != null) {
                    WriteObject(serializationInfo);
                    return;
                }
            }

            // Primitve Types
            if (IsPrimitiveType(type)) {
                // Reached when the declared type is object or an interface but the value is a
                // boxed primitive; the token was written above, then the raw value follows.
                WritePrimitive(type, graph, false);
                return;
            }

            // Enum
            if (type.IsEnum) {
                WriteEnum(type, graph);
                return;
            }

            // Array of primitives, we won't write meta data for each element
            if (type.IsArray) {
                // Elements are written against the array's element type, so an int[] writes no
                // per-element tokens.
                WriteSimpleArray(type, graph as Array);
                return;
            }

            // Object
            WriteObjectGraph(type, graph);
            return;
        }

        /// <summary>
        /// Must be called with the same expected type the writer used for this slot, otherwise the
        /// branches disagree and the stream is misread.
        /// </summary>
        public object DeserializeObject(Type expectedType = null) {
            if (null == expectedType) {
                expectedType = typeof(object);
            }

            if (IsPrimitiveType(expectedType)) {
                return ReadPrimitive(expectedType);
            }

            Type type = expectedType;

            if (IsSerializableObject(expectedType)) {
                // Check if we have already seen this object, if yes just read a back reference
                PayloadType payloadType = ReadPayloadType();
                // A zero token byte yields null.
                if ((byte)payloadType == 0) {
                    return null;
                }

                if (PayloadType.BACKREFERENCE == payloadType) {
                    return serializationContext.GetCachedObject(reader.ReadInt32());
                }

                // SUBCLASS and ARRAY_OBJECTS tokens carry type metadata to read next;
                // OBJECT_STATIC falls back to the declared type.
                type = PayloadTypeConverter.GetPayloadType(payloadType);
                if (PayloadType.OBJECT_SUBCLASS == payloadType || PayloadType.ARRAY_OBJECTS == payloadType) {
                    type = ReadType();
                } else if (PayloadType.OBJECT_STATIC == payloadType) {
                    type = expectedType;
                }

                // See if we have a surrogate that will handle it
                var surrogate = serializationContext.GetSurrogate(type);
                if (surrogate != null) {
                    // The instance is created without running a constructor and cached before its
                    // members are read, so back references inside those members resolve to it.
                    // Value types are not cached, matching the writer, which only caches class
                    // instances.
                    object graph = FormatterServices.GetUninitializedObject(type);
                    if (type.IsClass) {
                        serializationContext.CacheObject(graph);
                    }

                    SerializationInfo info = ReadObjectInfo(type);
                    // The surrogate may return a different object, and that object is what the
                    // caller gets.
                    graph = surrogate.SetObjectData(graph, info, serializationContext.Context, null);
                    return graph;
                } else if (typeof(ISerializable).IsAssignableFrom(type)) {
                    return ReadObjectGraphFromSerializationInfo(type);
                }
            }

            // Handle primative values
            if (IsPrimitiveType(type)) {
                return ReadPrimitive(type);
            }

            // Enumeration values
            if (type.IsEnum) {
                return ReadEnum(type);
            }

            if (type.IsArray) {
                return ReadArray(type);
            }

            // Anything left is a class or struct read field by field.
            return ReadObjectGraph(type);
        }

        private object ReadObjectGraphFromSerializationInfo(Type type) {
            var obj = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            if (type.IsClass) {
                int objId = serializationContext.CacheObject(obj);
            }

            // Members are read with object as the expected type, matching WriteObject, where each
            // value carries its own token.
            SerializationInfo info = ReadObjectInfo(type);
            object result = serializationContext.ConstructSerializable(type, obj, info);
            // This deserializer will call IDeserializationCallback before deserializing all nested graphs
            if (obj is IDeserializationCallback) {
                (obj as IDeserializationCallback).OnDeserialization(null);
            }

            // An IObjectReference supplies the object actually handed back to the caller.
            if (obj is IObjectReference objectReference) {
                return objectReference.GetRealObject(serializationContext.Context);
            }

            return obj;
        }

        /// <summary>
        /// Writes a two-part header. The first time a type appears, both names go out in full; a
        /// later object of the same type writes ASSEMBLY_BACKREFERENCE plus id and
        /// TYPE_BACKREFERENCE plus id, ten bytes in all.
        /// </summary>
        private void WriteType(Type type) {
            int assemblyId = serializationContext.CacheAssemblyName(type.Assembly.FullName);
            if (assemblyId < 0) {
                writer.Write((byte)PayloadType.ASSEMBLY);
                writer.Write(type.Assembly.FullName);
            } else {
                writer.Write((byte)PayloadType.ASSEMBLY_BACKREFERENCE);
                writer.Write(assemblyId);
            }

            int typeId = serializationContext.CacheTypeName(type.FullName);
            if (typeId < 0) {
                writer.Write((byte)PayloadType.TYPE);
                writer.Write(type.FullName);
            } else {
                writer.Write((byte)PayloadType.TYPE_BACKREFERENCE);
                writer.Write(typeId);
            }
        }

        /// <summary>
        /// Full names read from the stream are cached in the order they appear, so the ids match
        /// those the writer assigned. Any token other than ASSEMBLY_BACKREFERENCE is treated as a
        /// literal name.
        /// </summary>
        private Type ReadType() {
            PayloadType payloadType = ReadPayloadType();
            if (PayloadType.NULL == payloadType) {
                return null;
            }

            string assemblyName;
            if (PayloadType.ASSEMBLY_BACKREFERENCE == payloadType) {
                assemblyName = serializationContext.GetCachedAssemblyName(reader.ReadInt32());
            } else {
                assemblyName = reader.ReadString();
                int id = serializationContext.CacheAssemblyName(assemblyName);
            }

            payloadType = ReadPayloadType();
            string typeName;
            if (PayloadType.TYPE_BACKREFERENCE == payloadType) {
                typeName = serializationContext.GetCachedTypeName(reader.ReadInt32());
            } else {
                typeName = reader.ReadString();
                int id = serializationContext.CacheTypeName(typeName);
            }

            Type type = serializationContext.ResolveType(assemblyName, typeName);
            if (null == type) {
                // Raised when the context cannot resolve the assembly and type names in this
                // process.
                throw new SerializationException(string.Format("Attempt to deserialize type '{0}' not known to this process", typeName));
            }

            return type;
        }

        /// <summary>
        /// Layout is the member count, then a name string and a self-describing value for each
        /// member.
        /// </summary>
        private void WriteObject(SerializationInfo serializationInfo) {
            writer.Write(serializationInfo.MemberCount);

            var enumerator = serializationInfo.GetEnumerator();
            while (enumerator.MoveNext()) {
                var entry = enumerator.Current;
                writer.Write(entry.Name);
                SerializeObject(entry.Value);
            }
        }

        private SerializationInfo ReadObjectInfo(Type type) {
            SerializationInfo info = new SerializationInfo(type, new FormatterConverter());
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i) {
                string name = reader.ReadString();
                object value = DeserializeObject(typeof(object));
                info.AddValue(name, value);
            }

            return info;
        }

        /// <summary>
        /// Layout for a non-byte array is the rank, each dimension length, then the elements. For
        /// int[2,3] that is 2, 2, 3 and six ints. foreach over a multidimensional array moves the
        /// last index fastest, so the elements are in row-major order.
        /// </summary>
        private void WriteSimpleArray(Type arrayType, Array array) {
            if (null == array) {
                writer.Write(-1);
            } else if (arrayType.Equals(typeof(byte[]))) {
                writer.Write(array.Length);
                writer.Write(array as byte[]);
            } else {
                writer.Write(array.Rank);
                for (int i = 0; i < array.Rank; ++i) {
                    writer.Write(array.GetLength(i));
                }

                Type type = arrayType.GetElementType();

                foreach (var value in array) {
                    SerializeObject(value, type);
                }
            }
        }

        private Array ReadArray(Type arrayType) {
            int rank = reader.ReadInt32();
            if (rank < 0) {
                return null;
            } else if (arrayType.Equals(typeof(byte[]))) {
                // For byte[] the first int read is the length, not a rank.
                byte[] arrayOut = reader.ReadBytes(rank);
                serializationContext.CacheObject(arrayOut);
                return arrayOut;
            }

            int totalElements;
            int[] dimensions = new int[rank];
            for (int i = 0; i < rank; ++i) {
                dimensions[i] = reader.ReadInt32();
            }

            // The element count is the product of the dimensions; any zero dimension means no
            // elements are read.
            totalElements = dimensions[0];
            for (int i = 1; i < dimensions.Length; ++i) {
                totalElements *= dimensions[i];
            }

            Array arrayAll = Array.CreateInstance(arrayType.GetElementType(), dimensions);
            // Cached before the elements so an element referring back to this array resolves. The
            // order matches the writer, which cached the array in SerializeObject before writing
            // its elements.
            serializationContext.CacheObject(arrayAll);
            Type elementType = arrayType.GetElementType();
            int[] currentIndex = new int[rank];
            for (int i = 0; i < totalElements; ++i) {
                object value = DeserializeObject(elementType);
                arrayAll.SetValue(value, currentIndex);
                // Advances the index like an odometer. For dimensions [2,3] the sequence is [0,0],
                // [0,1], [0,2]; the last index then reaches 3, resets to 0 and carries, giving
                // [1,0].
                currentIndex[currentIndex.Length - 1]++;
                for (int j = currentIndex.Length - 1; j >= 0; --j) {
                    // The j > 0 guard never wraps the first index; after the final element it is
                    // left at its length, but the loop has already ended.
                    if (currentIndex[j] == dimensions[j] && j > 0) {
                        currentIndex[j] = 0;
                        ++currentIndex[j - 1];
                    } else {
                        break;
                    }
                }
            }

            return arrayAll;
        }

        /// <summary>
        /// Dispatches on the full type name. Every call in this class passes includeToken as false,
        /// so no token is written here. The byte layout comes from BinaryWriter; strings, for
        /// example, are length-prefixed.
        /// </summary>
        private void WritePrimitive(Type type, object value, bool includeToken = false) {
            if (includeToken) {
                WritePayloadType(PayloadTypeConverter.GetPayloadToken(type));
            }

            switch (type.ToString()) {
            case "System.Boolean":
                writer.Write((bool)value);
                return;

            case "System.SByte":
                writer.Write((sbyte)value);
                return;

            case "System.Int16":
                writer.Write((short)value);
                return;

            case "System.Int32":
                writer.Write((int)value);
                return;

            case "System.Int64":
                writer.Write((long)value);
                return;

            case "System.Byte":
                writer.Write((byte)value);
                return;

            case "System.UInt16":
                writer.Write((ushort)value);
                return;

            case "System.UInt32":
                writer.Write((uint)value);
                return;

            case "System.UInt64":
                writer.Write((ulong)value);
                return;

            case "System.Single":
                writer.Write((float)value);
                return;

            case "System.Double":
                writer.Write((double)value);
                return;

            case "System.Decimal":
                writer.Write((decimal)value);
                return;

            case "System.Char":
                writer.Write((char)value);
                return;

            case "System.String":
                writer.Write((string)value);
                return;

            case "System.DateTime":
                // ToBinary packs the ticks and the Kind into one long, which FromBinary restores
                // on read.
                writer.Write(((DateTime)value).ToBinary());
                return;

            case "System.Guid":
                // Always 16 bytes, which is exactly what ReadPrimitive reads back.
                writer.Write(((Guid)value).ToByteArray());
                return;

            case "System.Type":
            // Type instances report System.RuntimeType as their runtime type, so both names reach
            // WriteType.
            case "System.RuntimeType":
                WriteType((Type)value);
                return;
            }

            // Any other type, including CLR primitives not listed above, ends here.
            throw new SerializationException(string.Format("The type {0} cannot be Serialized as a primitive type", type.ToString()));
        }

        /// <summary>
        /// Must consume exactly the bytes WritePrimitive produced for the same type name.
        /// </summary>
        private object ReadPrimitive(Type type) {
            switch (type.ToString()) {
            case "System.Boolean":
                return reader.ReadBoolean();

            case "System.SByte":
                return reader.ReadSByte();

            case "System.Int16":
                return reader.ReadInt16();

            case "System.Int32":
                return reader.ReadInt32();

            case "System.Int64":
                return reader.ReadInt64();

            case "System.Byte":
                return reader.ReadByte();

            case "System.UInt16":
                return reader.ReadUInt16();

            case "System.UInt32":
                return reader.ReadUInt32();

            case "System.UInt64":
                return reader.ReadUInt64();

            case "System.Single":
                return reader.ReadSingle();

            case "System.Double":
                return reader.ReadDouble();

            case "System.Decimal":
                return reader.ReadDecimal();

            case "System.Char":
                return reader.ReadChar();

            case "System.String":
                return reader.ReadString();

            case "System.DateTime":
                return DateTime.FromBinary(reader.ReadInt64());

            case "System.Guid":
                return new Guid(reader.ReadBytes(16));

            case "System.Type":
            case "System.RuntimeType":
                return ReadType();
            }

            throw new SerializationException(string.Format("The type {0} cannot be Deserialized as a primative type", type.ToString()));
        }

        /// <summary>
        /// Only the underlying integer value is written. An enum backed by byte costs one byte, and
        /// the reader must know the enum type from elsewhere.
        /// </summary>
        private void WriteEnum(Type type, object value) {
            Type underlyingType = type.GetEnumUnderlyingType();
            WritePrimitive(underlyingType, value, false);
        }

        /// <summary>
        /// A null type makes it read type metadata from the stream first. Enum.ToObject also
        /// accepts values that match no named member.
        /// </summary>
        private object ReadEnum(Type type) {
            if (null == type) {
                type = ReadType();
            }

            Type underlyingType = type.GetEnumUnderlyingType();
            return Enum.ToObject(type, ReadPrimitive(underlyingType));
        }

        /// <summary>
        /// Writes no field count or names. The reader depends on GetFieldAccessors returning the
        /// same fields in the same order for this type.
        /// </summary>
        private void WriteObjectGraph(Type type, object obj) {
            foreach (var property in serializationContext.GetFieldAccessors(type)) {
                object value = property.GetValue(obj);
                // We are using the declared type of the field to get the type metadata because If the declared type is a class or struct and the runtime type of the instance
                // differs the deserialize won't have enough info to know
                SerializeObject(value, property.FieldInfo.FieldType);
            }
        }

        /// <summary>
        /// Created without a constructor and cached before any field is read, so fields that point
        /// back to this object resolve.
        /// </summary>
        private object ReadObjectGraph(Type type) {
            object result = FormatterServices.GetUninitializedObject(type);
            // Structs are not cached, matching SerializeObject, which caches only class instances.
            if (type.IsClass) {
                serializationContext.CacheObject(result);
            }

            foreach (var property in serializationContext.GetFieldAccessors(type)) {
                object value = DeserializeObject(property.FieldInfo.FieldType);
                property.SetValue(result, value);
            }

            // This deserializer will call IDeserializationCallback before deserializing all nested graphs
            if (result is IDeserializationCallback) {
                (result as IDeserializationCallback).OnDeserialization(null);
            }

            return result;
        }

        /// <summary>
        /// Besides CLR primitives, the listed types also count as primitive, so they are written by
        /// value and never as back references; the same string referenced twice is written twice.
        /// </summary>
        private static bool IsPrimitiveType(Type type) {
            if (type.IsPrimitive) {
                return true;
            }

            switch (type.ToString()) {
            case "System.String":
            case "System.DateTime":
            case "System.Decimal":
            case "System.Guid":
            case "System.Type":
            case "System.RuntimeType":
                return true;

            default:
                return false;
            }
        }

        private static bool IsEnumType(Type type) {
            return type.IsEnum;
        }

        /// <summary>
        /// True only for types in a namespace starting with System.Collections that implement
        /// IEnumerable and have a public constructor with a parameter assignable to IEnumerable.
        /// </summary>
        private static bool IsCollectionType(Type type) {
            if (type.Namespace.StartsWith("System.Collections")) {
                if (typeof(IEnumerable).IsAssignableFrom(type)) {
                    var enumConstructor = type.GetConstructors().Where(c => c.GetParameters().Any(p => typeof(IEnumerable).IsAssignableFrom(p.ParameterType))).FirstOrDefault();
                    if (null != enumConstructor) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True for classes, including arrays, and for interfaces, but not for the primitive list;
        /// structs and enums return false.
        /// </summary>
        private bool IsSerializableObject(Type type) {
            if (type.IsClass || type.IsInterface) {
                return !IsPrimitiveType(type);
            }

            return false;
        }

        /// <summary>
        /// Each token is a single byte.
        /// </summary>
        private void WritePayloadType(PayloadType payloadType) {
            writer.Write((byte)payloadType);
        }

        private PayloadType ReadPayloadType() {
            return (PayloadType)reader.ReadByte();
        }

        /// <summary>
        /// Single throws unless the type has exactly one generic argument.
        /// </summary>
        private Type GetArgumentType(Type type) {
            return type.GetGenericArguments().Single();
        }

        /// <summary>
        /// First throws when no public constructor takes a parameter assignable to IEnumerable.
        /// </summary>
        private ConstructorInfo GetEnumerableConstructor(Type type) {
            var constructors = type.GetConstructors();
            return constructors.Where(c => c.GetParameters().Any(p => typeof(IEnumerable).IsAssignableFrom(p.ParameterType))).First();
        }

        // End of class SerializationCore
    }
    
    // End of namespace IXLAVO.Util.CompactSerializer
}
