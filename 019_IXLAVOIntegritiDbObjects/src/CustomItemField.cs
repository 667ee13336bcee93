/*
 * Describes a user-defined field that can be attached to items and is persisted through the ORM
 * attributes on its properties. Setting KeyName strips characters that could break a query name,
 * and QueryName prefixes the result for use in queries. ValidateBeforeSave rejects an empty key.
 * FieldType is looked up in CustomFieldTypeInfo to get a CLR type, which DefaultValue and
 * ConvertToFieldType use to coerce values, falling back to the default when conversion fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

using Newtonsoft.Json;
using System.ComponentModel;
using IXLAVO.Integriti;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A field that can be added to any Item in the system, for custom data
    /// </summary>
    [Table]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class CustomItemField : DBObject
    {
        private Guid _ID;
        [PrimaryKey]
        public Guid ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DisplayName;
        [IRDisplayName("Name")]
        [IRDescription("The name of this field for use in User Interfaces.")]
        [Column(FieldLength=255)]
        public string DisplayName
        {
            [RepresentsPersistentValue("DisplayName")]
            get { return _DisplayName; }
            [RepresentsPersistentValue("DisplayName")]
            set { _DisplayName = value; }
        }

        private string _KeyName;
        [IRDisplayName("Key Name")]
        [IRDescription("The internal / programmatic key for this field (used in database queries).  Must be unique and not contain spaces")]
        [Column(Unique=true, FieldLength=255)]
        public string KeyName
        {
            [RepresentsPersistentValue("KeyName")]
            get { return _KeyName; }
            // Null becomes "" before stripping, so KeyName is never null after a set. A name made
            // only of invalid characters ends up as "", which ValidateBeforeSave then rejects.
            [RepresentsPersistentValue("KeyName")]
            set {_KeyName = StripInvalidCharacters(value ?? ""); }
        }

        /// <summary>
        /// Keeps only characters that are whitespace-free XML NCName characters (the first kept one
        /// a valid NCName start character) and not quotes,
        /// backslash, percent or dot, so the result can be embedded in a query name. Example:
        /// "Staff No." becomes "StaffNo".
        /// </summary>
        public string StripInvalidCharacters(string value)
        {
            // Dot is a legal NCName character after the first position, so it has to be listed
            // here to be dropped.
            List<char> charsToRemove = new List<char> { '"', '\'', '\\', '%', '.' };
            StringBuilder sb = new StringBuilder();
            // The start-character test depends on sb.Length, so leading characters that cannot
            // start a name are skipped until a valid one appears: "1abc" becomes "abc".
            foreach (char c in value)
                if (!Char.IsWhiteSpace(c) && (sb.Length > 0 ? XmlConvert.IsNCNameChar(c) : XmlConvert.IsStartNCNameChar(c)) && !charsToRemove.Contains(c))
                    sb.Append(c);
            return sb.ToString();
        }

        private string _Category;
        [Column]
        [IRDisplayName("Category")]
        public string Category
        {
            [RepresentsPersistentValue("Category")]
            get { return _Category; }
            [RepresentsPersistentValue("Category")]
            set { _Category = value; }
        }

        private CustomItemFieldType _FieldType;
        [IRDisplayName("Field Type")]
        [Column]
        public CustomItemFieldType FieldType
        {
            [RepresentsPersistentValue("FieldType")]
            get { return _FieldType; }
            [RepresentsPersistentValue("FieldType")]
            set { _FieldType = value; }
        }

        private bool _AutoExpandCategory;

        [Column]
        [IRDisplayName("Auto-Expand Category")]
        public bool AutoExpandCategory
        {
            [RepresentsPersistentValue("AutoExpandCategory")]
            get { return _AutoExpandCategory; }
            [RepresentsPersistentValue("AutoExpandCategory")]
            set { _AutoExpandCategory = value; }
        }

        public CustomItemField(string sName, CustomItemFieldType type) : this()
        {
            FieldType = type;
            DisplayName = sName;
            // The display name is kept verbatim while the key is the sanitized copy, e.g. "Badge
            // #" gives the key "Badge".
            KeyName = sName;
        }

        public CustomItemField()
        {
            // Every instance gets a fresh ID here, including those built by the two-argument
            // constructor, which chains to this one.
            ID = Guid.NewGuid();
        }

        public string QueryName
        {
            // KeyName "StaffNo" yields "cif_StaffNo". Because KeyName is a unique column, each
            // field's query name is distinct.
            get { return string.Format("cif_{0}", KeyName); }
        }

        public override string ToString()
        {
            // A display name that is blank or only whitespace falls back to KeyName.
            if (!string.IsNullOrWhiteSpace(DisplayName)) return DisplayName;
            else return KeyName;
        }

        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            // This runs against the already-stripped key, so it also catches names that were
            // reduced to nothing.
            if (string.IsNullOrEmpty(KeyName)) 
                throw new InvalidIdentityException(TS.Translate("Key Name can not be empty"));
        }

        /// <summary>
        /// The dictionary indexer throws if FieldType has no entry, and the lookup is repeated on
        /// every access.
        /// </summary>
        private CustomFieldTypeInfo FieldTypeInfo => CustomFieldTypeInfo.ByFieldType[FieldType];

        /// <summary>
        /// Gets a default / null value for the underlying field type
        /// </summary>
        public object DefaultValue
        {
            get
            {
                Type type = FieldTypeInfo.ClrType;
                // Value types get their zero value, e.g. int gives 0 and bool gives false;
                // reference types get null.
                if (type.IsValueType)
                    return Activator.CreateInstance(type);
                else
                    return null;
            }
        }

        /// <summary>
        /// Converts a value to the type equivalent of the FieldType
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal object ConvertToFieldType(object value)
        {
            try
            {
                // Convert.ChangeType throws for null targeting a value type, for unparsable
                // strings and for values that are not IConvertible.
                return Convert.ChangeType(value, FieldTypeInfo.ClrType);
            }
            catch (Exception)
            { }
            // Any failed conversion yields the type's default, e.g. "abc" for an int field returns
            // 0.
            return DefaultValue;
        }
    }
}
