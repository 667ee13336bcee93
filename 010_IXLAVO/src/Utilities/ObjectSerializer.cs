/*
 * Writes object graphs to a BinaryWriter as a compact tagged byte stream and rebuilds them from a
 * BinaryReader, with each Write method paired with a Read method that consumes exactly the same
 * bytes in the same order. WriteObject and ReadObject dispatch by type to primitive, enum, array,
 * SerializationInfo or field-by-field handling, and recurse through fields, array elements and
 * info entries. The FormatterAdapter context is shared state across one whole pass: it numbers
 * objects for back-references, tables assembly and type names, and supplies surrogates and member
 * lists. Reading works only if the context sees registrations in the same order the writer
 * produced them.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
namespace Utilities
{
  public static class ObjectSerializer
  {
    /// <summary>
    /// Emits one value whose static type is declaredType. A primitive declared type is written raw
    /// with no tag, so the reader must know the same declared type. Any other declared type is
    /// preceded by a tag byte (null, back-reference, type code), then the body.
    /// </summary>
    internal static void WriteObject(FormatterAdapter context, System.Type declaredType, object value, System.IO.BinaryWriter writer)
    {
      // A null value is a single zero byte whatever the declared type.
      if(value == null)
      {
        writer.Write((byte)0);
        return;
      }
      if(IsPrimitive(declaredType))
      {
        WritePrimitive(context, declaredType, value, writer);
        return;
      }
      // From here on the runtime type decides the layout, so a field declared as object still
      // serializes its actual contents.
      Type type = value.GetType();
      SerializationInfo info = null;
      if(!IsPrimitive(type))
      {
        if(!(type.IsEnum))
        {
          if(!(type.IsArray))
          {
            // A surrogate takes precedence over ISerializable; both produce a SerializationInfo
            // that replaces field-by-field output.
            ISerializationSurrogate surrogate = context.GetSurrogate(type);
            if(surrogate != null)
            {
              info = new SerializationInfo(value.GetType(), new FormatterConverter());
              surrogate.GetObjectData(value, info, context.Context);
              // The surrogate or GetObjectData may redirect ObjectType, so the tag written below
              // names that type rather than the value's own.
              type = (info.ObjectType);
            }
            else if(value is ISerializable)
            {
              info = new SerializationInfo(value.GetType(), new FormatterConverter());
              ((ISerializable)value).GetObjectData(info, context.Context);
              type = (info.ObjectType);
            }
          }
        }
      }
      // Enum and primitive declared types skip this block, so their bytes carry no tag and no
      // back-reference.
      if(HasTypeCode(declaredType))
      {
        ProtocolCode code;
        if(!IsPrimitive(type) && type.IsClass)
        {
          // Only reference types take part in identity; a non-negative id is written as tag 40
          // plus the int id in place of the whole body, which also keeps cycles from recursing
          // forever.
          int id = context.GetObjectId(value);
          if(id >= 0)
          {
            writer.Write((byte)40);
            writer.Write(id);
            return;
          }
        }
        code = TypeMapper.FromType(type);
        // When the runtime type equals the declared type, the code is switched to Code2 so the
        // reader reuses declaredType and no type name is written.
        if(ProtocolCode.Code1 == code && type.Equals(declaredType))
        {
          code = ProtocolCode.Code2;
        }
        writer.Write((byte)code);
        // Only Code1 and Code19 are followed by a full assembly-and-type descriptor; other codes
        // are resolved by TypeMapper alone.
        if(ProtocolCode.Code1 == code || ProtocolCode.Code19 == code)
        {
          WriteType(context, type, writer);
        }
      }
      // The body branches below run in the same priority as ReadObject checks them, so both sides
      // pick the same layout.
      if(info != null)
      {
        WriteSerializationInfo(context, info, writer);
        return;
      }
      if(type.IsEnum)
      {
        WriteEnum(context, type, value, writer);
        return;
      }
      if(IsPrimitive(type))
      {
        WritePrimitive(context, type, value, writer);
        return;
      }
      if(type.IsArray)
      {
        WriteArray(context, type, (Array)value, writer);
        return;
      }
      WriteFields(context, value, writer);
      return;
    }

    /// <summary>
    /// Mirrors WriteObject: a primitive declared type is read raw; otherwise a tag byte decides
    /// between null, a back-reference, or a type to build.
    /// </summary>
    internal static object ReadObject(FormatterAdapter context, System.Type declaredType, System.IO.BinaryReader reader)
    {
      ProtocolCode code = ProtocolCode.Code0;
      Type type = declaredType;
      if(IsPrimitive(declaredType))
      {
        return ReadPrimitive(context, declaredType, reader);
      }
      if(HasTypeCode(declaredType))
      {
        code = (ProtocolCode)reader.ReadByte();
        // A zero tag means WriteObject saw a null value.
        if((byte)code == 0)
        {
          return null;
        }
        if(ProtocolCode.Code40 == code)
        {
          // Back-references resolve only to objects the context registered earlier in this same
          // pass.
          return context.ReadObjectById(reader.ReadInt32());
        }
        if(ProtocolCode.Code1 == code || ProtocolCode.Code19 == code)
        {
          type = ReadType(context, reader);
        }
        else if(ProtocolCode.Code2 == code)
        {
          type = declaredType;
        }
        else
        {
          type = TypeMapper.ToType(code);
        }
      }
      if(!IsPrimitive(type))
      {
        if(!(type.IsEnum))
        {
          if(!(type.IsArray))
          {
            // Surrogate lookup uses the resolved type, which must match the surrogate set used
            // while writing.
            ISerializationSurrogate surrogate = context.GetSurrogate(type);
            if(surrogate != null)
            {
              // The instance is created without running a constructor and registered before its
              // info is read, so nested back-references to it can resolve.
              object result = FormatterServices.GetUninitializedObject(type);
              if(type.IsClass)
              {
                context.GetObjectId(result);
              }
              SerializationInfo info = ReadSerializationInfo(context, type, reader);
              // SetObjectData may return a replacement object; a null return keeps the
              // uninitialized instance.
              result = surrogate.SetObjectData(result, info, context.Context, null) ?? result;
              return result;
            }
          }
        }
      }
      // ISerializable types read their SerializationInfo here; the context applies it to the
      // uninitialized instance, then deserialization callbacks and IObjectReference substitution
      // follow.
      if(typeof(ISerializable).IsAssignableFrom(type))
      {
        if(!IsPrimitive(type))
        {
          object instance = FormatterServices.GetUninitializedObject(type);
          if(type.IsClass)
          {
            context.GetObjectId(instance);
          }
          SerializationInfo info = (ReadSerializationInfo(context, type, reader));
          context.SetObjectData(type, instance, info);
          IDeserializationCallback callback = instance as IDeserializationCallback;
          if(callback != null)
          {
            callback.OnDeserialization((object)null);
          }
          // When the instance is an IObjectReference, the caller receives the real object, not the
          // placeholder.
          IObjectReference reference = instance as IObjectReference;
          if(reference != null)
          {
            return reference.GetRealObject(context.Context);
          }
          return instance;
        }
      }
      if(type.IsEnum)
      {
        return ReadEnum(context, type, reader);
      }
      if(IsPrimitive(type))
      {
        return ReadPrimitive(context, type, reader);
      }
      if(type.IsArray)
      {
        return ReadArray(context, type, reader);
      }
      return ReadFields(context, type, reader);
    }

    /// <summary>
    /// Writes every member the context lists for the runtime type, each under its field's declared
    /// type, so primitive fields have no tag.
    /// </summary>
    private static void WriteFields(FormatterAdapter context, object value, System.IO.BinaryWriter writer)
    {
      System.Type type = value.GetType();
      // ReadFields walks the same member list, so the context must return members in an identical
      // order on both sides.
      foreach (IFieldAccessor member in context.GetSerializableMembers(type))
      {
        object fieldValue = (member.GetValue(value));
        WriteObject(context, (member.FieldInfo.FieldType), fieldValue, writer);
      }
    }

    /// <summary>
    /// Builds the object without a constructor and fills members in list order.
    /// </summary>
    private static object ReadFields(FormatterAdapter context, System.Type type, System.IO.BinaryReader reader)
    {
      object result = FormatterServices.GetUninitializedObject(type);
      // Registration happens before any field is read so a field that points back to this object
      // decodes to it.
      if(type.IsClass)
      {
        context.GetObjectId(result);
      }
      foreach (IFieldAccessor member in context.GetSerializableMembers(type))
      {
        object fieldValue = ReadObject(context, member.FieldInfo.FieldType, reader);
        member.SetValue(result, fieldValue);
      }
      IDeserializationCallback callback = result as IDeserializationCallback;
      if(callback != null)
      {
        callback.OnDeserialization((object)(null));
      }
      return result;
    }

    /// <summary>
    /// Treats CLR primitives plus String, DateTime, Decimal, Guid and Type as primitive, comparing
    /// by name so the runtime RuntimeType also matches.
    /// </summary>
    private static bool IsPrimitive(System.Type type)
    {
      if(type.IsPrimitive)
      {
        return true;
      }
      string name = type.ToString();
      if(name == "System.String" || name == "System.DateTime" || name == "System.Decimal" || name == "System.Guid" || name == "System.Type" || name == "System.RuntimeType")
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Tagged types are everything except primitives and enums; those two are written without a
    /// leading tag byte.
    /// </summary>
    private static bool HasTypeCode(System.Type declaredType)
    {
      return !IsPrimitive(declaredType) && !(declaredType.IsEnum);
    }

    /// <summary>
    /// A CLR primitive with no case here, such as IntPtr, falls to the default and throws.
    /// </summary>
    private static void WritePrimitive(FormatterAdapter context, System.Type type, System.Object value, System.IO.BinaryWriter writer)
    {
      string name = type.ToString();
      switch (name)
      {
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
          // BinaryWriter prefixes the string with its length, which ReadString consumes.
          writer.Write((string)value);
          return;
        case "System.DateTime":
          // ToBinary packs ticks and Kind into one Int64, read back with FromBinary.
          writer.Write(((DateTime)value).ToBinary());
          return;
        case "System.Guid":
          // ToByteArray is always 16 bytes, matching ReadBytes(16) in ReadPrimitive.
          writer.Write(((Guid)value).ToByteArray());
          return;
        case "System.Type":
          WriteType(context, value as System.Type, writer);
          return;
        case "System.RuntimeType":
          WriteType(context, value as System.Type, writer);
          return;
        default:
          throw (new System.Runtime.Serialization.SerializationException(string.Format("The type {0} cannot be Serialized as a primative type", (type.ToString()))));
      }
    }

    /// <summary>
    /// The case list mirrors WritePrimitive; adding a type to one requires adding it to the other
    /// and to IsPrimitive.
    /// </summary>
    private static object ReadPrimitive(FormatterAdapter context, System.Type type, System.IO.BinaryReader reader)
    {
      switch (type.ToString())
      {
        case "System.Boolean":
          return (reader.ReadBoolean());
        case "System.SByte":
          return (reader.ReadSByte());
        case "System.Int16":
          return (reader.ReadInt16());
        case "System.Int32":
          return (reader.ReadInt32());
        case "System.Int64":
          return (reader.ReadInt64());
        case "System.Byte":
          return (reader.ReadByte());
        case "System.UInt16":
          return (reader.ReadUInt16());
        case "System.UInt32":
          return (reader.ReadUInt32());
        case "System.UInt64":
          return (reader.ReadUInt64());
        case "System.Single":
          return (reader.ReadSingle());
        case "System.Double":
          return (reader.ReadDouble());
        case "System.Decimal":
          return (reader.ReadDecimal());
        case "System.Char":
          return (reader.ReadChar());
        case "System.String":
          return (reader.ReadString());
        case "System.DateTime":
          return (DateTime.FromBinary(reader.ReadInt64()));
        case "System.Guid":
          return (new System.Guid(reader.ReadBytes(16)));
        case "System.Type":
          return (ReadType(context, reader));
        case "System.RuntimeType":
          return (ReadType(context, reader));
        default:
          throw (new System.Runtime.Serialization.SerializationException(string.Format("The type {0} cannot be Deserialized as a primative type", (type.ToString()))));
      }
    }

    /// <summary>
    /// Layout is rank, each dimension's length, then elements in enumeration order; a null array is
    /// written as -1.
    /// </summary>
    private static void WriteArray(FormatterAdapter context, System.Type arrayType, System.Array array, System.IO.BinaryWriter writer)
    {
      if(array == null)
      {
        writer.Write(-1);
        return;
      }
      // Byte arrays take a shortcut: the length then the raw bytes, with no rank and no
      // per-element tags.
      if(arrayType.Equals(typeof(byte[])))
      {
        writer.Write(array.Length);
        writer.Write((byte[])array);
        return;
      }
      writer.Write(array.Rank);
      {
        int dimension = 0;
        while (dimension < array.Rank)
        {
          writer.Write(array.GetLength(dimension));
          dimension++;
        }
      }
      // Enumerating a multidimensional array visits the last index fastest, which ReadArray's
      // position counter reproduces.
      foreach (object item in (array))
      {
        WriteObject(context, (arrayType.GetElementType()), item, writer);
      }
    }

    /// <summary>
    /// The first int is the rank, or the length for byte[], or negative for null.
    /// </summary>
    private static System.Array ReadArray(FormatterAdapter context, System.Type arrayType, System.IO.BinaryReader reader)
    {
      int rank = (reader.ReadInt32());
      if(rank < 0)
      {
        return null;
      }
      if((arrayType).Equals(typeof(byte[])))
      {
        // For byte[] the value read as rank is actually the byte count written by WriteArray.
        byte[] bytes = (reader.ReadBytes(rank));
        context.GetObjectId(bytes);
        return bytes;
      }
      int[] lengths = new int[rank];
      int index = 0;
      while (index < rank)
      {
        lengths[index] = (reader.ReadInt32());
        index++;
      }
      // The element count is the product of all lengths, for example 2 and 3 give 6; any zero
      // length makes it 0 and no elements are read.
      int total = lengths[0];
      index = 1;
      while (index < lengths.Length)
      {
        total *= lengths[index];
        index++;
      }
      Array result = Array.CreateInstance((arrayType.GetElementType()), lengths);
      // The array is registered before its elements are read so elements can refer back to it.
      context.GetObjectId(result);
      int[] position = new int[rank];
      index = 0;
      while (index < total)
      {
        object item = (ReadObject(context, (arrayType.GetElementType()), reader));
        result.SetValue(item, position);
        // Advances the position like an odometer: for lengths 2 and 3, position 0,2 becomes 0,3,
        // which carries to 1,0.
        position[position.Length - 1]++;
        for (int dimension = position.Length - 1; dimension >= 0; dimension--)
        {
          // The first dimension never carries, so after the final element it simply stops past its
          // bound.
          if(position[dimension] != lengths[dimension] || dimension <= 0)
          {
            break;
          }
          position[dimension] = 0;
          position[dimension - 1]++;
        }
        index++;
      }
      return result;
    }

    /// <summary>
    /// Enums are stored as their underlying integer type, with the enum type itself conveyed by the
    /// tag when one is written.
    /// </summary>
    private static void WriteEnum(FormatterAdapter context, System.Type type, System.Object value, System.IO.BinaryWriter writer)
    {
      Type underlyingType = type.GetEnumUnderlyingType();
      WritePrimitive(context, underlyingType, value, writer);
    }

    private static object ReadEnum(FormatterAdapter context, System.Type type, System.IO.BinaryReader reader)
    {
      Type underlyingType = type.GetEnumUnderlyingType();
      // Enum.ToObject converts the boxed integer back to the enum type.
      return Enum.ToObject(type, ReadPrimitive(context, underlyingType, reader));
    }

    /// <summary>
    /// Writes the member count, then each name and value; values use object as declared type so
    /// each carries its own tag.
    /// </summary>
    private static void WriteSerializationInfo(FormatterAdapter context, System.Runtime.Serialization.SerializationInfo info, System.IO.BinaryWriter writer)
    {
      writer.Write(info.MemberCount);
      SerializationInfoEnumerator enumerator = info.GetEnumerator();
      while (enumerator.MoveNext())
      {
        SerializationEntry entry = enumerator.Current;
        writer.Write(entry.Name);
        WriteObject(context, typeof(object), entry.Value, writer);
      }
    }

    /// <summary>
    /// Rebuilds the info in the stored order; AddValue would throw if the stream held a duplicate
    /// name.
    /// </summary>
    private static System.Runtime.Serialization.SerializationInfo ReadSerializationInfo(FormatterAdapter context, System.Type type, System.IO.BinaryReader reader)
    {
      SerializationInfo info = new SerializationInfo(type, new FormatterConverter());
      int count = (reader.ReadInt32());
      for (int index = 0; index < count; index++)
      {
        string name = (reader.ReadString());
        object value = ReadObject(context, typeof(object), reader);
        info.AddValue(name, value);
      }
      return info;
    }

    /// <summary>
    /// Writes the assembly name then the type name, each as either a literal string or an index
    /// into a name table the context builds during the pass.
    /// </summary>
    private static void WriteType(FormatterAdapter context, System.Type type, System.IO.BinaryWriter writer)
    {
      // A negative index means the name is new: tag 36 and the full string; otherwise tag 37 and
      // the index.
      int assemblyIndex = context.GetNameIndex((type.Assembly.FullName));
      if(assemblyIndex < 0)
      {
        writer.Write((byte)36);
        writer.Write((type.Assembly.FullName));
      }
      else
      {
        writer.Write((byte)37);
        writer.Write(assemblyIndex);
      }
      // Type names use a second table with tags 38 for a literal and 39 for an index.
      int typeIndex = context.GetSecondaryIndex((type.FullName));
      if(typeIndex < 0)
      {
        writer.Write((byte)38);
        writer.Write((type.FullName));
        return;
      }
      writer.Write((byte)39);
      writer.Write(typeIndex);
    }

    /// <summary>
    /// A leading zero byte reads as a null type.
    /// </summary>
    private static System.Type ReadType(FormatterAdapter context, System.IO.BinaryReader reader)
    {
      ProtocolCode code = (ProtocolCode)reader.ReadByte();
      if((byte)code == 0)
      {
        return null;
      }
      string assemblyName;
      if(ProtocolCode.Code37 == code)
      {
        assemblyName = (context.GetNameById(reader.ReadInt32()));
      }
      else
      {
        assemblyName = (reader.ReadString());
        // A literal name is registered in the reader's table so later index references line up
        // with the writer's numbering.
        context.GetNameIndex(assemblyName);
      }
      code = (ProtocolCode)reader.ReadByte();
      string typeName;
      if(ProtocolCode.Code39 == code)
      {
        typeName = (context.GetSecondaryById(reader.ReadInt32()));
      }
      else
      {
        typeName = (reader.ReadString());
        context.GetSecondaryIndex(typeName);
      }
      // Resolution is left to the context; a name it cannot map throws SerializationException
      // rather than returning null.
      Type type = (context.ResolveType(assemblyName, typeName));
      if((Type)null == type)
      {
        throw (new SerializationException(string.Format("Attempt to deserialize type '{0}' not known to this process", typeName)));
      }
      return type;
    }
  }
}
