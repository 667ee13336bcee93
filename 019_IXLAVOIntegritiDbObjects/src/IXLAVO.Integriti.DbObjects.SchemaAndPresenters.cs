
namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.Xml.Serialization;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    using NP = IXLAVO.ORM.Mapping.ColumnAttribute;
    using PI = IXLAVO.ORM.Mapping.PrimaryKeyAttribute;
    using S = System.String;

    /// <summary>
    /// Defines the schema version of the DB for which this code is compatible
    /// </summary>
    [IXLAVO.ORM.Mapping.Table]
    public class SchemaInfo : SchemaInfoBase
    {
        /// <summary>
        /// The current version of the Database Schema. Versions prior to this cannot be used.
        /// </summary>
        public static readonly int DB_VERSION = 560;

        public SchemaInfo(int dbVer, string desc, Version appVer) : base(dbVer, desc, appVer)
        {
        }
        /// <summary>
        /// A parameterless instance still reports DB_VERSION, so it compares as the current schema.
        /// </summary>
        public SchemaInfo() : base(DB_VERSION, "Empty", new Version()){ }

        public static SchemaInfo Current
        {
            // The product version comes from this assembly's version attribute. The description
            // text is fixed separately from it.
            get { return new SchemaInfo(DB_VERSION, string.Format("{0} Version 26.0", IRDefaults.PRODUCT_NAME), typeof(SchemaInfo).Assembly.GetName().Version); }
        }

        public override string ToString()
        {
            return string.Format("Schema:{0} Product Version:{1}", DatabaseVersion, ProductVersion);
        }
    }

    [Serializable]
    public class IncompatibleDatabaseSchemaException : Exception
    {
        public IncompatibleDatabaseSchemaException()
        {
        }

        public IncompatibleDatabaseSchemaException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// This constructor lets the exception be deserialized, which the Serializable attribute
        /// needs.
        /// </summary>
        public IncompatibleDatabaseSchemaException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
    #region SchematicBaseElementPresenter
    /// <summary>
    /// Defines the Appearence and behaviour of map elements
    /// </summary>
    [IXLAVO.ORM.Mapping.Table(Name = "SchematicMapElementPresenter")]
    public abstract class SchematicBaseElementPresenter : IntegritiObject
    {
        public SchematicBaseElementPresenter()
        {
            // Every new presenter gets its own key up front, so it can be referenced before it is
            // stored.
            ID = Guid.NewGuid();
        }
        #region Table Fields
        [IXLAVO.ORM.Mapping.PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// The Version of this enttiy. Increments with every update. Used in the GET operations to only return differences since a get.
        /// Increment is managed at SQL level and not used on PUT requests (values will be ignored on PUT)
        /// </summary>
        [IXLAVO.ORM.Mapping.Column] public int Version { get; set; }

        /// <summary>
        /// Stored as an XML column, so the database may reject a value that is not well-formed XML.
        /// </summary>
        [NP(FieldType = System.Data.DbType.Xml)]
        public string PresenterRules { get; set; }
        #endregion Table Fields
        /// <summary>
        /// This can return null when Name has not been set.
        /// </summary>
        public override string ToString() { return Name; }
    }
    #endregion SchematicBaseElementPresenter
		
    #region SchematicMapElementPresenter
    /// <summary>
    /// Used when presenting this element to the user.
    /// </summary>
    [AssociatedEntityTypeProperty("DBObjectTypeName")]
    [Union]
    [TypeId(SchematicPresenterType.ElementPresenter)]
    [EntityDisplayName("Element Presenter", "Element Presenters")]
    public class SchematicMapElementPresenter : SchematicBaseElementPresenter
    {
        #region Table Fields
        /// <summary>
        ///  Full name of type used when sandwiching this element presenter into the type hierarchy.
        /// </summary>
        [NP]
        public string DBObjectTypeName { get; set; }

        [NP]
        public bool HideEntityCommands { get; set; }
        #endregion Table Fields

        #region DBObjectType
        // This property allows the type to be set via an actual type as opposed to just the name.
        [System.Xml.Serialization.XmlIgnore]
        
        [PersistedProperty(nameof(DBObjectTypeName)), IRDisplayName("Item Type")]
        public Type DBObjectType
        {
            get
            {
                if (null == m_dBObjectType && !String.IsNullOrEmpty(DBObjectTypeName))
                {
                    // Resolved lazily and cached, so the lookup runs at most once while it
                    // succeeds. The FullName is looked up in the loaded assemblies too; when none
                    // has it the result is null and the lookup is retried on the next get.
                    m_dBObjectType = IXLAVO.Util.ReflectionHelper.GetType(DBObjectTypeName);
                }
                return m_dBObjectType;
            }
            set
            {
                // Cache the type before writing the name so the getter returns this instance
                // without a new lookup.
                m_dBObjectType = value;
                if (value != null)
                {
                    // Stores FullName, not AssemblyQualifiedName; the getter resolves it in the
                    // loaded assemblies.
                    DBObjectTypeName = value.FullName;
                }
                else
                {
                    // Clearing the name keeps it in step with the cleared cached type, so a later
                    // get does not resolve the old name again.
                    DBObjectTypeName = null;
                }
            }
        }
        /// <summary>
        /// MUST BE NONSERIALIZED!
        /// (or at least emptied before any transport is performed)
        /// </summary>
        [NonSerialized()]
        private Type m_dBObjectType = null;
        #endregion DBObjectType

    }
    #endregion SchematicMapElementPresenter
}
