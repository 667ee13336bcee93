/*
 * Wraps a System.Type so it can pass through XML serialization as its assembly-qualified name
 * string, and converts implicitly to and from Type. Equality, hashing and MatchesType all compare
 * only that string, and the live Type is resolved lazily from it.
 */
using System;
using System.Xml.Serialization;

#nullable enable

namespace Utilities
{
    public class SerializableType
    {
        private Type? type;
        private string? typeString;

        public SerializableType()
        {

        }

        public SerializableType(Type type) => SystemType = type;

        [XmlIgnore]
        public Type SystemType
        {
            // The type is resolved from TypeString on first read; if Type.GetType cannot find the
            // name, the field stays null and the lookup repeats on the next read.
            get { return type ?? (type = Type.GetType(TypeString!)); }
            // The assigned type must not be null, since its name is read before anything is
            // stored.
            set { TypeString = value!.AssemblyQualifiedName; type = value; }
        }

        public string? TypeString
        {
            get => typeString;
            set => typeString = value;
        }

        /// <summary>
        /// A null wrapper converts to a null Type rather than throwing.
        /// </summary>
        public static implicit operator Type?(SerializableType serializableType) => ReferenceEquals(serializableType, null) ? null : serializableType.SystemType;

        public static implicit operator SerializableType(Type type) => new SerializableType(type);

        public static bool operator ==(SerializableType left, SerializableType right)
        {
            if (ReferenceEquals(left, right))
                return true;

            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;

            return left.TypeString == right.TypeString;
        }

        public static bool operator !=(SerializableType left, SerializableType right) => !(left == right);

        public override int GetHashCode() => TypeString!.GetHashCode();

        public override bool Equals(object? obj)
        {
            if (obj == null)
                return false;

            var other = obj as SerializableType;

            if (other == null)
                return false;

            return TypeString == other.TypeString;
        }

        public bool MatchesType(SerializableType other)
        {
            if (other == null)
                return false;

            return this.TypeString == other.TypeString;
        }
    }
}
