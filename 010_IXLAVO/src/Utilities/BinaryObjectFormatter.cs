/*
 * Converts object graphs to and from a compact binary stream, with one instance set up for either
 * writing or reading. WriteObject and ReadObject are mirror images that recurse through fields,
 * array elements and SerializationInfo entries. The declared type of each slot decides the format.
 * Primitives and enums go out untagged. Reference-typed slots start with a one-byte protocol code,
 * which may be followed by a type name or an object id. The shared FormatterAdapter supplies
 * object ids, name tables, surrogates and field lists, so reader and writer must call it in the
 * same order for the stream to line up.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

namespace Utilities
{



public class BinaryObjectFormatter
    {
        /// <summary>
        /// Set only by the writing constructor; a reading instance leaves it null, so each instance
        /// can serve one direction only.
        /// </summary>
        private BinaryWriter writer;
        private BinaryReader reader;
        /// <summary>
        /// Holds the state both directions depend on: object ids for back-references, the assembly
        /// and type name tables, surrogates, the streaming context and the ordered field lists.
        /// </summary>
        private FormatterAdapter adapter;

        internal BinaryObjectFormatter(BinaryWriter binaryWriter, FormatterAdapter formatterAdapter)
        {
            writer = binaryWriter;
            adapter = formatterAdapter;
        }

        internal BinaryObjectFormatter(BinaryReader binaryReader, FormatterAdapter formatterAdapter)
        {
            reader = binaryReader;
            adapter = formatterAdapter;
        }

        #region 通用方法
        /// <summary>
        /// Dispatches on the declared type, not the runtime type, because the reader only knows the
        /// declared type. A null declared type is treated as Object, so the value is tagged. For
        /// example, a String in an Object slot gets a TypeMapper code and then its raw string. A
        /// String field gets only the raw string.
        /// </summary>
        public void WriteObject(Object obj, Type declaredType = null)
        {
            if (null == declaredType)
            {
                declaredType = typeof(Object);
            }
            if (obj == null)
            {
                // A single zero byte stands for null; ReadObject returns null when the code byte
                // it reads is zero.
                writer.Write((Byte)0);
                return;
            }
            Type type = obj.GetType();
            if (IsPrimitiveType(declaredType))
            {
                WritePrimitive(type, obj);
            }
            else if (IsEnumType(declaredType))
            {
                WriteEnum(type, obj);
            }
            else
            {
                SerializationInfo info = null;
                if (IsReferenceType(declaredType))
                {
                    if (IsReferenceType(type))
                    {
                        // A non-negative id means the adapter has already seen this instance. Only
                        // the code byte and the Int32 id are written, and ReadObject resolves it
                        // with ReadObjectById.
                        Int32 objectId = adapter.GetObjectId(obj);
                        if (objectId >= 0)
                        {
                            writer.Write((Byte)ProtocolCode.Code40);
                            writer.Write(objectId);
                            return;
                        }
                    }
                    ProtocolCode code = TypeMapper.FromType(type);
                    if (ProtocolCode.Code1 == code)
                    {
                        // When the runtime type equals the declared type, Code2 replaces Code1 so
                        // no type name is written; the reader takes the declared type instead.
                        if (type.Equals(declaredType))
                        {
                            code = ProtocolCode.Code2;
                        }
                    }
                    WriteCode(code);
                    if (ProtocolCode.Code1 == code || ProtocolCode.Code19 == code)
                    {
                        WriteTypeName(type);
                    }
                    // A surrogate takes precedence over ISerializable. Either way the object is
                    // written as a member count plus name/value pairs, and the field-based path
                    // below is skipped.
                    ISerializationSurrogate surrogate = adapter.GetSurrogate(type);
                    if (null != surrogate)
                    {
                        info = new SerializationInfo(obj.GetType(), new System.Runtime.Serialization.FormatterConverter());
                        surrogate.GetObjectData(obj, info, adapter.Context);
                        type = info.ObjectType;
                    }
                    else if (obj is ISerializable)
                    {
                        info = new SerializationInfo(obj.GetType(), new System.Runtime.Serialization.FormatterConverter());
                        ((ISerializable)obj).GetObjectData(info, adapter.Context);
                        type = info.ObjectType;
                    }
                    if (null != info)
                    {
                        WriteSerializationInfo(info);
                        return;
                    }
                }
                // Reached either for a value-typed slot that is neither primitive nor enum, with
                // no code written, or after the tag above when there is no surrogate and the
                // object is not ISerializable; the runtime type now picks the encoding.
                if (IsPrimitiveType(type))
                {
                    WritePrimitive(type, obj);
                }
                else if (type.IsEnum)
                {
                    WriteEnum(type, obj);
                }
                else if (type.IsArray)
                {
                    WriteArray(type, (System.Array)obj);
                }
                else
                {
                    WriteFields(type, obj);
                }
            }
        }

        /// <summary>
        /// Mirrors WriteObject. Primitive declared types are read raw. Reference declared types
        /// read a code byte first. Any other declared type, such as a struct, goes straight to the
        /// fallback branches using the declared type itself.
        /// </summary>
        public Object ReadObject(Type declaredType = null)
        {
            if (null == declaredType)
            {
                declaredType = typeof(Object);
            }
            if (IsPrimitiveType(declaredType))
            {
                return ReadPrimitive(declaredType);
            }
            Type type = declaredType;
            if (IsReferenceType(declaredType))
            {
                ProtocolCode code = ReadCode();
                if ((Byte)code == 0)
                {
                    return null;
                }
                if (ProtocolCode.Code40 == code)
                {
                    return adapter.ReadObjectById(reader.ReadInt32());
                }
                else
                {
                    // The code byte chooses the concrete type: TypeMapper for built-in codes, a
                    // following type name for Code1 and Code19, or the declared type for Code2.
                    type = TypeMapper.ToType(code);
                    if (ProtocolCode.Code1 == code || ProtocolCode.Code19 == code)
                    {
                        type = ReadTypeName();
                    }
                    else if (ProtocolCode.Code2 == code)
                    {
                        type = declaredType;
                    }
                    ISerializationSurrogate surrogate = adapter.GetSurrogate(type);
                    if (null != surrogate)
                    {
                        // The instance is created without running a constructor and registered
                        // before its members are read, matching the order in which the writer
                        // called GetObjectId. The surrogate may return a replacement object, which
                        // is then used.
                        Object instance = FormatterServices.GetUninitializedObject(type);
                        if (type.IsClass)
                        {
                            adapter.GetObjectId(instance);
                        }
                        SerializationInfo info = ReadSerializationInfo(type);
                        Object result = surrogate.SetObjectData(instance, info, adapter.Context, null);
                        if (null != result)
                        {
                            instance = result;
                        }
                        return instance;
                    }
                    else if (typeof(ISerializable).IsAssignableFrom(type))
                    {
                        return ReadSerializable(type);
                    }
                }
            }
            // Fallback dispatch on the resolved type, in the same order of checks as the writer's
            // runtime-type branch.
            if (IsPrimitiveType(type))
            {
                return ReadPrimitive(type);
            }
            else if (type.IsEnum)
            {
                return ReadEnum(type);
            }
            else if (type.IsArray)
            {
                return ReadArray(type);
            }
            return ReadFields(type);
        }

        /// <summary>
        /// Builds an ISerializable object without a constructor and, for classes, registers it with
        /// the adapter before reading its SerializationInfo. It hands the data to the adapter, runs
        /// any IDeserializationCallback, and if the object is an IObjectReference returns
        /// GetRealObject's result in its place.
        /// </summary>
        private Object ReadSerializable(Type type)
        {
            Object obj = FormatterServices.GetUninitializedObject(type);
            Int32 objectId = type.IsClass ? adapter.GetObjectId(obj) : -1;
            SerializationInfo info = ReadSerializationInfo(type);
            Object result = adapter.SetObjectData(type, obj, info);
            IDeserializationCallback callback = obj as IDeserializationCallback;
            if (obj is IDeserializationCallback) callback.OnDeserialization(null);
            IObjectReference objectReference = obj as IObjectReference;
            if (null != objectReference)
            {
                return objectReference.GetRealObject(adapter.Context);
            }
            return obj;
        }

        

        /// <summary>
        /// Writes the assembly full name, then the type full name. Each one is written either as a
        /// one-byte code plus an Int32 index, when the adapter already has the name, or as a marker
        /// byte plus the full string.
        /// </summary>
        private void WriteTypeName(Type type)
        {
            Int32 assemblyIndex = adapter.GetNameIndex(type.Assembly.FullName);
            if (assemblyIndex < 0)
            {
                writer.Write((Byte)36);
                writer.Write(type.Assembly.FullName);
            }
            else
            {
                writer.Write((Byte)ProtocolCode.Code37);
                writer.Write(assemblyIndex);
            }
            Int32 typeIndex = adapter.GetSecondaryIndex(type.FullName);
            if (typeIndex < 0)
            {
                writer.Write((Byte)38);
                writer.Write(type.FullName);
            }
            else
            {
                writer.Write((Byte)ProtocolCode.Code39);
                writer.Write(typeIndex);
            }
        }

        /// <summary>
        /// Reads the two parts in the writer's order. When a name arrives as a full string, it also
        /// calls the same adapter index lookup the writer made, keeping both sides' adapter calls
        /// in step. It throws SerializationException if the adapter cannot resolve the pair.
        /// </summary>
        private Type ReadTypeName()
        {
            ProtocolCode code = ReadCode();
            String assemblyName;
            if (ProtocolCode.Code37 == code)
            {
                assemblyName = adapter.GetNameById(reader.ReadInt32());
            }
            else
            {
                assemblyName = reader.ReadString();
                Int32 assemblyIndex = adapter.GetNameIndex(assemblyName);
            }
            code = ReadCode();
            String typeName;
            if (ProtocolCode.Code39 == code)
            {
                typeName = adapter.GetSecondaryById(reader.ReadInt32());
            }
            else
            {
                typeName = reader.ReadString();
                Int32 typeIndex = adapter.GetSecondaryIndex(typeName);
            }
            Type type = adapter.ResolveType(assemblyName, typeName);
            if (null == type)
            {
                throw new SerializationException(string.Format("Attempt to deserialize type '{0}' not known to this process", typeName));
            }
            return type;
        }

        /// <summary>
        /// Format is an Int32 member count followed by each entry's name and value. Values use
        /// Object as the declared type, so each carries its own code byte.
        /// </summary>
        private void WriteSerializationInfo(SerializationInfo info)
        {
            writer.Write(info.MemberCount);
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                writer.Write(entry.Name);
                WriteObject(entry.Value);
            }
        }

        /// <summary>
        /// Rebuilds the entries in stream order; values come back through ReadObject with an Object
        /// declared type, matching WriteSerializationInfo.
        /// </summary>
        private SerializationInfo ReadSerializationInfo(Type type)
        {
            SerializationInfo info = new SerializationInfo(type, new System.Runtime.Serialization.FormatterConverter());
            Int32 memberCount = reader.ReadInt32();
            for (Int32 i = 0; i < memberCount; i++)
            {
                String name = reader.ReadString();
                Object value = ReadObject(typeof(Object));
                info.AddValue(name, value);
            }
            return info;
        }

        /// <summary>
        /// Byte[] is written as its length plus the raw bytes. Other arrays are written as the
        /// rank, each dimension's length, then every element in the enumerator's row-major order,
        /// each using the element type as its declared type.
        /// </summary>
        private void WriteArray(Type arrayType, Array array)
        {
            if (array == null)
            {
                writer.Write(-1);
            }
            else if (arrayType.Equals(typeof(Byte[])))
            {
                writer.Write(array.Length);
                writer.Write((Byte[])array);
            }
            else
            {
                writer.Write(array.Rank);
                for (Int32 i = 0; i < array.Rank; i++)
                {
                    writer.Write(array.GetLength(i));
                }
                Type elementType = arrayType.GetElementType();
                IEnumerator enumerator = array.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        Object element = enumerator.Current;
                        WriteObject(element, elementType);
                    }
                }
                finally
                {
                    (enumerator as IDisposable)?.Dispose();
                }
            }
        }

        /// <summary>
        /// The first Int32 is negative for null. For Byte[] it is the byte count written by
        /// WriteArray, not a rank. The array is registered with the adapter before its elements are
        /// read, matching the writer's order.
        /// </summary>
        private Array ReadArray(Type arrayType)
        {
            Int32 rank = reader.ReadInt32();
            if (rank < 0)
            {
                return null;
            }
            if (arrayType.Equals(typeof(Byte[])))
            {
                Byte[] bytes = reader.ReadBytes(rank);
                adapter.GetObjectId(bytes);
                return bytes;
            }
            Int32[] lengths = new Int32[rank];
            for (Int32 i = 0; i < rank; i++)
            {
                lengths[i] = reader.ReadInt32();
            }
            // Total element count is the product of the lengths: dimensions 2 and 3 give 6. Any
            // zero length makes it 0, so no elements are read.
            Int32 total = lengths[0];
            for (Int32 i = 1; i < lengths.Length; i++)
            {
                total *= lengths[i];
            }
            Array instance = Array.CreateInstance(arrayType.GetElementType(), lengths);
            adapter.GetObjectId(instance);
            Type elementType = arrayType.GetElementType();
            Int32[] indices = new Int32[rank];
            for (Int32 i = 0; i < total; i++)
            {
                Object element = ReadObject(elementType);
                instance.SetValue(element, indices);
                // Advances the index like an odometer, last dimension fastest. With lengths [2,3],
                // index [0,3] carries to [1,0]. The j <= 0 test stops carrying past the first
                // dimension, which only overflows after the last element.
                indices[indices.Length - 1]++;
                for (Int32 j = indices.Length - 1; j >= 0; j--)
                {
                    if (indices[j] != lengths[j] || j <= 0)
                    {
                        break;
                    }
                    indices[j] = 0;
                    indices[j - 1]++;
                }
            }
            return instance;
        }

        /// <summary>
        /// Encodes each supported type with BinaryWriter. DateTime goes out as its ToBinary Int64,
        /// Guid as its 16-byte array, and Type as a type name. Any other type throws
        /// SerializationException.
        /// </summary>
        private void WritePrimitive(Type type, Object value, Boolean writeCode = false)
        {
            if (writeCode)
            {
                WriteCode(TypeMapper.FromType(type));
            }
            switch (type.ToString())
            {
                case "System.Boolean":
                    writer.Write((Boolean)value);
                    break;
                case "System.SByte":
                    writer.Write((SByte)value);
                    break;
                case "System.Int16":
                    writer.Write((Int16)value);
                    break;
                case "System.Int32":
                    writer.Write((Int32)value);
                    break;
                case "System.Int64":
                    writer.Write((Int64)value);
                    break;
                case "System.Byte":
                    writer.Write((Byte)value);
                    break;
                case "System.UInt16":
                    writer.Write((UInt16)value);
                    break;
                case "System.UInt32":
                    writer.Write((UInt32)value);
                    break;
                case "System.UInt64":
                    writer.Write((UInt64)value);
                    break;
                case "System.Single":
                    writer.Write((Single)value);
                    break;
                case "System.Double":
                    writer.Write((Double)value);
                    break;
                case "System.Decimal":
                    writer.Write((Decimal)value);
                    break;
                case "System.Char":
                    writer.Write((Char)value);
                    break;
                case "System.String":
                    writer.Write((String)value);
                    break;
                case "System.DateTime":
                    // ToBinary keeps the DateTimeKind alongside the ticks, and DateTime.FromBinary
                    // in ReadPrimitive restores both.
                    writer.Write(((DateTime)value).ToBinary());
                    break;
                case "System.Guid":
                    writer.Write(((Guid)value).ToByteArray());
                    break;
                case "System.Type":
                // RuntimeType is the runtime's concrete Type class, so a Type instance's
                // GetType().ToString() reports it rather than System.Type.
                case "System.RuntimeType":
                    WriteTypeName((Type)value);
                    break;
                default:
                    throw new SerializationException(string.Format("The type {0} cannot be Serialized as a primitive type", type.ToString()));
            }
        }

        /// <summary>
        /// Must decode exactly what WritePrimitive wrote for the same type name. Guid reads a fixed
        /// 16 bytes, matching Guid.ToByteArray.
        /// </summary>
        private Object ReadPrimitive(Type type)
        {
            switch (type.ToString())
            {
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
                    return ReadTypeName();
                default:
                    throw new SerializationException(string.Format("The type {0} cannot be Deserialized as a primative type",
                        type.ToString()));
            }
        }

        /// <summary>
        /// Only the underlying integral value is written. The enum type itself comes from the
        /// declared type, or from the code byte already written by WriteObject.
        /// </summary>
        private void WriteEnum(Type type, Object value)
        {
            Type underlyingType = type.GetEnumUnderlyingType();
            WritePrimitive(underlyingType, value);
        }

        /// <summary>
        /// A null type makes it read a type name from the stream first. The stored integral value
        /// is then converted back to the enum with Enum.ToObject.
        /// </summary>
        private Object ReadEnum(Type type)
        {
            if (null == type)
            {
                type = ReadTypeName();
            }
            Type underlyingType = type.GetEnumUnderlyingType();
            Object value = ReadPrimitive(underlyingType);
            return Enum.ToObject(type, value);
        }

        /// <summary>
        /// Each field is written with its declared field type, so primitive and enum fields carry
        /// no code byte. The reader depends on GetSerializableMembers returning the same fields in
        /// the same order.
        /// </summary>
        private void WriteFields(Type type, Object obj)
        {
            foreach (IFieldAccessor accessor in adapter.GetSerializableMembers(type))
            {
                Object fieldValue = accessor.GetValue(obj);
                WriteObject(fieldValue, accessor.FieldInfo.FieldType);
            }
        }

        /// <summary>
        /// Creates the object without a constructor. Classes are registered before their fields are
        /// read, as the writer registered them before writing. After all fields are set,
        /// IDeserializationCallback runs.
        /// </summary>
        private Object ReadFields(Type type)
        {
            Object value = FormatterServices.GetUninitializedObject(type);
            if (type.IsClass)
            {
                adapter.GetObjectId(value);
            }
            foreach (IFieldAccessor accessor in adapter.GetSerializableMembers(type))
            {
                Object fieldValue = ReadObject(accessor.FieldInfo.FieldType);
                accessor.SetValue(value, fieldValue);
            }
            if (value is IDeserializationCallback) ((IDeserializationCallback)value).OnDeserialization(null);
            return value;
        }

        #region 判断条件

        /// <summary>
        /// Covers CLR primitives plus String, DateTime, Decimal, Guid and Type. These are the types
        /// WritePrimitive and ReadPrimitive encode without a code byte when they are the declared
        /// type.
        /// </summary>
        private static Boolean IsPrimitiveType(Type type)
        {
            if (type.IsPrimitive)
            {
                return true;
            }
            switch (type.ToString())
            {
                case "System.String":
                case "System.DateTime":
                case "System.Decimal":
                case "System.Guid":
                case "System.Type":
                case "System.RuntimeType":
                    return true;
            }
            return false;
        }

        private static Boolean IsEnumType(Type type)
        {
            return type.IsEnum;
        }
        /// <summary>
        /// True only for a type in a System.Collections namespace that implements IEnumerable and
        /// has a constructor taking an IEnumerable-compatible parameter.
        /// </summary>
        private static Boolean IsCollectionType(Type type)
        {
            if (type.Namespace.StartsWith("System.Collections"))
            {
                if (typeof(IEnumerable).IsAssignableFrom(type))
                {
                    if (null != type.GetConstructors().Where(constructor =>
                        constructor.GetParameters().Any(parameter => typeof(System.Collections.IEnumerable).IsAssignableFrom(parameter.ParameterType)))
                    .FirstOrDefault())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Classes and interfaces count as reference slots, except the primitive-like ones such as
        /// String and Type. Those never get back-reference ids and are written raw after their code
        /// byte.
        /// </summary>
        private Boolean IsReferenceType(Type type)
        {
            return (type.IsClass || type.IsInterface) && !IsPrimitiveType(type);
        }
        #endregion

        #region 二进制读取写入
        /// <summary>
        /// Each protocol code takes exactly one byte; ReadCode reads it back the same way.
        /// </summary>
        private void WriteCode(ProtocolCode code)
        {
            writer.Write((Byte)code);
        }

        private ProtocolCode ReadCode()
        {
            return (ProtocolCode)reader.ReadByte();
        }

        /// <summary>
        /// Single throws unless the type has exactly one generic argument.
        /// </summary>
        private Type GetGenericArgument(Type genericType)
        {
            return genericType.GetGenericArguments().Single();
        }

        /// <summary>
        /// Returns the first constructor with an IEnumerable-compatible parameter; First throws
        /// InvalidOperationException if there is none.
        /// </summary>
        private ConstructorInfo GetEnumerableConstructor(Type genericType)
        {
            return genericType.GetConstructors().Where(constructor =>
                constructor.GetParameters().Any(parameter => typeof(System.Collections.IEnumerable).IsAssignableFrom(parameter.ParameterType)))
                .First();
        }

        #endregion
        #endregion
    }
}
