using System;
using System.Xml.Serialization;
using IXLAVO.ORM;
using IXLAVO.Util;
using Newtonsoft.Json.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A serialized version of a <see cref="AbstractIntegritiObject"/> that can be stored with the id, name, and type of the object.
    /// </summary>
    /// <typeparam name="T">Integriti Base type</typeparam>
    [Serializable]
    public class SerializedIntegritiObjectRef<T> : IDBObjectStubProvider where T : AbstractIntegritiObject
    {
        /// <summary>
        /// Only SetValue sets this. The StubValue setter clears it, so Value throws until SetValue
        /// is called again, even when the value is null.
        /// </summary>
        [XmlIgnore] private bool m_valueSet;

        [XmlIgnore] private T m_value;

        /// <summary>
        /// A unique ID of the Item
        /// </summary>
        public object ID { get; set; }

        /// <summary>
        /// The name of the Item
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Used for serialization. Don't touch this.
        /// </summary>
        public string TypeName
        {
            get => Type?.AssemblyQualifiedName;
            // Round-trips through the assembly-qualified name. If the type cannot be resolved,
            // GetType returns null and Type ends up null.
            set => Type = value != null ? System.Type.GetType(value) : null;
        }

        /// <summary>
        /// The activator type for the object.
        /// </summary>
        [XmlIgnore]
        public Type Type { get; set; }

        /// <summary>
        /// Gets or Sets the Value of the Object
        /// </summary>
        [XmlIgnore]
        public T Value
        {
            get
            {
                if (!m_valueSet)
                {
                    throw new FieldAccessException("The value has not been set, Call SetValue First.");
                }

                return m_value;
            }
            private set => m_value = value;
        }

        /// <inheritdoc cref="IDBObjectStubProvider.StubValue"/>
        [XmlIgnore]
        public virtual DBObject StubValue
        {
            get
            {
                try
                {
                    if (ID == null)
                    {
                        return null;
                    }

                    T val = null;
                    if (Type != null)
                    {
                        // If the stored type does not derive from T, the "as" cast gives null and
                        // the getter returns null.
                        val = Activator.CreateInstance(Type) as T;
                    }
                    else
                    {
                        // With no stored type, an abstract T cannot be created, so no stub is
                        // produced.
                        if (!typeof(T).IsAbstract)
                        {
                            val = Activator.CreateInstance<T>();
                        }
                    }

                    if (val == null)
                    {
                        return null;
                    }
                    val.SetIdentity(ID);
                    val.Name = Name;
                    return val;
                }
                catch (Exception)
                {
                    // ignored
                }

                // Any failure while creating or filling the stub gives null instead of an
                // exception.
                return null;
            }
            set
            {
                // Replacing the reference makes any earlier Value stale, so the getter must throw
                // until SetValue runs.
                m_valueSet = false;
                if (value == null)
                {
                    // A cleared reference sets ID to null, so the getter returns null.
                    ID = null;
                    m_value = null;
                    Name = "";
                    return;
                }

                // A DBObject that is not a T throws InvalidCastException here.
                T intObj = (T)value;

                ID = intObj.GetIdentity();
                Name = intObj.Name;
                Type = value.GetType();
            }
        }

        /// <summary>
        /// Returns whether or not this instance has been set.
        /// </summary>
        /// <returns></returns>
        public bool HasValue()
        {
            return m_valueSet;
        }

        /// <summary>
        /// Sets the value of serialized reference.
        /// </summary>
        /// <param name="val"></param>
        public void SetValue(T val)
        {
            Value = val;
            m_valueSet = true;
        }

        public override string ToString()
        {
            // Prefers the name. Falls back to the id, and gives null when both are null.
            return Name ?? ID?.ToString();
        }
    }
}
