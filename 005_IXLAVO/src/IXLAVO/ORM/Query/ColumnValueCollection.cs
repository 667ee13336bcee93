using System;
using System.Collections;
using System.Collections.Generic;

namespace IXLAVO.ORM.Query
{    /// <summary>
    /// A collection of ColumnValue objects that can be used to represent the column-value pairs that
    /// constitute a database row.
    /// </summary>
    public class ColumnValueCollection : IEnumerable<ColumnValue>
    {
        /// <summary>
        /// The map that contains the ColumnValues.
        /// </summary>
        Dictionary<String, ColumnValue> m_ColumnValues = new Dictionary<string, ColumnValue>();

        /// <summary>
        /// Create an empty ColumnValueCollection.
        /// </summary>
        public ColumnValueCollection()
        {
        }

        /// <summary>
        /// Create a ColumnValueCollection that starts off with the specified value.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <param name="value">The column value.</param>
        [Obsolete]
        public ColumnValueCollection(String columnName, Object value)
        {
            // Adding by name replaces any existing entry for that name, so a collection never
            // holds two values for one column.
            this.AddColumnValue(columnName, value);
        }

        /// <summary>
        /// Gets the list of ColumnValue objects that are contained within this object.
        /// </summary>
        public List<ColumnValue> ColumnValues
        {
            get
            {
                // A fresh copy on every read, so callers can modify the list without affecting the
                // collection; order follows the dictionary.
                return new List<ColumnValue>(m_ColumnValues.Values);
            }
        }

        /// <summary>
        /// Indexer to allow read-only access to the collection of columns.  To set values in the
        /// collection, use the AddColumnValue methods.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <returns>The column value associated with the specified column name.</returns>
        public ColumnValue this[String columnName]
        {
            get
            {
                // Throws KeyNotFoundException for an absent column; check with HasColumn first.
                return m_ColumnValues[columnName];
            }
        }

        /// <summary>
        /// Add a column value to this object.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <param name="value">The column value.</param>
        public void AddColumnValue(String columnName, Object value)
        {
            // Keys are compared case-sensitively with the default string comparer, so "Id" and
            // "id" are separate entries.
            m_ColumnValues[columnName] = new ColumnValue(columnName, value);
        }

        /// <summary>
        /// Add a column value to this object.
        /// </summary>
        /// <param name="columnValue">The column value.</param>
        public void AddColumnValue(ColumnValue columnValue)
        {
            // Keyed by the value's own ColumnName; a null column name throws
            // ArgumentNullException.
            m_ColumnValues[columnValue.ColumnName] = columnValue;
        }

        /// <summary>
        /// Returns True if the specified column is contained within this object.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <returns>True if the column exists in this object.</returns>
        public bool HasColumn(String columnName)
        {
            return m_ColumnValues.ContainsKey(columnName);
        }

        #region IEnumerable<ColumnValue> Members

        public IEnumerator<ColumnValue> GetEnumerator()
        {
            return m_ColumnValues.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_ColumnValues.Values.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Gets the number of ColumnValues within this ColumnValueCollection.
        /// </summary>
        public int Count
        {
            get { return m_ColumnValues.Count; }
        }

        /// <summary>
        /// Returns true if the ColumnValueCollection contains a ColumnValue that equals the one passed in.
        /// </summary>
        /// <param name="val">The ColumnValue to find within the collection.</param>
        /// <returns>True if the ColumnValue is contained within this ColumnValueCollection.</returns>
        public bool Contains(ColumnValue val)
        {
            ColumnValue local;

            // True only when the column exists and both name and value match, so the same column
            // with a different value returns false.
            return m_ColumnValues.TryGetValue(val.ColumnName, out local) && local.Equals(val);
        }

        /// <summary>
        /// Returns true if the contents of the other ColumnValueCollection is equivalent.
        /// </summary>
        /// <param name="rhs">The ColumnValueCollection to check for equivalence with.</param>
        /// <returns>True if the ColumnValueCollections are equivalent.</returns>
        public bool Equals(ColumnValueCollection rhs)
        {
            //Trivial case, if one list is longer, then they're not equal.
            if (rhs.m_ColumnValues.Count != m_ColumnValues.Count)
                return false;

            // Equal counts plus every rhs key found with an equal value proves both maps hold the
            // same pairs, without checking the other direction.
            foreach (KeyValuePair<String, ColumnValue> kvp in rhs.m_ColumnValues)
            {
                ColumnValue other;
                if (!m_ColumnValues.TryGetValue(kvp.Key, out other) ||
                    !other.Equals(kvp.Value))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
