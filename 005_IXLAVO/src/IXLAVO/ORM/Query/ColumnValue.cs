/*
 * Pairs a column name with a value as a record that cannot change after construction;
 * ColumnValueCollection stores these keyed by column name. The hash code is computed once from
 * both fields, and Equals compares it first to reject most unequal pairs before comparing name and
 * value.
 */
using System;
using App.Persistence;


namespace IXLAVO.ORM.Query
{
    public class ColumnValue
    {
        private readonly int m_HashCode;
        private readonly String      m_ColumnName;
        private readonly Object      m_Value;

        public ColumnValue(String columnName, Object value)
        {
            m_ColumnName = columnName;
            m_Value = value;
            // GetHashCode is called on ColumnName here, so the name must not be null; a null Value
            // adds 0 to the hash.
            m_HashCode = ColumnName.GetHashCode() ^ (Value != null ? Value.GetHashCode() : 0 );
        }

        public String TableName     
        {
            // TableName is derived from the column name on each read and is not stored.
            get                     { return MiscHelpers.GetParentNameSegment(m_ColumnName);}            
        }

        public String ColumnName    
        { 
            get { return m_ColumnName;}            
        }

        public Object Value         
        { 
            get { return m_Value;}            
        }


        public override int GetHashCode()
        {
            return m_HashCode;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            ColumnValue rhs = obj as ColumnValue;
            if (rhs == null || rhs.m_HashCode != m_HashCode)
                return false;

            // The static object.Equals handles a null Value on either side.
            return ColumnName.Equals(rhs.ColumnName) && Equals(Value, rhs.Value);
        }

        public override string ToString()
        {
            return String.Format("ColumnValue: {0}.{1}", ColumnName, Value);
        }
    }
}
