using IXLAVO.Util;
using System;
using System.Collections;
using System.Globalization;
using System.Xml.Serialization;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// Serializable version of the date-time offset, holding the value
    /// and exposing it as a round-trip string for serialization.
    /// </summary>
    public class DateTimeOffsetSerialized : ConvertibleBase, IConvertible
    {
        DateTimeOffset value;
        public DateTimeOffsetSerialized()
        {
        }

        [XmlIgnore]
        public DateTimeOffset Value
        {
            get { return this.value; } 
            set { this.value = value; } 
        }

        /// <summary>
        /// Serialize as an ISO 8601 string
        /// </summary>
        public string SerializeValue
        {
            get { return Value.ToString("o"); }
            set { Value = DateTimeOffset.Parse(value, null, DateTimeStyles.RoundtripKind); }
        }

    }

    /// <summary>
    /// XML-aware parameter collection that hides that some parameters are stored as a <see cref="DateTimeOffsetSerialized"/>
    /// so that serialization works properly
    /// </summary>
    public class XmlParameterCollection : ArrayList
    {
        ParameterCollection wrappedCollection;
        public XmlParameterCollection() : base()
        {
        }

        /// <summary>
        /// Must be called before Add, Count or the indexer, because they all use the wrapped
        /// collection.
        /// </summary>
        public XmlParameterCollection Wrap(ParameterCollection collection)
        {
            this.wrappedCollection = collection;
            return this;
        }

        public override int Add(object value)
        {
            // Values read back as wrappers are unwrapped, so the wrapped collection holds plain
            // DateTimeOffset values.
            value = value is DateTimeOffsetSerialized ? ((DateTimeOffsetSerialized)value).Value : value;
            return wrappedCollection.Add(value);
        }

        public override object this[int index]
        {
            get
            {
                var value = wrappedCollection[index];
                // Each read creates a new wrapper so that the serializer sees an XML-writable
                // type.
                value = value is DateTimeOffset ? new DateTimeOffsetSerialized { Value = (DateTimeOffset)value } : value;
                return value;
            }
            set { base[index] = value; }
        }

        public override int Count
        {
            get { return wrappedCollection.Count; }
        }
    }
}
