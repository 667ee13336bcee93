/*
 * PropertyValue pairs a property name with a value. PropertyValueCollection stores these pairs in
 * insertion order and also by name. Equality and hashing use only the by-name dictionary, so two
 * collections with the same names and values match whatever their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.ORM.Entity
{
    public class PropertyValue
    {
        internal PropertyValue(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        string _PropertyName;
        public string PropertyName
        {
            get { return _PropertyName; }
            private set { _PropertyName = value; }
        }

        Object _Value;
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }

    public abstract class PropertyValueCollection
    {
        List<PropertyValue> _propertyList = new List<PropertyValue>();
        Dictionary<string, object> _propertyDictionary = new Dictionary<string, object>();

        protected PropertyValueCollection() { }

        internal void AddValue(string propertyName, object value)
        {
            _propertyList.Add(new PropertyValue(propertyName, value));
            // Dictionary.Add throws ArgumentException for a repeated name, so each name can be
            // added only once.
            _propertyDictionary.Add(propertyName, value);
        }

        /// <summary>
        /// A read-only wrapper over the live list, so it reflects values added later.
        /// </summary>
        internal IList<PropertyValue> PropertyValues { get { return _propertyList.AsReadOnly(); } }

        public override int GetHashCode()
        {
            // XOR is order-independent, matching Equals; a null value adds only its key's hash.
            // Example: {a:1} and {a:1} give equal hashes.
            int hashCode = 0;

            foreach (KeyValuePair<string, object> kvp in _propertyDictionary)
            {
                hashCode ^= kvp.Key.GetHashCode();
                if (kvp.Value != null)
                    hashCode ^= kvp.Value.GetHashCode();
            }

            return hashCode;
        }

        public override bool Equals(object obj)
        {
            PropertyValueCollection other = obj as PropertyValueCollection;

            if (other == null)
                return false;

            // With equal counts, finding every key of this collection in the other proves both
            // have the same key set.
            if (other._propertyDictionary.Count != _propertyDictionary.Count)
                return false;

            foreach (KeyValuePair<string, object> kvp in _propertyDictionary)
            {
                object o;

                if (!other._propertyDictionary.TryGetValue(kvp.Key, out o))
                    return false;

                // object.Equals treats two nulls as equal and calls the values' own Equals
                // otherwise.
                if (!object.Equals(o, kvp.Value))
                    return false;
            }

            return true;
        }
    }
}
