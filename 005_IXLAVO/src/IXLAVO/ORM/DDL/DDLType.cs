/*
 * Describes a column's database type as a DbType plus length, precision and a row-version flag.
 * IsEquivalent decides whether two descriptions count as the same type, relaxing exact comparison
 * for Xml, Binary and String. TryCreate maps a TypeMapping's CLR domain type to a DbType by
 * matching type names.
 */
using IXLAVO.ORM.Engine;
using System;
using System.Data;
using System.Linq;

namespace IXLAVO.ORM.DDL
{
    public class DDLType 
    {
        #region Constructors

        /// <summary>
        /// Length and precision default to 0, which IsEquivalent treats as matching any length for
        /// Binary and String.
        /// </summary>
        public DDLType(DbType dbType, int length = 0, int precission = 0)
        {
            DbType = dbType;
            FieldLength = length;
            FieldPrecission = precission;
        }

        private DDLType()
        {
        }

        #endregion

        #region Properties

        public DbType DbType { get; internal set; }
        public int FieldLength { get; internal set; }
        public int FieldPrecission { get; internal set; }
        public bool IsRowVersion { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// Different DbTypes never match, and identical length, precision and row-version flags
        /// always do. Otherwise Xml matches regardless, while Binary and String match when either
        /// length is 0 or when the lengths agree after masking off the sign bit; for example,
        /// int.MinValue + 4000 masks to 4000. In these relaxed cases precision and IsRowVersion are
        /// ignored.
        /// </summary>
        public bool IsEquivalent(object obj)
        {
            DDLType other = obj as DDLType;
            if (other == null) return false;
            if (other.DbType != this.DbType) return false;
            if (other.FieldLength == this.FieldLength &&
                other.FieldPrecission == this.FieldPrecission &&
                other.IsRowVersion == this.IsRowVersion) return true;
            if (DbType == DbType.Xml) return true;

            if(DbType == DbType.Binary)
            {
                // Case Highlander - there can be only one.
                // Big Integers have length 0 when of line and length 4000 when obtained by IXLAVO utility
                if (other.FieldLength == 0 || FieldLength == 0) return true;
                //though I get an int length of 4000 sometimes back from off line.
                if((other.FieldLength & int.MaxValue) == (FieldLength & int.MaxValue)) { return true; }
            }
            if(DbType == DbType.String)
            {
                if (other.FieldLength == 0 || FieldLength == 0) return true;

                if ((other.FieldLength & int.MaxValue) == (FieldLength & int.MaxValue)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Char becomes a one-character StringFixedLength. An enum uses its underlying type, so an
        /// int-backed enum parses Int32 into DbType.Int32. A type whose Name is not a DbType
        /// member, such as Byte[], makes Enum.Parse throw, which yields false and a null result.
        /// </summary>
        static internal bool TryCreate(TypeMapping tm, out DDLType tmp)
        {
            // Standard Equivalents.
            tmp = new DDLType();
            if ( tm.DomainType.Equals(typeof(System.Char)))
            {
                tmp.DbType = DbType.StringFixedLength;
                tmp.FieldLength = 1;
                return true;
            }
            try
            {
                System.Type DomainType = tm.DomainType;
                if (DomainType.IsEnum)
                {
                    DomainType = Enum.GetUnderlyingType(DomainType);
                }
                tmp.DbType = (DbType)Enum.Parse(typeof(DbType), DomainType.Name);
                return true;
            }
            catch
            {
                tmp = null;
                return false;
            }
        }
        #endregion
    }
}
