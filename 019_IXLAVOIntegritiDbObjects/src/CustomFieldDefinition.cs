namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// Represents a custom field = a configurable database field
    /// which can be attached to other objects in Integriti
    /// </summary>
    [IXLAVO.Util.Translation.EntityDisplayName("Custom Field", "Custom Fields")]
    [IXLAVO.ORM.Mapping.Table]
    [Audit(Enabled = true)]
    public class CustomFieldDefinition : IntegritiObject
    {
        /// <summary>
        /// Not serialized; rebuilt from EntityTypeName on first access after loading.
        /// </summary>
        [NonSerialized]
        private Type EntityType_backing;

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="CustomFieldDefinition" /> class.
        /// </summary>
        public CustomFieldDefinition()
        {
            this.Category = "Custom Fields";

            this.ClearOnDuplicate = false;
            this.Mandatory = false;
            // With a null default, HasDefaultValue is false and RetrieveDefaultValue returns null.
            this.DefaultValue = null;
        }

        /// <summary>
        ///     Initializes the defaults.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Presets start as an empty list so callers can add to it without a null check.
            this.Presets = new List<CustomFieldTextPreset>();

            // New definitions attach to users unless changed, matching the LinkedEntityType
            // default below.
            this.EntityTypeName = typeof(User).FullName;
        }

        /// <summary>
        /// Gets or sets the database ID. THis is the official ID that should be used
        /// to reference a particular object for all intents and purposes as it is
        /// unique and unchanging for the lifetime of the object.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [IXLAVO.ORM.Mapping.PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        [IRDescription("The ID of this object in the database.")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [IRDisplayName("Database ID")]
        [ReadOnly(true)]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the entity type name.
        /// </summary>
        /// <value>
        /// The full name of the entity type.
        /// </value>
        [Column]
        public string EntityTypeName { get; set; }
        
        /// <summary>
        /// Gets or sets the entity type.
        /// </summary>
        /// <value>
        /// The entity type.
        /// </value>
        [IRDisplayName("Item Type")]
        [PersistedProperty("EntityTypeName")]
        [XmlIgnore]
        public Type EntityType
        {
            get
            {
                // The name is resolved lazily because only EntityTypeName is persisted; the Type
                // field is not serialized.
                if (null == this.EntityType_backing && !string.IsNullOrEmpty(this.EntityTypeName))
                {
                    // The bare full name is looked up in the loaded assemblies too, so a type
                    // from another assembly is found; a null result is not cached, so each later
                    // get retries the lookup.
                    this.EntityType_backing = ReflectionHelper.GetType(this.EntityTypeName);
                }

                return this.EntityType_backing;
            }

            set
            {
                // The cached Type and EntityTypeName are always set together here, so the getter
                // never has to re-resolve a type assigned through this setter.
                this.EntityType_backing = value;
                if (value != null)
                {
                    this.EntityTypeName = value.FullName;
                }
                else
                {
                        // Clearing the type also clears the persisted name, which makes
                        // ValidateBeforeSave reject the record until a type is chosen again.
                        this.EntityTypeName = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        [IRDisplayName("Category")]
        [Column]
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the field type.
        /// </summary>
        /// <value>
        /// The field type.
        /// </value>
        [IRDisplayName("Field Type")]
        [Column]
        public CustomFieldEditorType FieldType { get; set; }

        /// <summary>
        /// Gets or sets whether Mandatory.
        /// </summary>
        /// <value>
        /// Whether Mandatory.
        /// </value>
        [IRDisplayName("Mandatory")]
        [Column]
        public bool Mandatory { get; set; }

        [IRDisplayName("Clear on Duplicate")]
        [Column]
        public bool ClearOnDuplicate { get; set; }

        [OneToMany]
        [Composition]
        public List<CustomFieldTextPreset> Presets { get; set; }

        /// <summary>
        /// The entity type that is linked to this value
        /// </summary>
        [Column]
        public EntityType LinkedEntityType { get; set; } = IXLAVO.Integriti.DbObjects.EntityType.User;

        /// <summary>
        /// The default value for new instances
        /// </summary>
        [Column]
        public object DefaultValue { get; set; }

        /// <summary>
        /// Is set?
        /// </summary>
        public bool HasDefaultValue => this.DefaultValue != null;

        /// <summary>
        /// The number the definition stores (its default value; 0 when it has none), as 020's lift floor sync reads it.
        /// </summary>
        public decimal NumberValue => HasDefaultValue ? Convert.ToDecimal(DefaultValue, System.Globalization.CultureInfo.InvariantCulture) : 0;

        /// <summary>
        /// Retrieve the client friendly value for the default value ( some need to be auto generate, like dates )
        /// </summary>
        /// <returns></returns>
        public object RetrieveDefaultValue()
        {
            // A null DefaultValue means no default, whatever the field type.
            if (!this.HasDefaultValue)
            {
                return null;
            }

            switch (this.FieldType)
            {
                case CustomFieldEditorType.Date:
                case CustomFieldEditorType.DateTime:
                    // For date fields a stored true means "use the time of retrieval", so each
                    // call returns a fresh local DateTime.Now instead of a fixed value.
                    if(this.DefaultValue is bool && (bool)this.DefaultValue == true)
                    {
                        return DateTime.Now;
                    }

                    if (this.DefaultValue is DateTime || this.DefaultValue is DateTimeOffset)
                    {
                        return this.DefaultValue;
                    }

                    // Any other stored value on a date field, such as false or a string, yields no
                    // default rather than a value of the wrong type.
                    return null;
                default:
                    return this.DefaultValue;
            }
        }

        /// <summary>
        ///     Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        ///     A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Display text comes from Name alone, which can be null.
            return this.Name;
        }

        protected override void ValidateBeforeSave()
        {
 	         base.ValidateBeforeSave();
            // Both checks run after the base validation, so base rules fail first; an empty name
            // is rejected like a null one.
            if (String.IsNullOrEmpty(this.EntityTypeName))
                throw new InvalidIdentityException(TS.Translate("Item Type can not be empty"));

            // The key name is required; it is stored with a field length of 255.
            if (string.IsNullOrEmpty(this.KeyIdentifier))
            {
                throw new InvalidIdentityException(TS.Translate("Key Name can not be empty"));
            }
        }


        [Column(FieldLength = 255)]
        [IRDisplayName("Key Name")]
        public string KeyIdentifier { get; set; }
    }
}
