/*
 * Wraps a Type so it can pass through XmlSerializer. The Type property is ignored by the
 * serializer, so only its assembly-qualified name string is written out. After deserialization the
 * Type is resolved lazily from that string on first read. Equality and hashing compare the name
 * string alone, and implicit conversions let an instance stand in for a Type.
 */
using System;
using System.Xml.Serialization;
#nullable enable
namespace IXLAVO.Util
{
    public class SerializableType
    {
        Type? _type;
        string? _typeString;
        public SerializableType() { }
        public SerializableType(Type t)
        {
            Type = t;
        }

        [XmlIgnore]
        public Type Type
        {
            get
            {
                // The resolved Type is cached in _type. While Type.GetType returns null, the
                // lookup is repeated on each access.
                var temp = _type;
                if (temp == null)
                {
                    return _type = Type.GetType(TypeString!);
                }
                return temp;
            }
            set
            {
                // Setting Type also stores its assembly-qualified name, which keeps the two in
                // step.
                TypeString = value!.AssemblyQualifiedName;
                _type = value!;
            }
        }
        public string? TypeString
        {
            get
            {
                return _typeString;
            }
            set
            {
                // This changes only the string; a Type already cached in _type is still what the
                // Type property returns.
                _typeString = value;
            }
        }
        public static implicit operator System.Type?(SerializableType stype)
        {
            if (null == stype)
            {
                return null;
            }
            return stype.Type;
        }
        public static implicit operator SerializableType?(System.Type? t)
        {
            if (t is null)
            {
                return null;
            }
            return new SerializableType(t);
        }

        public static bool operator ==(SerializableType a, SerializableType b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if ((a is null) || (b is null))
            {
                return false;
            }

            // Equality is an exact string match, so the same type recorded with different version
            // text compares unequal.
            return (a.TypeString == b.TypeString);
        }

        public static bool operator !=(SerializableType a, SerializableType b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            return TypeString!.GetHashCode();
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }
            var p = obj as SerializableType;
            if ((object?)p == null)
            {
                return false;
            }
            return (TypeString == p.TypeString);
        }

        public bool Equals(SerializableType? p)
        {
            if ((object?)p == null)
            {
                return false;
            }

            return (TypeString == p.TypeString);
        }
    } // SerializableType
} // namespace
