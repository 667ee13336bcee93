using IXLAVO.ORM.Mapping;
using System.Collections.Generic;
using System.Text;

namespace IXLAVO.ORM.DDL
{
    /// <summary>
    /// Represents a primary key constraint.
    /// </summary>
    public class DDLPrimaryKey
    {
        /// <summary>
        /// The generator used to initialize a DDLPrimaryKey
        /// </summary>
        private readonly IdentityGeneratorType m_idType;

        /// <summary>
        /// Backing storage for the columns which make up the primary key
        /// </summary>
        private List<DDLColumn> m_lstColumns = new List<DDLColumn>();

        /// <summary>
        /// Intiailizes a new instance of <see cref="DDLPrimaryKey"/>
        /// </summary>
        public DDLPrimaryKey(DDLColumn column, IdentityGeneratorType identityGenerator)
        {
            // Only a database auto-number generator marks the column as an identity column. Any
            // other generator leaves IsIdentity as it was.
            if (identityGenerator == IdentityGeneratorType.DBAutoNumber)
            {
                column.IsIdentity = true;
            }

            // The key flags its column as primary itself, so callers should not set PrimaryKey
            // separately.
            column.PrimaryKey = true;
            m_lstColumns.Add(column);
            m_idType = identityGenerator;
        }

        /// <summary>
        /// Intiailizes a new instance of <see cref="DDLPrimaryKey"/>. This creates a
        /// composite primary key.
        /// </summary>
        public DDLPrimaryKey(IEnumerable<DDLColumn> compositeKeyColumns)
        {
            // The composite constructor does not set the PrimaryKey or IsIdentity flags on its
            // columns. It leaves the generator at its default value. With a single column,
            // IsCompositeKey is false, and with none, PrimaryKeyColumn fails on the index rather
            // than with a DDLException.
            m_lstColumns.AddRange(compositeKeyColumns);
        }

        /// <summary>
        /// Indicates whether the underlying table has a composite primary key
        /// </summary>
        public bool IsCompositeKey
        {
            get
            {
                // A key counts as composite only with two or more columns.
                return m_lstColumns.Count > 1;
            }
        }

        /// <summary>
        /// Gets the identity generation mechanism of a DDLPrimaryKey.
        /// </summary>
        public IdentityGeneratorType IdentityGenerator
        {
            get { return m_idType; }
        }

        /// <summary>
        /// Gets the underlying column which defines the atomic key.
        /// no op if IsCompositeKey == true
        /// </summary>
        /// <exception cref="DDLException">
        /// An attempt has been made to access the underlying column
        /// of a composite key as an atomic entity.
        /// </exception>
        public DDLColumn PrimaryKeyColumn
        {
            get
            {
                // This check must run before indexing, so a composite key raises DDLException
                // instead of silently returning only its first column.
                VerifyNonComposite();

                return m_lstColumns[0];
            }
        }

        /// <summary>
        /// Gets the <see cref="DDLType"/> of the underlying key column
        /// no op if IsCompositeKey == true
        /// </summary>
        /// <exception cref="DDLException">
        /// An attempt has been made to access the underlying type
        /// of a composite key as an atomic entity.
        /// </exception>
        public DDLType PrimaryKeyType
        {
            get
            {
                VerifyNonComposite();

                return m_lstColumns[0].ColumnType;
            }
        }

        /// <summary>
        /// Verifies that the primary key of the owning table is not a composite key
        /// </summary>
        /// <exception cref="DDLException">The key is in fact a composite key</exception>
        private void VerifyNonComposite()
        {
            if (IsCompositeKey)
            {
                // The message lists every key column joined by ", ", for example "A, B, C", to
                // show which table's key caused the error.
                StringBuilder colsList = new StringBuilder();
                for (int i = 0; i < m_lstColumns.Count; i++)
                {
                    colsList.Append(m_lstColumns[i].ColumnName);

                    if (i != m_lstColumns.Count - 1)
                    {
                        colsList.Append(", ");
                    }
                }

                throw new DDLException("An attempt has been made to access a composite key " +
                    "consisting of collumns '{0}' as an atomic entity.\r\n" +
                    "The most likely cause of this error is a relationship between a class " +
                    "which has a composite primary key. Consider adding a surrogate primary key " +
                    "to facilitate the relationship", colsList.ToString());
            }
        }
    }
}
