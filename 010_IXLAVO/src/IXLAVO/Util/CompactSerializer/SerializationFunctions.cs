/*
 * Converts object graphs to and from a compact binary stream, and the write path and the read path
 * mirror each other step for step. WriteObject and ReadObject dispatch on the declared (static)
 * type and the runtime type: to small built-in types, enums, arrays, surrogate or ISerializable
 * data, or plain field-by-field objects, recursing for each nested value. A SerializationSession
 * is shared by every call of one pass. It numbers reference objects, assembly names and type names
 * so that repeats are written as integer back-references. Because those numbers are handed out in
 * the order items are met, a reader must make exactly the same calls in the same order as the
 * writer did.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Annotations;

namespace IXLAVO.Util.CompactSerializer
{
    using IXLAVO.Util.FastAccessors;

    public static class SerializationFunctions
    {
        #region Serialization

        /// <summary>
        /// Writes oValue as declared by staticType; the reader must be given the same staticType,
        /// because that decides whether a leading token byte is present at all.
        /// </summary>
        internal static void WriteObject(SerializationSession s, Type staticType, object oValue, BinaryWriter bw)
        {
            // Null is checked before anything else, so a null always produces a single token byte,
            // whatever the static type.
            if (oValue == null)
            {
                bw.Write((byte)0); // 0 is NULL Type
                return;
            }

            // When the declared type is small, no token or type name is written, only the raw
            // value, since the reader already knows the type from staticType.
            if (IsSmallType(staticType))
            {
                WritePrimativeType(s, staticType, oValue, bw);
                return;
            }

            // Now check to Instantiate OR Write out Type OR both..
            Type oValueType = oValue.GetType();
            // Set only when a surrogate or ISerializable supplies the data; a non-null value later
            // sends the object down the name/value path instead of field-by-field writing.
            SerializationInfo serinfoObj = null;

            if (!IsSmallType(oValueType))
            {
                if (!oValueType.IsEnum)
                {
                    if (!oValueType.IsArray)
                    {
                        // A surrogate from the session takes precedence over the object's own
                        // ISerializable implementation, matching the order in ReadObject.
                        ISerializationSurrogate surrogateObj = s.GetSurrogate(oValueType);
                        if (surrogateObj != null)
                        {
                            serinfoObj = new SerializationInfo(oValue.GetType(), new FormatterConverter());
                            surrogateObj.GetObjectData(oValue, serinfoObj, s.StreamingContext);
                            // Later steps use the type recorded in the SerializationInfo, so the
                            // token and type name describe that type rather than oValue's own
                            // runtime type.
                            oValueType = serinfoObj.ObjectType;	// Will this ever be different???
                        }
                        else if (oValue is ISerializable)	// This is a derived class nonethless?
                        {
                            serinfoObj = new SerializationInfo(oValue.GetType(), new FormatterConverter());
                            ((ISerializable)oValue).GetObjectData(serinfoObj, s.StreamingContext);
                            oValueType = serinfoObj.ObjectType;	// Will this ever be different???
                        }
                    }
                }
            }

            // Enum and small static types carry no token, so references typed that way are never
            // back-referenced.
            if (IsWritableType(staticType))		// If base type is not a primitive or a string then write the derived type
            {
                PayloadType Token;
                if (!IsSmallType(oValueType))
                {
                    // CacheObject both looks up and registers the instance; a non-negative result
                    // is treated as the index of an earlier copy, and that index is written in
                    // place of the object. Registering here, before the fields are written, is
                    // what lets a cycle back to this object become a back-reference.
                    if (oValueType.IsClass)	// Check for backreference type..
                    {
                        int iCache = s.CacheObject(oValue);
                        if (iCache >= 0)
                        {
                            bw.Write((byte)PayloadType.BACKREFERENCE);			// Write a backreference token to the stream
                            bw.Write(iCache);									// Write the backreference
                            return;												// Done, no need to write anything else..
                        }
                    }
                }
                Token = PayloadTypeConverter.GetPayloadToken(oValueType);			// Now do normal type Processing
                // When the runtime type equals the declared type, the cheaper OBJECT_STATIC token
                // is used and the type name is left out, because the reader can take the type from
                // staticType.
                if (PayloadType.OBJECT_SUBCLASS == Token)							// Check for Generic "Object" name
                {
                    if (oValueType.Equals(staticType))
                    {
                        Token = PayloadType.OBJECT_STATIC;
                    }
                }

                bw.Write((byte)Token);

                if (PayloadType.OBJECT_SUBCLASS == Token || PayloadType.ARRAY_OBJECTS == Token)	// If this is a generic type then write the type name to stream
                {
                    WriteTypeToStream(s, oValueType, bw);
                }
            }

            // The order of these checks must match the checks in ReadObject so that both sides
            // pick the same body format.
            if (serinfoObj != null)
            {
                WriteSerializationInfo(s, serinfoObj, bw);
            }
            else if (oValueType.IsEnum)
            {
                WriteEnum(s, oValueType, oValue, bw);
            }
            else if (IsSmallType(oValueType))
            {
                WritePrimativeType(s, oValueType, oValue, bw);
            }
            else if (oValueType.IsArray)
            {
                // The runtime array type is passed here, so the element type comes from the actual
                // array rather than from the declared type.
                WriteArrayObject(s, oValueType, (Array)oValue, bw);
            }
            else
            {
                WriteSerializedObject(s, oValue, bw);
            }
        }

        /// <summary>
        /// Reads a value written by WriteObject for the same staticType, following the token (if
        /// any) to the concrete type, then the body.
        /// </summary>
        internal static object ReadObject(SerializationSession s, Type staticType, BinaryReader br)
        {
            PayloadType Token = PayloadType.NULL;
            Type oValueType = staticType;

            if (IsSmallType(staticType))
            {
                return ReadPrimativeType(s, staticType, br);
            }

            // Example: with staticType object and a written string, the token is read,
            // GetPayloadType maps it back to string, and the body is later read by
            // ReadPrimativeType.
            if (IsWritableType(staticType))		// The derived type was written for anything but primitives and enums
            {
                Token = (PayloadType)br.ReadByte();
                if (PayloadType.NULL == Token)
                {
                    return null;
                }
                if (PayloadType.BACKREFERENCE == Token)
                {
                    // The index refers to an object registered earlier in this pass, so it can be
                    // one still being filled in, such as a parent on a cycle.
                    return s.GetCachedObject(br.ReadInt32());
                }
                if (PayloadType.OBJECT_SUBCLASS == Token || PayloadType.ARRAY_OBJECTS == Token)	// Generic type, so the type name follows
                {
                    oValueType = ReadTypeFromStream(s, br);
                }
                else if (PayloadType.OBJECT_STATIC == Token)
                {
                    oValueType = staticType;
                }
                else
                {
                    oValueType = PayloadTypeConverter.GetPayloadType(Token);
                }
            }

            if (!IsSmallType(oValueType))
            {
                if (!oValueType.IsEnum)
                {
                    if (!oValueType.IsArray)
                    {
                        ISerializationSurrogate surrogateObj = s.GetSurrogate(oValueType);
                        if (surrogateObj != null)
                        {
                            // The object is created without running a constructor and registered
                            // before its data is read, so nested back-references to it resolve to
                            // this instance. The registration order has to match the point where
                            // WriteObject cached the same object.
                            object oValue = FormatterServices.GetUninitializedObject(oValueType);
                            if (oValueType.IsClass)
                            {
                                int bp = s.CacheObject(oValue);
                            }
                            SerializationInfo serinfo = ReadSerializationInfo(s, oValueType, br);
                            // SetObjectData may return a different object; the returned one is the
                            // result. The cache still holds the uninitialized instance registered
                            // above.
                            oValue = surrogateObj.SetObjectData(oValue, serinfo, s.StreamingContext, null);
                            return oValue;
                        }
                    }
                }
            }

            // The type check on this side stands in for the writer's `oValue is ISerializable`
            // test; small types such as string are excluded so they fall through to primitive
            // reading.
            if (typeof(ISerializable).IsAssignableFrom(oValueType))
            {
                if (!IsSmallType(oValueType))
                {
                    object oValue = FormatterServices.GetUninitializedObject(oValueType);	// No constructor is called...
                    if (oValueType.IsClass)
                    {
                        int bp = s.CacheObject(oValue);
                    }
                    SerializationInfo serinfo = ReadSerializationInfo(s, oValueType, br);
                    // The session passes the object and its reconstructed SerializationInfo to the
                    // field accessor cache, with this session's streaming context.
                    s.ConstructSerializable(oValueType, oValue, serinfo);

                    if (oValue is IDeserializationCallback)
                    {
                        ((IDeserializationCallback)oValue).OnDeserialization(null);
                    }

                    // An IObjectReference is swapped for its real object on return, but the cache
                    // keeps the placeholder; GetCachedObject applies the same swap when it is
                    // later looked up.
                    IObjectReference objRef = oValue as IObjectReference;
                    if (objRef != null)
                    {
                        return objRef.GetRealObject(s.StreamingContext);
                    }
                    return oValue;
                }
            }

            if (oValueType.IsEnum)
            {
                return ReadEnum(s, oValueType, br);
            }
            if (IsSmallType(oValueType))
            {
                return ReadPrimativeType(s, oValueType, br);
            }
            if (oValueType.IsArray)
            {
                return ReadArrayObject(s, oValueType, br);
            }
            return ReadSerializedObject(s, oValueType, br);
        }

        /// <summary>
        /// Writes each field's value in the order given by the session's field accessors for the
        /// runtime type, using each field's declared type as the static type, so the reader must
        /// get the same accessor order for that type.
        /// </summary>
        private static void WriteSerializedObject(SerializationSession s, object oValue, BinaryWriter bw)
        {
            Type t = oValue.GetType();
            IFieldAccessor[] fieldAccessors = s.GetFieldAccessors(t);

            foreach (IFieldAccessor fa in fieldAccessors)
            {
                object oFV = fa.GetValue(oValue);
                WriteObject(s, fa.FieldInfo.FieldType, oFV, bw);
            }
        }

        /// <summary>
        /// Builds an instance without a constructor and registers it before reading fields, so a
        /// field that points back to this object reads as a back-reference to it.
        /// </summary>
        private static object ReadSerializedObject(SerializationSession dsp, Type t, BinaryReader br)
        {
            object oValue = FormatterServices.GetUninitializedObject(t);	// No constructor is called...
            if (t.IsClass)
            {
                int bp = dsp.CacheObject(oValue);
            }

            IFieldAccessor[] fieldAccessors = dsp.GetFieldAccessors(t);
            foreach (IFieldAccessor fa in fieldAccessors)
            {
                // Each field is read with its declared type, mirroring WriteSerializedObject; a
                // change in field order between writer and reader misaligns the whole stream.
                object oFV = ReadObject(dsp, fa.FieldInfo.FieldType, br);
                fa.SetValue(oValue, oFV);
            }

            // Old Serialization Method...
            if (oValue is IDeserializationCallback)
            {
                ((IDeserializationCallback)oValue).OnDeserialization(null);
            }

            return oValue;
        }

        /// <summary>
        /// Compares by the type's full name string; "System.RuntimeType" is included because
        /// calling GetType on a Type instance yields that runtime class, not System.Type itself.
        /// </summary>
        private static bool IsSmallType(Type t)
        {
            if (t.IsPrimitive)
                return true;

            string strType = t.ToString();
            if (strType == "System.String" || strType == "System.DateTime" || strType == "System.Decimal" || strType == "System.Guid" || strType == "System.Type" || strType == "System.RuntimeType")
                return true;

            return false;
        }

        /// <summary>
        /// True only for types whose values are written with a leading token byte: everything
        /// except small types and enums.
        /// </summary>
        private static bool IsWritableType(Type t)
        {
            return !IsSmallType(t) && !t.IsEnum;
        }

        /// <summary>
        /// Writes the value in BinaryWriter's format for its type; strings are length-prefixed and
        /// Type values are written as assembly and type names. Any type not listed throws, so
        /// IsSmallType and both switches must list the same names.
        /// </summary>
        private static void WritePrimativeType(SerializationSession s, Type type, object o, BinaryWriter bw)
        {
            switch (type.ToString())
            {
            case "System.Boolean":			bw.Write((bool)o);		break;
            case "System.SByte":			bw.Write((sbyte)o);		break;
            case "System.Int16":			bw.Write((short)o);		break;
            case "System.Int32":			bw.Write((int)o);		break;
            case "System.Int64":			bw.Write((long)o);		break;
            case "System.Byte":				bw.Write((byte)o);		break;
            case "System.UInt16":			bw.Write((ushort)o);	break;
            case "System.UInt32":			bw.Write((uint)o);		break;
            case "System.UInt64":			bw.Write((ulong)o);		break;
            case "System.Single":			bw.Write((float)o);		break;
            case "System.Double":			bw.Write((double)o);	break;
            case "System.Decimal":			bw.Write((decimal)o);	break;
            case "System.Char":				bw.Write((char)o);		break;
            case "System.String":			bw.Write((string)o);	break;
            // ToBinary packs the ticks together with the DateTimeKind, and FromBinary on the read
            // side restores both.
            case "System.DateTime":			bw.Write(((DateTime)o).ToBinary());	break;
            // ToByteArray always yields 16 bytes, which is the fixed count ReadPrimativeType reads
            // back.
            case "System.Guid":				bw.Write(((Guid)o).ToByteArray()); break;
            case "System.Type":
            case "System.RuntimeType":
                WriteTypeToStream(s, o as Type, bw);
                break;
            default: throw new SerializationException(string.Format("The type {0} cannot be Serialized as a primative type", type.ToString()));
            }
        }

        /// <summary>
        /// Must read exactly the bytes that WritePrimativeType wrote for the same type name; a
        /// mismatched case desynchronizes everything after it.
        /// </summary>
        private static object ReadPrimativeType(SerializationSession dsp, Type type, BinaryReader br)
        {
            switch (type.ToString())
            {
            case "System.Boolean":			return br.ReadBoolean();
            case "System.SByte":			return br.ReadSByte();
            case "System.Int16":			return br.ReadInt16();
            case "System.Int32":			return br.ReadInt32();
            case "System.Int64":			return br.ReadInt64();
            case "System.Byte":				return br.ReadByte();
            case "System.UInt16":			return br.ReadUInt16();
            case "System.UInt32":			return br.ReadUInt32();
            case "System.UInt64":			return br.ReadUInt64();
            case "System.Single":			return br.ReadSingle();
            case "System.Double":			return br.ReadDouble();
            case "System.Decimal":			return br.ReadDecimal();
            case "System.Char":				return br.ReadChar();
            case "System.String":			return br.ReadString();
            case "System.DateTime":			return DateTime.FromBinary(br.ReadInt64());
            case "System.Guid":				return new Guid(br.ReadBytes(16));
            case "System.Type":
            case "System.RuntimeType":
                return ReadTypeFromStream(dsp, br);
            default: throw new SerializationException(string.Format("The type {0} cannot be Deserialized as a primative type", type.ToString()));
            }
        }

        /// <summary>
        /// Layout is the rank, then one length per dimension, then every element through
        /// WriteObject with the element type as static type. byte[] is the exception: its length
        /// and then the raw bytes.
        /// </summary>
        private static void WriteArrayObject(SerializationSession s, Type staticType, Array array, BinaryWriter bw)
        {
            Type elementType = staticType.GetElementType();
            if (array == null)
            {
                // ReadArrayObject reads this int as a rank and treats any negative value as null.
                bw.Write(-1);	// Magic cookie for null reference array
                return;
            }
            // The byte[] shortcut writes only the length and raw bytes, with no per-element token,
            // since the element type is already known.
            if (staticType.Equals(typeof(byte[])))	// Optimization for byte[] arrays..
            {
                bw.Write(array.Length);
                bw.Write((byte[])array);
                return;
            }
            bw.Write(array.Rank);				// Write the rank of the array to the stream
            for (Int32 i = 0; i < array.Rank; i++)	// Iterate over all of the Ranks of the array and write them out
            {
                bw.Write(array.GetLength(i));
            }

            // The Array enumerator visits elements in row-major order (last index fastest), which
            // is the order ReadArrayObject fills them in.
            IEnumerator enumerator = array.GetEnumerator();
            while (enumerator.MoveNext())
            {
                object curr = enumerator.Current;
                WriteObject(s, elementType, curr, bw);
            }
        }

        private static Array ReadArrayObject(SerializationSession dsp, Type staticType, BinaryReader br)
        {
            Type elementType = staticType.GetElementType();			// Create the base object of the array
            int iRank = br.ReadInt32();
            // For byte[] this first int is the length, not a rank, since the shortcut writes no
            // rank.
            if (iRank < 0)		// Magic cookie for null reference array
            {
                return null;
            }
            if (staticType.Equals(typeof(byte[])))	// Optimization for byte[] arrays..
            {
                byte[] ba = br.ReadBytes(iRank);
                // The array is registered here, after its bytes are read, matching WriteObject,
                // which registered it before writing the bytes; nothing inside a byte array can
                // refer back to it.
                int bp = dsp.CacheObject(ba);
                return ba;
            }
            int[] iLengths = new int[iRank];
            for (Int32 i = 0; i < iRank; i++)
            {
                iLengths[i] = br.ReadInt32();
            }
            // Total element count is the product of the dimension lengths, for example 2 x 3 gives
            // 6; any zero length gives zero elements and an empty array.
            int cElements = iLengths[0];			// Create the array
            for (Int32 i = 1; i < iLengths.Length; i++)
            {
                cElements *= iLengths[i];			// Multiply by other array members
            }
            Array a = System.Array.CreateInstance(elementType, iLengths);
            // Registered before its elements are read so that an element referring back to this
            // array resolves to it.
            int b = dsp.CacheObject(a);
            int[] AccessIndices = new int[iRank];
            for (Int32 i = 0; i < cElements; i++)
            {
                object o = ReadObject(dsp, elementType, br);
                a.SetValue(o, AccessIndices);
                // Iterate Inner Indexs
                AccessIndices[AccessIndices.Length - 1]++;
                // Carries overflow leftward like an odometer. With lengths [2,3] the indices go
                // [0,0],[0,1],[0,2]; then [0,3] carries to [1,0]. The j > 0 condition leaves the
                // first index free to reach its length after the last element, which ends the
                // loop.
                for (Int32 j = AccessIndices.Length - 1; j >= 0; j--)
                {
                    if (AccessIndices[j] == iLengths[j] && j > 0)
                    {
                        AccessIndices[j] = 0;
                        AccessIndices[j - 1]++;
                    }
                    else break;
                }
            }
            return a;
        }

        /// <summary>
        /// An enum is stored as its underlying integral value only, with no type name; the reader
        /// restores it from the declared enum type.
        /// </summary>
        private static void WriteEnum(SerializationSession s, Type staticType, object oValue, BinaryWriter bw)
        {
            Type t = staticType.GetEnumUnderlyingType();
            WritePrimativeType(s, t, oValue, bw);
        }

        private static object ReadEnum(SerializationSession dsp, Type t, BinaryReader br)
        {
            Type tObj = t.GetEnumUnderlyingType();
            object o = ReadPrimativeType(dsp, tObj, br);
            // Enum.ToObject turns the raw integral value back into a boxed value of the enum type
            // t.
            return Enum.ToObject(t, o);
        }

        /// <summary>
        /// Writes the member count, then each name followed by its value written with static type
        /// object, so every value carries its own token and type information.
        /// </summary>
        private static void WriteSerializationInfo(SerializationSession s, SerializationInfo si, BinaryWriter bw)
        {
            bw.Write(si.MemberCount);
            SerializationInfoEnumerator enumerator = si.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry r = enumerator.Current;
                bw.Write(r.Name);
                WriteObject(s, typeof(object), r.Value, bw);
            }
        }

        /// <summary>
        /// Rebuilds a SerializationInfo for type t from the count-prefixed name/value pairs;
        /// AddValue throws if the same name appears twice.
        /// </summary>
        private static SerializationInfo ReadSerializationInfo(SerializationSession dsp, Type t, BinaryReader br)
        {
            SerializationInfo si = new SerializationInfo(t, new FormatterConverter());

            int cMembers = br.ReadInt32();
            for (int i = 0; i < cMembers; i++)
            {
                string s = br.ReadString();
                object o = ReadObject(dsp, typeof(object), br);
                si.AddValue(s, o);
            }
            return si;
        }

        /// <summary>
        /// Writes the assembly full name and then the type full name, each either inline on first
        /// use or as a back-reference index into the session's name caches.
        /// </summary>
        private static void WriteTypeToStream(SerializationSession s, Type t, BinaryWriter bs)
        {
            int iName = s.CacheAssemblyName(t.Assembly.FullName);
            // A negative result means the name was not cached before, so the full string is
            // written inline.
            if (iName < 0)
            {
                bs.Write((byte)PayloadType.ASSEMBLY);
                bs.Write(t.Assembly.FullName);
            }
            else
            {
                bs.Write((byte)PayloadType.ASSEMBLY_BACKREFERENCE);
                bs.Write(iName);
            }

            int iType = s.CacheTypeName(t.FullName);
            if (iType < 0)
            {
                bs.Write((byte)PayloadType.TYPE);
                bs.Write(t.FullName);
            }
            else
            {
                bs.Write((byte)PayloadType.TYPE_BACKREFERENCE);
                bs.Write(iType);
            }
        }

        /// <summary>
        /// Mirrors WriteTypeToStream and registers names read inline in the same order, so later
        /// back-reference indices match the writer's.
        /// </summary>
        private static Type ReadTypeFromStream(SerializationSession dsp, BinaryReader bs)
        {
            string strAssemblyName;
            string strTypeName;
            PayloadType tp = (PayloadType)bs.ReadByte();
            if (PayloadType.NULL == tp)
            {
                return null;
            }
            if (PayloadType.ASSEMBLY_BACKREFERENCE == tp)
            {
                strAssemblyName = dsp.GetCachedAssemblyName(bs.ReadInt32());
            }
            else	// Read in the new type
            {
                strAssemblyName = bs.ReadString();
                int iAssemblyName = dsp.CacheAssemblyName(strAssemblyName);
            }
            // The assembly part is always followed by a type-name marker, so a second marker byte
            // is read unconditionally here.
            tp = (PayloadType)bs.ReadByte();
            if (PayloadType.TYPE_BACKREFERENCE == tp)
            {
                strTypeName = dsp.GetCachedTypeName(bs.ReadInt32());
            }
            else
            {
                strTypeName = bs.ReadString();
                int iTypeName = dsp.CacheTypeName(strTypeName);
            }
            Type ts = dsp.ResolveType(strAssemblyName, strTypeName);
            if (null == ts)
            {
                // Resolution failures become a SerializationException naming the type, rather than
                // a null type being returned.
                throw new SerializationException(string.Format("Attempt to deserialize type '{0}' not known to this process", strTypeName));
            }
            return ts;
        }

        #endregion Serialization
    }
}

namespace Annotations
{
    using IXLAVO.Util.CompactSerializer;
    using IXLAVO.Util.FastAccessors;
    using System.Linq;

    /// <summary>
    /// Holds the state for one serialization or deserialization pass: the object back-reference
    /// numbering, the name caches, the field accessors and the surrogate selector.
    /// </summary>
    internal class SerializationSession
    {
        /// <summary>
        /// Field accessor lookups and ISerializable construction go through this cache.
        /// </summary>
        private FieldAccessorCache fieldAccessorCache;
        private StreamingContext context;
        private ISurrogateSelector m_Surrogates;
        /// <summary>
        /// Numbers reference objects in the order they are registered; the numbers serve as
        /// back-reference indices, so writer and reader must register the same objects in the same
        /// order.
        /// </summary>
        private AutoNumberCache<object> BReferenceCache;
        private TypeNameCache typeNameCache;

        /// <summary>
        /// Keyed by the assembly-qualified string built in ResolveType; failed lookups are stored
        /// as null as well.
        /// </summary>
        private Dictionary<string, Type> _typeCache = new Dictionary<string, Type>();

        public SerializationSession(SerializationMode mode, StreamingContext ctx, FieldAccessorCache cache, TypeNameCache tnCache, ISurrogateSelector surrogates)
        {
            this.BReferenceCache = new AutoNumberCache<object>(mode);
            this.context = ctx;
            this.m_Surrogates = surrogates;
            this.fieldAccessorCache = cache;
            this.typeNameCache = tnCache;
        }

        public int CacheObject(object obj)
        {
            return this.BReferenceCache.CacheEntity(obj);
        }

        /// <summary>
        /// Looks up a back-referenced object and resolves an IObjectReference to its real object,
        /// so every back-reference yields the same substitution as the original read.
        /// </summary>
        public object GetCachedObject(int iIndex)
        {
            try
            {
                object iobj = this.BReferenceCache.GetCachedEntity(iIndex);

                //allow object references to be resolved
                if (iobj is IObjectReference)
                    return ((IObjectReference)iobj).GetRealObject(context);
                else
                    return iobj;
            }
            catch (KeyNotFoundException)
            {
                // A missing index is reported as a SerializationException, just like other stream
                // errors.
                throw new SerializationException("Cannot resolved back reference, cache entry is missing");
            }
        }

        public StreamingContext StreamingContext { get { return this.context; } }

        internal IFieldAccessor[] GetFieldAccessors(Type t)
        {
            return this.fieldAccessorCache.GetFieldAccessors(t);
        }

        internal object ConstructSerializable(Type type, object obj, SerializationInfo serinfo)
        {
            return this.fieldAccessorCache.ConstructISerializableObject(type, obj, serinfo, this.context);
        }

        public int CacheAssemblyName(string assemblyName)
        {
            return this.typeNameCache.CacheAssemblyName(assemblyName);
        }

        public string GetCachedAssemblyName(int id)
        {
            return this.typeNameCache.GetCachedAssemblyName(id);
        }

        public int CacheTypeName(string typeName)
        {
            return this.typeNameCache.CacheTypeName(typeName);
        }

        public string GetCachedTypeName(int id)
        {
            return this.typeNameCache.GetCachedTypeName(id);
        }

        /// <summary>
        /// With no surrogate selector configured this always returns null, so every type uses its
        /// ISerializable or field-by-field path.
        /// </summary>
        public ISerializationSurrogate GetSurrogate(Type t)
        {
            if (!(this.m_Surrogates == null))
            {
                ISurrogateSelector sel;
                return this.m_Surrogates.GetSurrogate(t, context, out sel);
            }
            return null;
        }

        /// <summary>
        /// Builds an assembly-qualified name such as "Ns.Type, AssemblyFullName" and tries
        /// Type.GetType first. If that fails, it searches the already-loaded assemblies for an
        /// exact full-name match.
        /// </summary>
        internal Type ResolveType(string assemblyName, string typeName)
        {
            var key = $"{typeName}, {assemblyName}";
            if( _typeCache.TryGetValue( key, out Type type ) )
            {
                return type;
            }
            type = Type.GetType( key );
            if( type == null )
            {
                var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault( a => a.FullName == assemblyName );
                if( assembly != null )
                {
                    type = assembly.GetType( typeName );
                }
            }
            // The result is stored even when it is null, so later lookups of the same name return
            // null at once and ReadTypeFromStream throws without retrying the search.
            _typeCache.Add( key, type );
            return type;
        }

        /// <summary>
        /// Pairs an integer id with a cached value.
        /// </summary>
        private class CacheEntry
        {
            internal int Id;
            internal object Value;

            public CacheEntry(int id, object value)
            {
                this.Id = id;
                this.Value = value;
            }
        }
    }
}
