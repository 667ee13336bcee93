/*
 * Persisted custom-field values: an abstract base carries the identity and the field definition it
 * belongs to, and each subclass keeps its data in one typed property while exposing it through the
 * untyped Value. FieldTypeFromEditorType turns an editor choice into a storage FieldType, and
 * CreateForFieldType turns that FieldType into the matching subclass tagged with a field
 * definition ID, so the two are used in that order. Most subclass Value setters convert with an
 * as-cast, so a value of the wrong type is stored as null instead of throwing.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using PostSharp.Patterns.Model;
    using System;
    using System.Data;
    using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
    using PostSharp.Extensibility;
    using IXLAVO.ORM.Entity.Changes;


    [Serializable]
    [Table]
    [Index("IX_CFV_Entity_X", false, "^Entity_ID", "FieldDefinitionID", "^TypeID")]
    [Index("IX_CFV_Alert_X", false, "^Alert_ID", "FieldDefinitionID", "^TypeID")]
    [Index("Ix_CustomFieldValueUnique", true, "^Entity_ID", "FieldDefinitionID", "^Alert_ID")]
    public abstract class CustomFieldValue : DBObject
    {
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        [Column]
        public int FieldDefinitionID
        { get; set; }

        public abstract CustomValueType ValueType
        {
            get;
        }

        /// <summary>
        /// The base keeps Value as a plain auto-property; most subclasses override it to read and
        /// write their own typed property, so assigning Value on them goes through that property
        /// and not this one.
        /// </summary>
        public virtual object Value
        {
            get;
            set;
        }

        /// <summary>
        /// Picks the subclass for the storage type and stamps the field definition on it. For
        /// example, FieldType.Long with customFieldId 7 yields a LongCustomFieldValue whose
        /// FieldDefinitionID is 7.
        /// </summary>
        internal static CustomFieldValue CreateForFieldType(FieldType fieldType, int customFieldId)
        {
            CustomFieldValue value;

            switch (fieldType)
            {
                case FieldType.String:
                    value = new StringCustomFieldValue();
                    break;
                case FieldType.IndexedString:
                    value = new IndexedStringCustomFieldValue();
                    break;
                case FieldType.Long:
                    value = new LongCustomFieldValue();
                    break;
                case FieldType.Guid:
                    value = new GuidCustomFieldValue();
                    break;
                case FieldType.Image:
                    value = new ImageCustomFieldValue();
                    break;
                case FieldType.Double:
                    value = new DoubleCustomFieldValue();
                    break;
                case FieldType.DateTime:
                    value = new DateTimeCustomFieldValue();
                    break;
                case FieldType.DateTimeOffset:
                    value = new DateTimeOffsetCustomFieldValue();
                    break;
                case FieldType.Boolean:
                    value = new BoolCustomFieldValue();
                    break;
                case FieldType.EntityLink:
                    value = new EntityLinkCustomFieldValue();
                    break;
                // Basic and any value not listed above share this branch, so an unrecognised
                // FieldType still produces a usable object rather than failing.
                case FieldType.Basic:
                default:
                    value = new BasicCustomFieldValue();
                    break;
            }

            // The ID is set once after the switch, so every branch, the default included, gets it.
            value.FieldDefinitionID = customFieldId;

            return value;
        }

        /// <summary>
        /// Several editor types share one storage type, so this mapping loses which editor was
        /// used; it cannot be reversed to recover the editor type.
        /// </summary>
        public static FieldType FieldTypeFromEditorType(CustomFieldEditorType fieldType)
        {
            switch (fieldType)
            {
                case CustomFieldEditorType.Text:
                case CustomFieldEditorType.Notes:
                case CustomFieldEditorType.ComboTextEdit:
                case CustomFieldEditorType.ComboTextList:
                    return FieldType.String;
                case CustomFieldEditorType.EmailAddress:
                case CustomFieldEditorType.TelephoneNumber:
                case CustomFieldEditorType.IndexedText:
                    return FieldType.IndexedString;
                case CustomFieldEditorType.Boolean:
                    return FieldType.Boolean;
                case CustomFieldEditorType.Integer:
                    return FieldType.Long;
                case CustomFieldEditorType.Decimal:
                case CustomFieldEditorType.Currency:
                    return FieldType.Double;
                // Date and DateTime both map to DateTimeOffset, while Time alone is stored as a
                // plain DateTime.
                case CustomFieldEditorType.DateTime:
                case CustomFieldEditorType.Date:
                    return FieldType.DateTimeOffset;
                case CustomFieldEditorType.Time:
                    return FieldType.DateTime;
                case CustomFieldEditorType.Image:
                    return FieldType.Image;
                case CustomFieldEditorType.UniqueIdentifier:
                    return FieldType.Guid;
                case CustomFieldEditorType.EntityLink:
                    return FieldType.EntityLink;
                // Editor types not handled above fall back to Basic, which stores the value in an
                // object-typed column.
                default:
                    return FieldType.Basic;
            }
        }
    }
    
    [TypeId(CustomValueType.Basic)]
    [Union]
    public class BasicCustomFieldValue : CustomFieldValue
    {
        public override CustomValueType ValueType
        {
            get { return CustomValueType.Basic; }
        }

        /// <summary>
        /// The column is declared as DbType.Object, so this subclass accepts a value of any type.
        /// </summary>
        [Column(FieldType = DbType.Object)]
        public override object Value
        {
            get; set;
        }
    }

    [Union]
    [TypeId(CustomValueType.Image)]
    [Index("IX_ImageValue", false, "FieldDefinitionID", "Image", "^Entity_ID")]
    public class ImageCustomFieldValue : CustomFieldValue
    {
        public override CustomValueType ValueType
        {
            get { return CustomValueType.Image; }
        }

        /// <summary>
        /// Value reads and writes through Image, so it needs Image to be non-null. The Photograph
        /// created here provides that for a new instance before any value is assigned.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            Image = new Photograph();
        }

        public override object Value
        {
            get { return Image.ImageData; }
            // Only a byte array is kept; any other value, such as a string, sets the image data to
            // null.
            set { Image.ImageData = value as byte[]; }
        }

        [DelayLoad(true), Composition, ManyToOne(ColumnName="Photograph_ID")]
        public Photograph Image
        {
            get;
            set;
        }
    }

    [Union]
    [TypeId(CustomValueType.String)]
    public class StringCustomFieldValue : CustomFieldValue
    {
        public override CustomValueType ValueType
        {
            get { return CustomValueType.String; }
        }

        public override object Value
        {
            get { return StringValue; }
            // A non-string value is not converted: assigning the integer 42 stores null, not "42".
            set { StringValue = value as string; }
        }

        [Column]
        public string StringValue
        {
            get; set;
        }
    }

    [Union]
    [TypeId(CustomValueType.DateTime)]
    public class DateTimeCustomFieldValue : CustomFieldValue
    {
        public override CustomValueType ValueType
        {
            get { return CustomValueType.DateTime; }
        }

        public override object Value
        {
            get { return DateTimeValue; }
            // A boxed DateTime is kept as is, but a DateTimeOffset or a string is not converted
            // and stores null.
            set { DateTimeValue = value as DateTime?; }
        }

        [Column(FieldType = System.Data.DbType.DateTime)]
        public DateTime? DateTimeValue
        {
            get; set;
        }
    }

    [Union]
    [TypeId(CustomValueType.DateTimeOffset)]
    public class DateTimeOffsetCustomFieldValue : CustomFieldValue
    {
        public override CustomValueType ValueType
        {
            get { return CustomValueType.DateTimeOffset; }
        }

        public override object Value
        {
            get { return DateTimeOffsetValue; }
            // Only a boxed DateTimeOffset is kept; a plain DateTime does not match the as-cast and
            // stores null, so callers must pass the offset type.
            set { DateTimeOffsetValue = value as DateTimeOffset?; }
        }

        [Column(FieldType = System.Data.DbType.DateTimeOffset)]
        public DateTimeOffset? DateTimeOffsetValue
        {
            get; set;
        }
    }

    [Union]
    [TypeId(CustomValueType.EntityLink)]
    public class EntityLinkCustomFieldValue : CustomFieldValue
    {
        public override CustomValueType ValueType
        {
            get { return CustomValueType.EntityLink; }
        }

        public override object Value
        {
            get { return LinkedEntity; }
            // Anything other than an Entity clears the link to null. The link itself is persisted
            // through the LinkedEntity_ID column named on the property below.
            set { LinkedEntity = value as Entity; }
        }

        [DelayLoad(true), ManyToOne(ColumnName = "LinkedEntity_ID")]
        public Entity LinkedEntity
        {
            get; set;
        }
    }
}
