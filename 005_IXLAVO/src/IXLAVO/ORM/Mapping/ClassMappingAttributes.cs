using System;
using System.Linq;
using System.Xml.Serialization;

namespace IXLAVO.ORM.Mapping
{
    #region Class Attributes
    /// <summary>
    /// Base class for the attributes that define how a class or struct is mapped to the datastore.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public abstract class ClassMappingAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        protected ClassMappingAttribute()
        {
            
        }
    }

    /// <summary>
    /// This should be used when an object will be persisted normally to a table based on it's name
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class TableAttribute : ClassMappingAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public TableAttribute()
        { }

        /// <summary>
        /// Gets or sets the name of the table that objects of the implementing attribute will be stored in
        /// <seealso cref="ColumnAttribute"/>
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Disables schema checking customization when table changes
        /// </summary>
        public bool NoDDLChecking { get; set; }
    }

    /// <summary>
    /// This should be used to indicate that an object will use a Union when being persisted into the database
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class UnionAttribute : ClassMappingAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public UnionAttribute()
        {
            
        }
    }

    /// <summary>
    /// This attribute should be used when the persistence layer is being relied on to aid in table partioning.  This class behaves the same as the TableAttribute with a few
    /// addtions to handle the table partioning logic
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class PartitionTableAttribute : TableAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public PartitionTableAttribute()
        {
            
        }

        /// <summary>
        /// Gets or Sets the parent table for the given table
        /// </summary>
        public string ParentTable { get; set; }

        /// <summary>
        /// Gets or sets a provider that can be used to determine a table type.
        ///  this allows objects to dictate which table they should be in by using a table paritioning scheme
        ///  the provider type must be an implementation of IPartitionPrefixProvider
        /// </summary>
        public Type PartitionPrefixProvider { get; set; }
    }
    #endregion

    #region Property Attributes
    /// <summary>
    /// Should be used to decorate a class property that is not stored in the database but may be infered using SQL
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ProjectedColumnAttribute : PropertyMappingAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public ProjectedColumnAttribute()
        {
            
        }

        /// <summary>
        /// Gets and sets an optional RawSQL statment that can be used to replace a parameterized piece of SQL to query for a non-stored column
        /// </summary>
        public string RawSQL { get; set; }

        /// <summary>
        /// Gets and sets an optional RawSQL statment for PostgreSQL that can be used to replace a parameterized piece of SQL to query for a non-stored column
        /// </summary>
        public string RawSQLPostgresql { get; set; }

        /// <summary>
        /// Gets or Sets the Alias to use for this column in the projection
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Specifies that the value for the given property should be retrieved with a subselect and not explicitly be added to
        /// the Select Clause of the query
        /// </summary>
        public bool NotInSelect { get; set; }
    }

    /// <summary>
    /// This class is used when decorating a property that explicitly maps to a Database column.  Auto-Property implementations do not need
    /// to be explicility decorated with this column, but it allows for specification of unusual column mappings which can often be inferred automatically
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ColumnAttribute : PropertyMappingAttribute
    {
        /// <summary>
        /// Auto-mapping is on until FieldType is set; DbType.Object here means no type was given
        /// explicitly.
        /// </summary>
        private bool m_bAutoMapDBType = true;
        private System.Data.DbType m_dbType = System.Data.DbType.Object;

        /// <summary>
        /// ctor
        /// </summary>
        public ColumnAttribute()
        {

        }

        /// <summary>
        /// Gets or sets the name of the column that stores the property value in the table
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the Database Type for the given property if different from the .NET type mapping.  
        /// 
        /// Setting this value also ensures the AutoMapDBType property is set to false.
        /// 
        /// To use the smart automappings, ensure that the AutoMapDBType is true and do not set this property.
        /// <see cref="System.Data.DbType"/>
        /// </summary>
        public System.Data.DbType FieldType
        {
            get { return this.m_dbType; }
            set
            {
                // Setting FieldType always turns auto-mapping off, even when the value set is
                // Object.
                this.m_bAutoMapDBType = false;
                m_dbType = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum length of the data type that can be stored in the field
        /// </summary>
        public int FieldLength { get; set; }

        /// <summary>
        /// Gets or sets the precision of the data type that can be stored in the field
        /// </summary>
        public int FieldPrecission { get; set; }

        /// <summary>
        /// Indicates that the FieldType property was set or not...  Either you've specified it yourself or AutoMap is true.  
        /// 
        /// Setting this value to true will reset the FieldType to System.Data.DbType.Object so if it's required to set it, do this 
        /// first and then set the FieldType (if the values differ)
        /// 
        /// Setting this to true essentially tells the data layer to take the .NET type and do it's best to store it in the database 
        /// by mapping it to the appropriate data type.
        /// 
        /// When setting this value to false, ensure that it is not overriding the FieldType property in a way that was not intended.
        /// </summary>
        public bool AutoMapDBType
        {
            get
            {
                return this.m_bAutoMapDBType;
            }
            set
            {
                // Turning auto-mapping on discards any explicit FieldType; turning it off keeps
                // the current one. Set AutoMapDBType before FieldType, since the later setter
                // wins.
                if (value)
                {
                    this.m_dbType = System.Data.DbType.Object;
                }
                this.m_bAutoMapDBType = value;
            }
        }

        /// <summary>
        /// Indicates that the property will not be updated in the database
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Indicates that this property should only ever accept non-null values
        /// </summary>
        public bool NotNull { get; set; }

        /// <summary>
        /// Gets or sets the Default Value for the Given Property
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets an option telling the framework wether or not to auto generate the default value for a property.
        /// <see cref="IXLAVO.ORM.Mapping.AutoGenerateDefaultValueOption"/>
        /// </summary>
        public AutoGenerateDefaultValueOption AutoGenerateDefaultValue { get; set; }

        /// <summary>
        /// Gets or sets whether or not the column is a unique column for the given table.  
        /// 
        /// This is used when the framework creates objects to automatically insert or update their values into the database
        /// 
        /// Setting this value to true indicates that in updates, the colum is to be used in a where clause to determine
        /// </summary>
        public bool Unique { get; set; }

        /// <summary>
        /// Indicates that the column has an Identity Constraint set.  By deafult this is false because primary keys may be included with
        /// the PrimaryKeyAttribute.
        /// 
        /// The reason for this property is we allow 2 different mechanisms for defining a primary key.  Using this method, the developer can define what 
        /// their seed and identiy columns are.  This is only valid in SQL-Server where DBType is a numeric Type.
        /// 
        /// <seealso cref="PrimaryKeyAttribute"/>
        /// <seealso cref="System.Data.DbType"/>
        /// </summary>
        public bool IsIdentity { get; set; }

        /// <summary>
        /// Gets or sets the identity seed for a non-primary key identity column.
        /// </summary>
        public int IdentitySeed { get; set; }

        /// <summary>
        /// Gets or sets the identity increment for a non-primary key identity column
        /// </summary>
        public int IdentityIncrement { get; set; }

        /// <summary>
        /// This indicates that this property is an extension of the PrimaryKey of a given object.  Use this property when you have an identity column in addition to a surrogate identity
        /// </summary>
        public bool IsSurrogate { get; set; }
    }

    /// <summary>
    /// This attribute should be used to decorate a property that should not be updated after the creation of the entity... 
    /// Use this property when the given property is merely loaded for information purposes only.
    /// 
    /// This case will most likely arise when decorating a property that should hold an object that a given object was Created by or Update By
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class CreatedByReferenceAttribute : LoadOnlyAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public CreatedByReferenceAttribute()
        {
            
        }
    }

    /// <summary>
    /// Indicates that the given property should not be updated at the database level
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class LoadOnlyAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public LoadOnlyAttribute()
        {
            
        }
    }
    #endregion
}
