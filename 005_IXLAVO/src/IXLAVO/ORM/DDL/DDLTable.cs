/*
 * Models one table or view as collected definition data: ordered columns, a primary key, and
 * foreign keys, indexes and triggers, each kept in a dictionary keyed case-insensitively by name.
 * AddColumn and AddIndex point each added item's Table back at this table. MergeFrom folds another
 * table's items in through the same Add methods, so existing entries are kept rather than
 * replaced. The list properties hand out read-only views, and the Has/TryGet methods let callers
 * compare two table descriptions by name.
 */
using App.Persistence;
using IXLAVO.ORM.Engine;
using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;

namespace IXLAVO.ORM.DDL
{
    public class DDLTable
    {
        #region MembersFields

        
        private DDLSchema _schema;
        
        private bool _NoDDLChecking = false;
        private bool _isView = false;
        private readonly string _tableName;
        private DDLPrimaryKey _primaryKey;
        /// <summary>
        /// Keeps insertion order for Columns, while _columnList serves lookups; AddColumn is the
        /// only place that fills them, and it updates both together.
        /// </summary>
        private List<DDLColumn> _columns = new List<DDLColumn>(); 
        private Dictionary<string, DDLColumn> _columnList = new Dictionary<string, DDLColumn>(StringComparer.InvariantCultureIgnoreCase);
        private Dictionary<string, DDLForeignKey> _foreignkeys = new Dictionary<string, DDLForeignKey>(StringComparer.InvariantCultureIgnoreCase);
        private Dictionary<string, DDLIndex> _indexes = new Dictionary<string, DDLIndex>(StringComparer.InvariantCultureIgnoreCase);
        private Dictionary<string, DDLTrigger> _triggers = new Dictionary<string, DDLTrigger>(StringComparer.InvariantCultureIgnoreCase);

        
        #endregion

        #region Constructors

        public DDLTable(string tableName, DDLSchema schema)
        {
            _schema = schema;
            _tableName = tableName;
        }//ct()

        #endregion

        #region Properties

        public string TableName { get { return _tableName; } }

        /// <summary>
        /// AsReadOnly wraps the live list, so callers see later additions but cannot add or remove
        /// through it.
        /// </summary>
        public IList<DDLColumn> Columns { get { return _columns.AsReadOnly(); } } // get

        public DDLPrimaryKey PrimaryKey { get { return _primaryKey; } set { _primaryKey = value; } } // set

        /// <summary>
        /// Each call copies the dictionary values into a new list, so the result is a snapshot in
        /// dictionary enumeration order, not insertion order by contract.
        /// </summary>
        public IList<DDLForeignKey> ForeignKeys { get { return new List<DDLForeignKey>(_foreignkeys.Values).AsReadOnly(); } } // get

        public IList<DDLTrigger> Triggers { get { return new List<DDLTrigger>(_triggers.Values).AsReadOnly(); } } // get

        public IList<DDLIndex> Indexes { get { return new List<DDLIndex>(_indexes.Values).AsReadOnly(); } } // get

        /// <summary>
        /// Throws NullReferenceException when no PrimaryKey is set, whereas PrimaryKeyColumn
        /// returns null in that case.
        /// </summary>
        public DDLType PrimaryKeyDBType { get { return PrimaryKey.PrimaryKeyType; } }

        public DDLColumn  PrimaryKeyColumn { get { return PrimaryKey?.PrimaryKeyColumn; } }
        
        #endregion

        #region Methods

        /// <summary>
        /// Passes the name through MiscHelpers.GetLastNameSegment before the lookup, unlike
        /// TryGetColumn, which uses it as given; a missing key throws KeyNotFoundException.
        /// </summary>
        internal DDLColumn GetColumn(string columnName)
        {
            return _columnList[MiscHelpers.GetLastNameSegment(columnName)];
        }

        internal bool TryGetColumn(string columnName, out DDLColumn col)
        {
            return _columnList.TryGetValue(columnName, out col);
        }

        /// <summary>
        /// Reads the other table's private dictionaries, so merged columns arrive in dictionary
        /// order. The primary key, IsView and NoDDLChecking are not merged. Because AddColumn
        /// reassigns Table, merged columns end up pointing at this table.
        /// </summary>
        internal void MergeFrom(DDLTable tableFile)
        {
            foreach (DDLColumn col in tableFile._columnList.Values)
            {
                AddColumn(col);
            } 
            foreach (DDLForeignKey fk in tableFile._foreignkeys.Values)
            {
                AddForeignKey(fk);
            }
            foreach (DDLIndex idx in tableFile._indexes.Values)
            {
                AddIndex(idx);
            }
            foreach (DDLTrigger trigger in tableFile._triggers.Values)
            {
                AddTrigger(trigger);
            }
        }

        public void AddColumn(DDLColumn column)
        {
            // The first column with a given name wins; a later "Id" after "ID" is dropped silently
            // because the comparer ignores case.
            if (_columnList.ContainsKey(column.ColumnName)) return;
            column.Table = this;
            _columnList.Add(column.ColumnName, column);
            _columns.Add(column);
        }//AddColumn()

        internal void AddIndex(DDLIndex indexx)
        {
            indexx.Table = this;
            // Dictionary.Add throws ArgumentException on a repeated index name, and Table is
            // already reassigned by then.
            _indexes.Add(indexx.Name, indexx);
        }

        public void AddForeignKey(DDLForeignKey fk)
        {
            if (!_foreignkeys.ContainsKey(fk.ForeignKeyName))
            {
                _foreignkeys.Add(fk.ForeignKeyName, fk);
            }
            else
            {
                // The stored key is kept. Differing delete or update rules are only logged, and
                // NotEnforced can only move from true to false: if an enforced copy arrives after
                // an unenforced one, the stored key becomes enforced.
                var myKey = _foreignkeys[fk.ForeignKeyName];
                if(myKey.DeleteRule != fk.DeleteRule || myKey.UpdateRule != fk.UpdateRule)
                {
                    IXLAVO.Logging.Log.Write(Logging.LogLevel.Warn, "ForeignKey clash!  we are using DELETE {0} instead of {1}   UPDATE {2} instead of {3} ||| {4}", myKey.DeleteRule, fk.DeleteRule,myKey.UpdateRule,fk.UpdateRule, fk.ForeignKeyName);
                }
                if(myKey.NotEnforced && !fk.NotEnforced)
                {
                    _foreignkeys[fk.ForeignKeyName].NotEnforced = false;
                }
            }
        }

        public void AddTrigger(DDLTrigger t)
        {
            // The first trigger with a name is kept; later ones with the same name are ignored.
            if (!_triggers.ContainsKey(t.Name)) _triggers.Add(t.Name, t);
        }

        internal bool HasIndex(string indexName)
        {
            return _indexes.ContainsKey(indexName);
        }

        internal bool HasForeignKey(string fkName)
        {
            return _foreignkeys.ContainsKey(fkName);
        }

        internal bool HasTrigger(string triggerName)
        {
            return _triggers.ContainsKey(triggerName);
        }
        /// <summary>
        /// Compares ShortName with the default ordinal, case-sensitive Equals, unlike the
        /// case-insensitive dictionary lookups.
        /// </summary>
        internal bool HasTriggerShortName(string triggerName)
        {
            foreach(var t in _triggers.Values)
            {
                if (t.ShortName.Equals(triggerName)) return true;
            }
            return false;
        }
       

        public override string ToString()
        {
            return string.Format("Table: {0}", TableName);
        }

        /// <summary>
        /// Matches by foreign key name only, scanning a fresh snapshot; rules and enforcement are
        /// not compared.
        /// </summary>
        internal bool TryGetForeignKey(DDLForeignKey devKey, out DDLForeignKey dbForeignKey)
        {
            dbForeignKey = null;
            foreach(var fk in ForeignKeys)
            {
                if (fk.ForeignKeyName.Equals(devKey.ForeignKeyName, StringComparison.InvariantCultureIgnoreCase))
                {
                    dbForeignKey = fk;
                    return true;
                }
            }
            return false;
        }

        internal bool TryGetTrigger(DDLTrigger devTrigger, out DDLTrigger dbTrigger)
        {
            dbTrigger = null;
            foreach(var trigger in Triggers)
            {
                // Matches on either the full Name or the ShortName, so a trigger stored under its
                // long name is still found when only the vowel-stripped short form agrees.
                if(trigger.Name.Equals(devTrigger.Name, StringComparison.InvariantCultureIgnoreCase) || trigger.ShortName.Equals(devTrigger.ShortName, StringComparison.InvariantCultureIgnoreCase))
                {
                    dbTrigger = trigger;
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Throws NullReferenceException if the table was built with a null schema.
        /// </summary>
        public string SchemaName
        {
            get { return _schema.Name; }
        }

        internal bool TryGetIndex(string indexName, out DDLIndex dbIndex)
        {
            dbIndex = null;
            foreach (var item in Indexes)
            {
                if (item.Name.Equals(indexName, StringComparison.InvariantCultureIgnoreCase))
                {
                    dbIndex = item;
                    return true;
                }
            }
            return false;
        }
        public bool NoDDLChecking { get => _NoDDLChecking; set => _NoDDLChecking=value; }
        public bool IsView { get => _isView; set => _isView = value; }
    }//class:DDLTable
} // Namespace
