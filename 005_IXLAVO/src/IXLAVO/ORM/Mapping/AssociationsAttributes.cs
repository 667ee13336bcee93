using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.ORM.Mapping
{
    #region Associations
    /// <summary>
    /// AllowMultiple false applies to each concrete subclass only; MappingValidator rejects a
    /// property that carries two different PropertyMappingAttribute types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public abstract class AssociationAttribute : PropertyMappingAttribute
    {
        /// <summary>
        /// Internal constructor, so only this assembly can declare new relation kinds.
        /// </summary>
        internal AssociationAttribute(RelationType relationType)
        {
            this.RelationType = relationType;
        }

        /// <summary>
        /// Gets and sets whether null values are permitted. We may rely on this when checking to see if an object needs to be saved or not.
        /// </summary>
        public bool NotNull { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the ORM will attempt to preserve order of the child objects in the collection based on the order in which they were created.
        /// This property is only used for one to many collections
        /// </summary>
        public bool PreserveOrder { get; set; }

        #region Cascade
        public CascadeType CascadeDelete { get; set; }

        public CascadeType CascadeUpdate { get; set; }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Read-only and set by the subclass constructor; it decides which of the Local, Foreign
        /// and Many-To-Many members apply.
        /// </summary>
        internal RelationType RelationType { get; }

        #region Local
        /// <summary>
        /// Gets and sets the Column that stores the foreign key value (this information would not be neccessary if the attribute was defined on the target object)
        /// </summary>
        internal string LocalColumnName { get; set; }

        /// <summary>
        /// Gets and sets the rich property name for the source property that is embedded in the foreign key constraint... 
        /// basically declaring this in an Attribute on an Employee object for a many-to-one relationship (i.e. customer) would be the following: Employee.Customer which
        /// indicates a foreign key reference to Customer.. this would be used with the TargetColumnFullName addrsss a multi-column foreign key
        /// </summary>
        internal string SourceColumnFullName { get; set; }
        #endregion

        #region Foreign
        /// <summary>
        /// Gets and sets the column in the target object that stores the foreign key value.
        /// </summary>
        internal string ForeignColumnName { get; set; }

        /// <summary>
        /// Gets and sets the rich property name for the target property that is embedded in the foreign key constraint... 
        /// basically declaring this in an Attribute on an Employee object for a many-to-one relationship (i.e. customer) would be the following: Customer.Id which
        /// indicates a foreign key reference from Employees.Customer to Customer.Id... this should be used with the SourceColumnFullName to address a multi-column foreign key
        /// </summary>
        internal string TargetColumnFullName { get; set; }
        #endregion

        #region Many To Many
        /// <summary>
        /// Gets and sets the reference table where the foreign keys of the objects are stored.
        /// </summary>
        internal string RefTableName { get; set; }

        /// <summary>
        /// This is the name of the column that stores the key of the IDictionary
        /// <seealso cref="System.Collections.IDictionary"/>
        /// </summary>
        internal string KeyColumnName { get; set; }

        internal Type CollectionKeyType { get; set; }
        #endregion
        #endregion
    }

    /// <summary>
    /// Maps a property that refers to a single related object
    /// </summary>
    public class OneToOneAttribute : AssociationAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public OneToOneAttribute()
            : base(RelationType.OneToOne)
        {

        }

        /// <summary>
        /// Gets and sets whether the relation is owned by the other side
        /// </summary>
        public bool Inverse { get; set; }
    }

    /// <summary>
    /// Maps a property that holds a collection of child objects
    /// </summary>
    public class OneToManyAttribute : AssociationAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public OneToManyAttribute()
            : base(RelationType.OneToMany)
        {

        }

        /// <summary>
        /// Gets and sets the column in the child objects that stores the foreign key value
        /// </summary>
        public string ColumnName
        {
            // Stored in the shared ForeignColumnName slot, since in one-to-many the key column
            // lives on the child row.
            get { return this.ForeignColumnName; }
            set { this.ForeignColumnName = value; }
        }

        /// <summary>
        /// Gets and sets the column that stores the key of the collection
        /// </summary>
        public new string KeyColumnName
        {
            // The new modifier makes the internal base member public for this attribute only.
            get { return base.KeyColumnName; }
            set { base.KeyColumnName = value; }
        }
    }

    /// <summary>
    /// Maps a property that refers to a parent object
    /// </summary>
    public class ManyToOneAttribute : AssociationAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public ManyToOneAttribute()
            : base(RelationType.ManyToOne)
        {

        }

        /// <summary>
        /// Gets and sets the column that stores the foreign key value
        /// </summary>
        public string ColumnName
        {
            // Stored in LocalColumnName, since in many-to-one the key column lives on this
            // object's own row.
            get { return this.LocalColumnName; }
            set { this.LocalColumnName = value; }
        }

        /// <summary>
        /// Gets and sets whether the foreign key is not enforced
        /// </summary>
        public bool NotEnforced { get; set; }
    }

    /// <summary>
    /// Maps a property whose related objects are joined through a reference table
    /// </summary>
    public class ManyToManyAttribute : AssociationAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="refTableName">The reference table where the foreign keys of the objects are stored</param>
        public ManyToManyAttribute(string refTableName)
            : base(RelationType.ManyToMany)
        {
            // Rejected here because a many-to-many relation cannot be mapped without a reference
            // table; bad input fails when the attribute is built.
            if (refTableName == null)
                throw new ArgumentNullException("refTableName");

            if (refTableName.Equals(string.Empty))
                throw new ArgumentException("argument refTableName cannot be the empty string");

            this.RefTableName = refTableName;
        }

        /// <summary>
        /// Gets and sets the column in the reference table that refers to this object
        /// </summary>
        public new string LocalColumnName
        {
            // Both column names point into the reference table here, not into either entity's
            // table.
            get { return base.LocalColumnName; }
            set { base.LocalColumnName = value; }
        }

        /// <summary>
        /// Gets and sets the column in the reference table that refers to the related object
        /// </summary>
        public new string ForeignColumnName
        {
            get { return base.ForeignColumnName; }
            set { base.ForeignColumnName = value; }
        }
    }
    #endregion

    #region Property Attributes
    /// <summary>
    /// Shared base that lets MappingValidator count mapping attributes on a property; no more than
    /// one derived attribute is allowed.
    /// </summary>
    public abstract class PropertyMappingAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        protected PropertyMappingAttribute()
        {
            
        }
    }
    #endregion

    /// <summary>
    /// This class is used to decorate an attribute in order to signal that it is an ORM Object and it defines ORM Behavior
    /// </summary>
    public abstract class ORMAttribute : System.Attribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        protected ORMAttribute()
        {
            
        }
    }
}
