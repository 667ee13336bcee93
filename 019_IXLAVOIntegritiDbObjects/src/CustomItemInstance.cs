namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using System.Xml.Linq;
    using global::Integriti.Aspects;

    /// <summary>
    /// This object represents an instance of a custom item in the database and can be linked to other objects by a Key.
    /// </summary>
    [Table]
    [EntityDisplayName("Custom Item", "Custom Items")]
    [InterceptCriteria(typeof(ItemInterceptionCriteria))]
    [TypeDescriptionProvider(typeof(DBObjectPropertyDescriptorProvider))]
    public class CustomItemInstance : IntegritiObject, ILocationProvider
    {
        /// <summary>
        /// private const for NO_OP_SENTINEL
        /// </summary>
        private const string NO_OP_SENTINEL = "--NO_OP_SENTINEL--";

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomItemInstance"/> class.
        /// </summary>
        /// <param name="cid"><see cref="CustomItemDefinition"/></param>
        /// <param name="key">the key this instance will be linked to</param>
        public CustomItemInstance(CustomItemDefinition cid, string key)
            : this()
        {
            this.CustomType = cid;
            this.ExternalID = key;
        }

        /// <summary>
        /// holds the current state of this instance
        /// </summary>
        private Dictionary<string, CustomItemValue> engine = new Dictionary<string, CustomItemValue>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomItemInstance"/> class.
        /// </summary>
        public CustomItemInstance()
        {
            // A new Guid is assigned up front so the object has an identity before it is first
            // saved.
            this.ID = Guid.NewGuid();
        }

        #region IDbOject Members

        /// <summary>
        /// Gets or sets ID. Guid representation of the primary key within the database table.
        /// </summary>
        [PrimaryKey]
        [IRDisplayName("Database ID")]
        [IRDescription("The ID of this object in the database.")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [ReadOnly(true)]
        public Guid ID { get; set; }

        #endregion

        #region Foreign Properties

        /// <summary>
        /// Gets or sets the definition of this custom item instance.
        /// </summary>
        [ManyToOne(ColumnName = "CustomItemDefinition_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        [IRDisplayName("Item Type")]

        public CustomItemDefinition CustomType { get; set; }
        #endregion

        #region LiveImageProperties 
        /// <summary>
        /// Gets the description for the instance, based on the definition and the field values.
        /// </summary>
        [IRDisplayName("Description")]
        [Visibility(VisLevel.InGrid)]
        public string Description
        {
            get
            {
                if (this.CustomType == null) 
                {
                    return ""; 
                }

                var entries = new List<string>();

                // Follows the order of the definition's fields, not the engine's, so entries that
                // are not in the definition never appear.
                foreach (CustomItemField f in this.CustomType.Fields)
                {
                    if (this.engine.TryGetValue(f.KeyName, out var val) && val!=null &&  val.Value != null)
                    {
                        entries.Add(string.Format("{0}: {1}", f.DisplayName, val.Value.ToString()));
                    }
                }

                return string.Join(", ", entries);
            }

        }
        
        
        
        #endregion

        #region Foreign Properties
        /// <summary>
        /// Gets or sets the external key this instance is linked to. 
        /// </summary>
        [IRDisplayName("ExternalID")]
        [Column(FieldLength = 255)]
        public string ExternalID { get; set; }

        #endregion
        #region LiveImageProperties

        /// <summary>
        /// Gets or sets the state summary of the item. 
        /// </summary>
        [IRDisplayName("State Summary")]
        [IRCategory("State Details")]
        [Column]
        public string StateSummary { get; set; }

        #endregion LiveImageProperties

        #region Map data
        /// <summary>
        /// Gets or sets the x coordinates of the item on the graphical map.
        /// </summary>
        [IRDisplayName("Location X Coordinate")]
        [IRCategory("State Details")]
        [Column(NotNull = true)]
        public double XPosition { get; set; }
        
        /// <summary>
        /// Gets or sets the y coordinates of the item on the graphical map.
        /// </summary>
        [IRDisplayName("Location Y Coordinate")]
        [IRCategory("State Details")]
        [Column(NotNull = true)]
        public double YPosition { get; set; }

        /// <summary>
        /// Gets or sets the z coordinates of the item on the graphical map.
        /// </summary>
        [IRDisplayName("Location Z Coordinate")]
        [IRCategory("State Details")]
        [Column(NotNull = true)]
        public double ZPosition { get; set; }

        /// <summary>
        /// Gets a value indicating whether the item has a position on the graphical map.
        /// </summary>
        [IRDisplayName("Has Map Coordinates")]
        [ProjectedColumn(Alias = "HasPosition", RawSQL = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)", RawSQLPostgresql = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)", NotInSelect = true)]
        public bool HasPosition 
        {
            get
            {
                // A point exactly at the origin counts as no position; this must stay in step with
                // the RawSQL projection above, which applies the same rule in the database.
                return this.XPosition != 0 || this.YPosition != 0 || this.ZPosition != 0;
            }
        }
        
        #endregion Map data

        /// <summary>
        /// Gets or sets the engine in an xml format
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlData 
        {
            get
            {
                XElement element = new XElement("COB");
                foreach (var f in this.engine.Values)
                {
                    // A null Value has no type name either, and the XAttribute constructor rejects
                    // null, so the entry is not written; reading the field back gives its default,
                    // as a null Value does.
                    if (f.Value == null)
                    {
                        continue;
                    }

                    // The key name becomes the element name, so it must be a valid XML name or
                    // serialization throws.
                    XElement item = new XElement(f.KeyName);
                    item.Add(new XAttribute("Type", f.TypeName));
                    item.Add(new XAttribute("Value", f.Value));
                    element.Add(item);
                }

                return element.ToString();
            }
            set
            {
                // The sentinel check must come before engine.Clear(); the indexer setter assigns
                // NO_OP_SENTINEL to raise change notification, and clearing here would wipe every
                // stored field value on each indexed write.
                if (value == NO_OP_SENTINEL)
                {
                    // XmlData is used as a sentinel to trigger change notification.
                    // It's put here, at the top, so that it's guaranteed caught regardless of the state of the engine.
                    return;
                }

                // Any other assignment replaces the whole state, so a null, empty or whitespace
                // value leaves the instance with no field values.
                this.engine.Clear();
                
                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                // Malformed XML throws here after the engine has already been cleared, leaving the
                // instance empty.
                var doc = XElement.Parse(value);
                var items = doc.Elements();
                foreach (XElement item in items)
                {
                    var entry = new CustomItemValue() { KeyName = item.Name.ToString()};
                    // Each child element must carry a Type attribute; a missing one throws on the
                    // null attribute access.
                    var type = CustomItemValue.GetRealType(item.Attribute("Type").Value.ToString());
                    // When the type name is not recognised, the entry is still added with a null
                    // Value, so the key survives but Description skips it.
                    if (type != null)
                    {
                        string val = item.Attribute("Value")?.Value;
                        // Converts the attribute text with the invariant culture, matching the
                        // format XAttribute writes; a missing Value attribute leaves the Value null.
                        entry.Value = val == null ? null : Convert.ChangeType(val, type, CultureInfo.InvariantCulture);
                    }

                    // Add throws on a repeated element name, so each key may appear only once in
                    // the XML.
                    this.engine.Add(entry.KeyName, entry);
                }

            }
        }

        /// <summary>
        /// indexer to access the dynamic properties
        /// </summary>
        /// <param name="sPropName">the property name</param>
        /// <returns>the value in question</returns>
        public object this[string sPropName]
        {
            get
            {
                // Only keys defined by the current CustomType are readable; without a type, or for
                // an unknown key, the result is null even if the engine holds a value.
                var find = this.CustomType?.Fields.Find(cf => cf.KeyName == sPropName);
                
                if (find == null)
                {
                    return null;
                }

                if (this.engine.TryGetValue(sPropName, out var val))
                {
                    // Stored values are converted to the field's declared type on every read,
                    // since values set through the indexer are kept as given.
                    return find.ConvertToFieldType(val.Value);
                }

                // Fields never set fall back to the definition's default rather than null.
                return find.DefaultValue;
            }

            set
            {
                // we can't watch property set like in PropertyChanges
                // so here we have a side effect, XmlData is set to NO_OP_SENTINEL
                // to trigger change notification
                this.XmlData = NO_OP_SENTINEL; // << intentional side effects          

                var entry = new CustomItemValue() { KeyName = sPropName, Value = value};
                // Overwrites any existing entry for the key; no check is made that sPropName is a
                // field of CustomType, so unknown keys are stored and later serialized by XmlData.
                this.engine[sPropName] = entry;
            }
        }


        /// <summary>
        /// Validate Before saving
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            // Both the type and the external key are required, because an instance without them
            // cannot be linked to its definition or target object.
            if (this.CustomType== null)
            {
                throw new InvalidIdentityException(TS.Translate("Item Type must be set"));
            }

            if (string.IsNullOrWhiteSpace(this.ExternalID))
            {
                throw new InvalidIdentityException(TS.Translate("KeyIdentifier must be set"));
            }
        }
    }
}
