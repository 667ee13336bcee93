/*
 * Wraps a database type and a value into a key whose equality and hash code both depend on the two
 * fields, so equal type-and-value pairs map to one dictionary entry.
 */
using IXLAVO.ORM.Driver;
using System;
using System.Collections.Generic;
using System.Data;

namespace App.Persistence
{
    sealed class ParameterKey
    {
        DbType _paramType;
        DbType ParamType { get => _paramType; set => _paramType = value; }
        object _value;
        public object Value { get => _value; private set => _value = value; }
        public ParameterKey(DbType paramType, object value)
        {
            // With a null value the constructor skips both assignments, so every null-valued key
            // keeps the default DbType whatever type was passed.
            if (value == null)
                return;
            ParamType = paramType;
            Value = value;
        }

        /// <summary>
        /// Only DbType.Binary is listed; the MSSQL parameter manager uses its first entry as the
        /// key type when a column has no schema definition.
        /// </summary>
        internal static HashSet<DbType> binaryTypes = new HashSet<DbType>()
        {
            DbType.Binary
        };

        public override int GetHashCode()
        {
            int hashCode = _paramType.GetHashCode();
            if (Value != null)
                hashCode = hashCode ^ Value.GetHashCode();
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ParameterKey;
            if (other == null)
                return false;
            return other.ParamType == ParamType && IXLAVO.Util.Misc.NullSafeEquals(Value, other.Value);
        }

        internal bool HasUsableValue()
        {
            if (Value == null || Value == DBNull.Value)
                return false;
            if (binaryTypes.Contains(ParamType))
                return false;
            return false; // all queries need to use paramaters now.
        }


    }
}
