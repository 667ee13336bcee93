using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace IXLAVO.ORM.DDL
{
    /// <summary>
    /// A database schema
    /// </summary>
    public class DDLSchema
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DDLSchema" /> class.
        /// </summary>
        public DDLSchema()
        {
            // A root schema takes its name from the driver configuration. Child schemas are given
            // their own name in GetSchema through the initializer, which replaces this value.
            this.Name = Driver.DriverConfiguration.m_sSchemaName;
        }
        public IList<DDLTable> Tables { get
            {
                List<DDLTable> lst = new List<DDLTable>(TableCollection);
                // The copy is sorted by table name on every call, so callers get a stable order
                // and cannot change the schema through the returned list. Sorting uses CompareTo,
                // which is culture-sensitive, while lookups ignore case.
                lst.Sort( ( cur, other ) => cur.TableName.CompareTo( other.TableName ) );
                return lst;
            } }

        public DDLSchema GetSchema(string schemaName)
        {
            // An empty name or "dbo" in any case resolves to this schema itself, so dbo tables
            // live in the root collection.
            if (string.IsNullOrWhiteSpace(schemaName) || schemaName.ToLower() == "dbo")
                return this;

            if (this.m_Schemas.TryGetValue(schemaName, out var schemaFound))
                return schemaFound;

            // Child schemas are created on first request and cached by name, ignoring case.
            // Repeated calls with the same name return the same instance.
            var newSchema = new DDLSchema { Name = schemaName };

            this.m_Schemas.Add(schemaName, newSchema);

            return newSchema;
        }

        /// <summary>
        /// Adds a table to the context
        /// </summary>
        /// <param name="ddlTable">The table to add</param>
        internal void AddTable(DDLTable ddlTable)
        {
            // Dictionary.Add throws if a table with the same name, ignoring case, already exists.
            // Use AddOrMergeTable when a definition can repeat.
            m_TableCollection.Add(ddlTable.TableName, ddlTable);
        }

        /// <summary>
        /// Adds a table to the context, updating an existing table
        /// definition if applicable, otherwise adding a new table.
        /// </summary>
        /// <param name="ddlTable">The table to add or update</param>
        internal void AddOrMergeTable(DDLTable ddlTable)
        {
            DDLTable prevTable;

            if (!m_TableCollection.TryGetValue(ddlTable.TableName, out prevTable))
            {
                m_TableCollection.Add(ddlTable.TableName, ddlTable);
            }
            else
            {
                // The existing instance is kept and updated, so references already handed out stay
                // valid.
                prevTable.MergeFrom(ddlTable);
            }
        }

        /// <summary>
        /// Gets or sets the inclusive name of schema
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the database table within a database from the underlying schema
        /// definition.
        /// </summary>
        /// <param name="strTableName">A null-terminated string containing the name of the
        /// target table within the underlying schema defintion.
        /// </param>
        /// <returns>
        /// Returns a database table within a database from the underlying schema
        /// definition.
        /// </returns>
        public DDLTable GetTable(string strTableName)
        {
            DDLTable ddlTable;

            if (TryFindTable(strTableName, out ddlTable))
            {
                return ddlTable;
            }

            throw new ArgumentException("The specified table was not found in the schema");
        }

        /// <summary>
        /// Gets the database table within a database from the underlying schema
        /// definition. Does not throw an error on failure to resolve the underlying table
        /// </summary>
        /// <param name="strTableName">A null-terminated string containing the name of the
        /// target table within the underlying schema defintion.
        /// </param>
        /// <param name="ddlTable">an out parameter which will contain the DDLTable queried against</param>
        /// <returns>returns a database table within a database from the underlying schema
        /// definition.
        /// </returns>
        internal bool TryFindTable(string strTableName, out DDLTable ddlTable)
        {
            if (m_TableCollection.TryGetValue(strTableName, out ddlTable))
            {
                return true;
            }

            // Only the root's own tables are checked first, so a root table wins over a child
            // table with the same name. The search recurses into child schemas.
            foreach (var tmpSchema in m_Schemas.Values)
            {
                if (tmpSchema.TryFindTable(strTableName, out ddlTable))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the database table within a database from the underlying schema
        /// definition. Does not throw an error on failure to resolve the underlying table
        /// </summary>
        /// <param name="strTableName">A null-terminated string containing the name of the
        /// target table within the underlying schema defintion.</param>
        /// <param name="ddlTable">an out parameter which will contain the DDLTable queried against</param>
        /// <returns>returns a database table within a database from the underlying schema
        /// definition.</returns>
        internal bool TryFindPartitionTable(string strTableName, out DDLTable ddlTable)
        {
            // Matches partition tables whose name is their prefix followed by the requested name,
            // for example prefix "P1_" and "Orders" gives "P1_Orders". The comparison is
            // case-sensitive, unlike the other lookups.
            ddlTable = TableCollection.OfType<DLLPartitionTable>().FirstOrDefault(f => f.TableName == $"{ f.PartitionPrefix }{ strTableName }");

            return ddlTable != null;
        }

        /// <summary>
        /// Determines whether a table with the given name exists within the schema
        /// or any of its child schemas.
        /// </summary>
        /// <param name="strTableName">A null-terminated string containing the name of the
        /// target table within the underlying schema defintion.
        /// </param>
        /// <returns>
        /// True if the table exists; otherwise false.
        /// </returns>
        internal bool HasTable(string strTableName)
        {
            return m_TableCollection.ContainsKey(strTableName) || m_Schemas.Any(tmpSchema => tmpSchema.Value.HasTable(strTableName));
        }

        /// <summary>
        /// Gets the collection of defined tables within the schema
        /// </summary>
        private IEnumerable<DDLTable> TableCollection
        {
            get
            {
                // Only one level of child schemas is included here, unlike TryFindTable and
                // HasTable, which recurse.
                return m_TableCollection.Values.Concat(m_Schemas.Values.SelectMany(f => f.m_TableCollection.Values));
            }
        }

        /// <summary>
        /// Gets a listing of foreign keys grouped by target table
        /// </summary>
        internal Dictionary<string, List<DDLForeignKey>> GetForeignKeysByTarget()
        {
            // The grouping is built once and cached. Tables or keys added later are not reflected
            // in the result.
            if (m_ReverseRelationships != null)
            {
                return m_ReverseRelationships;
            }

            Dictionary<string, List<DDLForeignKey>> schemaImplicitAssoc = new Dictionary<string, List<DDLForeignKey>>(StringComparer.InvariantCultureIgnoreCase);

            foreach (DDLTable table in TableCollection)
            {
                foreach (DDLForeignKey fk in table.ForeignKeys)
                {
                    // Foreign keys whose source column is the table's own primary key column are
                    // left out, so only keys stored in ordinary columns are grouped by target.
                    if (fk.SourceColumn != table.PrimaryKeyColumn)
                    {
                        List<DDLForeignKey> assocLst;

                        if (!schemaImplicitAssoc.TryGetValue(fk.TargetTable.TableName, out assocLst))
                        {
                            assocLst = new System.Collections.Generic.List<IXLAVO.ORM.DDL.DDLForeignKey>();

                            schemaImplicitAssoc.Add(fk.TargetTable.TableName, assocLst);
                        }

                        assocLst.Add(fk);
                    }
                }
            }

            // The barrier keeps the fully built dictionary visible before the cached reference is
            // published to other threads. Two threads may still both build it, and whichever
            // assigns last wins.
            Thread.MemoryBarrier();
            m_ReverseRelationships = schemaImplicitAssoc;
            return schemaImplicitAssoc;
        }

        /// <summary>
        /// Gets a listing of foreign keys grouped by source table
        /// </summary>
        internal Dictionary<string, List<DDLForeignKey>> GetForeignKeysBySource()
        {
            if (m_Relationships != null)
            {
                return m_Relationships;
            }

            Dictionary<string, List<DDLForeignKey>> d = new Dictionary<string, List<DDLForeignKey>>(StringComparer.InvariantCultureIgnoreCase);

            foreach (DDLTable dt in TableCollection)
            {
                // Every table gets an entry, even one with no keys, so callers can index by any
                // table name. This Add throws if two tables from different schemas share a name,
                // ignoring case.
                d.Add(dt.TableName, new List<DDLForeignKey>());
            }

            foreach (DDLTable dt in TableCollection)
            {
                foreach (DDLForeignKey key in dt.ForeignKeys)
                {
                    // Keys used for inheritance are not treated as relationships.
                    if (!key.ForInheritance)
                    {
                        d[dt.TableName].Add(key);
                    }
                }
            }

            Thread.MemoryBarrier();
            m_Relationships = d;
            return d;
        }

        /// <summary>
        /// Gets a column from the underlying schema definition.
        /// </summary>
        /// <param name="strColumnSpec">
        /// A null-terminated string which specified the name, table and column of the
        /// referenced column in the format "Table.Column"
        /// </param>
        /// <returns>
        /// Database table and column specified by a null-terminated string.
        /// </returns>
        internal DDLColumn GetColumnDefinition2(string strColumnSpec)
        {
            bool bError = false;
            // Results are cached by the full "Table.Column" text, ignoring case, including null
            // results. A column that is missing the first time stays null for later calls.
            DDLColumn rtn = m_ColumnsByName.GetOrAdd(strColumnSpec, (cf) =>
            {
                // The flag is set only when this call ran the factory, so the failure is logged
                // once, on the lookup that first found it missing. Under concurrency the factory
                // can run more than once.
                bError = true;
                string strTableName = App.Persistence.MiscHelpers.GetParentNameSegment(strColumnSpec);
                if (strTableName == null)
                {
                    return null;
                }

                DDLTable table;
                // The root's own tables are searched first, then child schemas.
                if (!this.TryFindTable(strTableName, out table))
                {
                    return null;
                }

                DDLColumn col;
                if (!table.TryGetColumn(App.Persistence.MiscHelpers.GetLastNameSegment(strColumnSpec), out col))
                {
                    return null;
                }
                else
                {
                    return col;
                }
            });

            if(bError && rtn == null)
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Critical , "ORM GetColumnDefinition( '{0}' ) = null", strColumnSpec);
            }

            return rtn;
        }

        /// <summary>
        /// Gets the underlying collection of database table definitions
        /// which make up the schema's definition.
        /// </summary>
        private Dictionary<string, DDLTable> m_TableCollection = new Dictionary<string, DDLTable>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Relates a columns definition to a given columns fully qualified name
        /// </summary>
        private ConcurrentDictionary<string, DDLColumn> m_ColumnsByName = new ConcurrentDictionary<string, DDLColumn>(StringComparer.InvariantCultureIgnoreCase);

        private Dictionary<string, List<DDLForeignKey>> m_Relationships = null;

        private Dictionary<string, List<DDLForeignKey>> m_ReverseRelationships = null;

        private Dictionary<string, DDLSchema> m_Schemas = new Dictionary<string, DDLSchema>(StringComparer.InvariantCultureIgnoreCase);
    }
}
