/*
 * Describes a generated trigger by its kind and by the source table, the source column and an
 * optional related table, and derives its name from them. The constructor maps the kind to a fixed
 * suffix and builds ON_<source>_<column>[_<related>]_<suffix>. When that name is longer than 55
 * characters, ShortName is rebuilt from vowel-stripped names. GetTriggerType and IsLegacy work the
 * other way, classifying a trigger from the suffix of its name.
 */
using System;
using System.Linq;

namespace IXLAVO.ORM.DDL
{
    public class DDLTrigger
    {
        public enum TriggerTypes
        {
            Unknown,
            CompositionalDelete,
            CompositionInsteadOfDelete,
            UpdateColumnRowVersion
        }
        private string _name;
        private string _shortname;
        private TriggerTypes _type;
        private DDLTable _sourceTable;
        private DDLTable _relatedTable;
        private DDLColumn _sourceColumn;

        private const string _CompositeDeleteTriggerString = "CompDelete3";
        private const string _CompositionInsteadOfDeleteTriggerString = "CompIODelete";
        private const string _UpdateRowVersionTriggerString = "RVUpdate";
        /// <summary>
        /// Older suffixes that IsLegacy also accepts, matched case-sensitively at the end of the
        /// name.
        /// </summary>
        private static string[] _completeDelteOlderTriggers = new[] { "CompDelete", "CompDelete2" };

        public DDLTrigger(TriggerTypes type, DDLTable src, DDLTable relatedTable, DDLColumn srcColumn)
        {
            TriggerType = type;
            SourceTable = src;
            RelatedTable = relatedTable;
            SourceColumn = srcColumn;
            // Unknown matches no case, so the suffix stays empty and the name ends in an
            // underscore.
            string tString = "";
            switch (type)
            {
                case TriggerTypes.CompositionalDelete:
                    {
                        tString = _CompositeDeleteTriggerString;
                        break;
                    }
                case TriggerTypes.CompositionInsteadOfDelete:
                    {
                        tString = _CompositionInsteadOfDeleteTriggerString;
                        break;
                    }
                case TriggerTypes.UpdateColumnRowVersion:
                    {
                        tString = _UpdateRowVersionTriggerString;
                        break;
                    }
            }
            if(SourceTable != null && RelatedTable != null)
            {
                // For example, source Order, column CustomerId, related Customer and
                // CompositionalDelete give ON_Order_CustomerId_Customer_CompDelete3; this branch
                // also needs SourceColumn to be non-null.
                Name = string.Format("ON_{0}_{1}_{2}_{3}", SourceTable.TableName, SourceColumn.ColumnName, RelatedTable.TableName, tString);
            }
            else if(SourceTable !=null && SourceColumn != null)
            {
                Name = string.Format("ON_{0}_{1}_{2}", SourceTable.TableName, SourceColumn.ColumnName, tString);
            }
            else
            {
                // Throws NullReferenceException when SourceTable is null, and the resulting name
                // carries no suffix.
                Name= string.Format("ON_{0}_", SourceTable.TableName);
            }
            ShortName = Name;
            // If a fallback ON_<table>_ name exceeds 55 characters, AsShort matches neither branch
            // and ShortName becomes empty.
            if (Name.Length > 55)
            {
                ShortName = AsShort(tString);
            }
        }
        public string Name { get => _name; set => _name = value; }
        public string ShortName { get => _shortname; set => _shortname = value; }
        public TriggerTypes TriggerType { get => _type; set => _type = value; }
        public DDLTable SourceTable { get => _sourceTable; set => _sourceTable = value; } 
        public DDLTable RelatedTable { get => _relatedTable; set => _relatedTable = value; } 
        public DDLColumn SourceColumn { get => _sourceColumn; set => _sourceColumn = value; } 

        private string AsShort(string compString)
        {
            string newName = "";
            if (SourceTable != null && RelatedTable != null)
            {
                newName = string.Format("ON_{0}_{1}_{2}_{3}", RemoveVowels( SourceTable.TableName), RemoveVowels(SourceColumn.ColumnName), RemoveVowels(RelatedTable.TableName), compString);
            }
            else if (SourceTable != null && SourceColumn != null)
            {
                newName = string.Format("ON_{0}_{1}_{2}", RemoveVowels(SourceTable.TableName), RemoveVowels(SourceColumn.ColumnName), compString);
            }
            
            return newName;
        }

        /// <summary>
        /// Except is a set difference, so besides vowels it drops repeated characters, keeping the
        /// first of each (case-sensitive): CustomerId becomes Cstmrd and Address becomes drs.
        /// </summary>
        private string RemoveVowels(string s)
        {
            string vowels = "aeiouAEIOU";
            return new string(s.Except(vowels).ToArray());
        }

        /// <summary>
        /// Returns true for the older suffixes and also for any current suffix GetTriggerType
        /// recognises, so a name ending in CompDelete3 counts as legacy too.
        /// </summary>
        internal bool IsLegacy()
        {
            if (_completeDelteOlderTriggers.Any(p => isTrigger(p)))
            {
                return true;
            }
            return GetTriggerType(Name) != TriggerTypes.Unknown;
        }

        /// <summary>
        /// Lower-cases both sides, so suffix matching ignores case; any other ending gives Unknown.
        /// </summary>
        static internal TriggerTypes GetTriggerType(string triggerName)
        {
            if(triggerName.ToLower().EndsWith(_CompositionInsteadOfDeleteTriggerString.ToLower())) return TriggerTypes.CompositionInsteadOfDelete;
            if(triggerName.ToLower().EndsWith(_CompositeDeleteTriggerString.ToLower())) return TriggerTypes.CompositionalDelete;
            if(triggerName.ToLower().EndsWith(_UpdateRowVersionTriggerString.ToLower())) return TriggerTypes.UpdateColumnRowVersion;
            return TriggerTypes.Unknown;
        }

        /// <summary>
        /// String.EndsWith(string) here is case-sensitive, unlike GetTriggerType.
        /// </summary>
        private bool isTrigger(string triggerString)
        {
            return Name.EndsWith(triggerString);
        }
    }
}
