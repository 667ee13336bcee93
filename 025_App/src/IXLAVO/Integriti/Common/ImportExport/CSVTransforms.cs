using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.ImportExport
{
    /// <summary>Maps each listed string (From) to another string (To); other values pass unchanged.</summary>
    public class CSVTransformMapStringToString : CSVImportTransform
    {
        public class StringMapping
        {
            public string From { get; set; }
            public string To { get; set; }
        }

        public CSVTransformMapStringToString()
        {
            TransformType = CSVImportTransformationType.MapStringToString;
            Entries = new List<StringMapping>();
        }

        public List<StringMapping> Entries { get; set; }

        public override object TransformValue(string value)
        {
            StringMapping mapping = Entries.Find(m => string.Equals(m.From, value, StringComparison.InvariantCultureIgnoreCase));
            return mapping != null ? mapping.To : value;
        }
    }

    /// <summary>Maps each listed string (From) to a record (EntityTo, stored as ToType/ToId).</summary>
    public class CSVTransformMapStringToEntity : CSVImportTransform
    {
        public class EntityMapping
        {
            DBObject _entityTo;

            public string From { get; set; }

            [XmlIgnore]
            public DBObject EntityTo
            {
                get { return _entityTo; }
                set
                {
                    _entityTo = value;
                    ToId = value?.GetIdentity();
                    ToType = value?.GetType().Name;
                }
            }

            public object ToId { get; set; }
            public string ToType { get; set; }
        }

        public CSVTransformMapStringToEntity()
        {
            TransformType = CSVImportTransformationType.MapStringToEntity;
            Entries = new List<EntityMapping>();
        }

        public List<EntityMapping> Entries { get; set; }

        /// <summary>Removes the rows that have no record chosen.</summary>
        public void clearNullEntities()
        {
            Entries.RemoveAll(e => e.EntityTo == null && e.ToId == null);
        }

        public override object TransformValue(string value)
        {
            EntityMapping mapping = Entries.Find(m => string.Equals(m.From, value, StringComparison.InvariantCultureIgnoreCase));
            return mapping?.EntityTo;
        }
    }

    /// <summary>Finds the record named by the text; what happens when none is found is ActionIfNotFound.</summary>
    public class CSVTransformNameLookup : CSVImportTransform
    {
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ItemNotFoundAction
        {
            [IRDescription("Ignore")]
            Ignore,
            [IRDescription("Add")]
            Add,
            [IRDescription("Add With Custom Regex Match")]
            AddWithCustomRegexMatch
        }

        SiteKeyword _defaultSite;

        public CSVTransformNameLookup()
        {
            TransformType = CSVImportTransformationType.NameLookup;
        }

        ISession _session;
        Dictionary<string, DBObject> _keywords;

        /// <summary>Gives the ID of a record added for a name not found (session, controller, type).</summary>
        [XmlIgnore]
        public Func<ISession, ushort, Type, long> GetNextID { get; set; }

        public ItemNotFoundAction ActionIfNotFound { get; set; }
        public bool LimitResultsToSite { get; set; }
        public int DefaultControllerID { get; set; }
        public string RegexAddFilter { get; set; }
        public string CastAsTypeName { get; set; }

        /// <summary>The type name of the property the looked-up record is put in.</summary>
        public string ColumnTypeName { get; set; }

        /// <summary>The serialized form of DefaultSite, kept in step by its setter.</summary>
        public TypedIdentifier DefaultSiteSerialized { get; set; }

        [XmlIgnore]
        public SiteKeyword DefaultSite
        {
            get { return _defaultSite; }
            set
            {
                _defaultSite = value;
                DefaultSiteSerialized = value == null ? null : new TypedIdentifier(value.GetType(), value.GetIdentity());
            }
        }

        Type LookupType => ORMTypeInfo.Get(string.IsNullOrEmpty(CastAsTypeName) ? ColumnTypeName : CastAsTypeName).Type;

        /// <summary>Loads the records of the looked-up type by name (only DefaultSite's when LimitResultsToSite).</summary>
        public void LoadKeywords(ISession session)
        {
            _session = session;
            _keywords = new Dictionary<string, DBObject>(StringComparer.InvariantCultureIgnoreCase);
            foreach (Entity entity in session.CreateQuery(LookupType).List().OfType<Entity>())
            {
                if (LimitResultsToSite && DefaultSite != null && entity.Site?.ID != DefaultSite.ID)
                    continue;
                if (entity.Name != null && !_keywords.ContainsKey(entity.Name))
                    _keywords.Add(entity.Name, entity);
            }
        }

        public override object TransformValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            if (_keywords != null && _keywords.TryGetValue(value.Trim(), out DBObject found))
                return found;
            if (ActionIfNotFound == ItemNotFoundAction.Ignore)
                return null;
            if (ActionIfNotFound == ItemNotFoundAction.AddWithCustomRegexMatch && !Regex.IsMatch(value, RegexAddFilter ?? ""))
                return null;

            Type type = LookupType;
            var added = (Entity)ORMTypeInfo.Get(type).CreateInstance();
            added.Name = value.Trim();
            added.Site = DefaultSite;
            if (GetNextID != null)
                added.ID = GetNextID(_session, (ushort)DefaultControllerID, type);
            if (_keywords != null)
                _keywords[added.Name] = added;
            return added;
        }
    }

    /// <summary>Marks a row for deletion when the text is one of DeleteMarkers.</summary>
    public class CSVTransformDeleteIf : CSVImportTransform
    {
        public CSVTransformDeleteIf()
        {
            TransformType = CSVImportTransformationType.DeleteIf;
            DeleteMarkers = new List<string>();
        }

        public List<string> DeleteMarkers { get; set; }

        public override object TransformValue(string value)
        {
            string text = (value ?? "").Trim();
            return DeleteMarkers.Exists(m => string.Equals(text, m ?? "", StringComparison.InvariantCultureIgnoreCase));
        }
    }

    /// <summary>A generic card number; SignificantBits 0 means the bit length is found automatically.</summary>
    public class CSVTransformGenericCard : CSVImportTransform
    {
        public CSVTransformGenericCard()
        {
            TransformType = CSVImportTransformationType.GenericCard;
        }

        public int SignificantBits { get; set; }
    }

    /// <summary>
    /// The same value for every row: a record (Value, named by TypeName/ValueID and loaded by the
    /// server's importer) for a reference property, else the text the base transform holds. Not an
    /// XmlInclude of CSVImportTransform: Mono's XmlSerializer cannot write a type whose Value hides the
    /// base's text Value with another type, so the client's settings keep the plain ConstantValue kind.
    /// </summary>
    public class CSVTransformConstantValue : CSVImportTransform
    {
        DBObject _value;

        public CSVTransformConstantValue()
        {
            TransformType = CSVImportTransformationType.ConstantValue;
        }

        [XmlIgnore]
        public new DBObject Value
        {
            get { return _value; }
            set
            {
                _value = value;
                ValueID = value?.GetIdentity();
                TypeName = value?.GetType().Name;
            }
        }

        public object ValueID { get; set; }
        public string TypeName { get; set; }

        public override object TransformValue(string value)
        {
            return (object)_value ?? base.Value;
        }
    }
}
