using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using App.Persistence;

namespace IXLAVO.ORM.Entity.Changes
{
    /// <summary>
    /// A serializable representation of changes made to an object.
    /// </summary>
    [Serializable]
    public abstract class ChangeToken
    {
        /// <summary>
        /// Checks if this change token contains changes worth saving.
        /// If false, this change token can be ignored.
        /// </summary>
        abstract public bool HasChanges { get; }

        /// <summary>
        /// Accept a visitor which executes a potentially complex set of
        /// changes represented by this change token on an arbitrary set of data
        /// (IE: on a database using the IXLAVO.ORM mapping).
        /// </summary>
        /// <param name="visitor">The visiting object which will execute the changes represented by this change token.</param>
        /// <returns>An object which represents the result of the operation; null is a valid value if no result is expected.</returns>
        abstract public object Accept(IChangeTokenVisitor visitor);

        /// <summary>
        /// The pending change of an entity and the manager that writes its new identities back, as
        /// OrmSession builds them when saving (for sessions that persist the token themselves).
        /// </summary>
        public static ChangeToken GetChangeTokenOrSetOwnerAndMementoChange(object obj, out ISurrogateIdentityManager surIdManager)
        {
            var manager = new SurrogateIdentityManager();
            surIdManager = manager;
            return ((IChangeTrackable)obj).GetChange(manager);
        }

        /// <summary>Marks a persisted entity's changes as saved, as OrmSession does after persisting.</summary>
        public static void SaveChangeToken(object obj)
        {
            ((IChangeTrackable)obj).AcceptChanges();
        }
    }

    /// <summary>
    /// A change token representing changes made on an entity.
    /// This should be subclassed to implement all three types
    /// of changes (Create, Delete, Insert)
    /// </summary>
    [Serializable]
    public abstract class EntityChangeBase : ChangeToken
    {
        /// <summary>
        /// Constructs a change token, each token is associated with an entity type
        /// and an entity identity.
        /// </summary>
        /// <param name="type">The type of the entity which this change token will 
        ///                    be applied to.</param>
        /// <param name="identity">The identity of the entity this change token will
        ///                    be applied to.</param>
        protected EntityChangeBase(Type type, object identity)
        {
            // Both the short and the assembly-qualified names are kept, so the receiving side can
            // load the type without sharing type objects.
            EntityTypeName = type.Name;
            FullTypeName = type.AssemblyQualifiedName;
            // The identity may be a surrogate instead of a real key when the entity has not been
            // saved yet.
            Identity = identity;
        }
        /// <summary>
        /// The name of the type the changes in this token apply to.
        /// </summary>
        public string EntityTypeName { get; private set; }
        /// <summary>
        /// The fully qualified name of the type the changes in this token will apply to.
        /// </summary>
        public string FullTypeName { get; private set; }
        /// <summary>
        /// The identity of the entity the changes in this token will apply to.
        /// </summary>
        public object Identity { get; private set; }
    }

    /// <summary>
    /// A serializable representation of changes made to an entity.
    /// </summary>
    /// <remarks>If this token is marked as creation, or has changes, the change token
    /// will return true from a call to HasChanges(); otherwise it will check if the
    /// property change list is empty and return true if it is not, false otherwise.</remarks>
    [Serializable]
    public class EntityChange : EntityChangeBase
    {
        /// <summary>
        /// The list of changes made to this entity.
        /// </summary>
        List<PropertyValue> m_propertyChanges = new List<PropertyValue>();

        /// <summary>
        /// Constructs a change token, each token is associated with an entity type
        /// and an entity identity.
        /// </summary>
        /// <param name="current">The entity whose type and identity this change token will
        ///                    be applied to.</param>
        internal EntityChange(IChangeTrackable current) : base(current.GetType(), current.GetIdentity())
        {
        }

        public EntityChange(Type type, object identity): base(type, identity)
        {
        }

        /// <summary>
        /// Indicates that the creation of the entity will be handled by another process. 
        /// If this is true it indicates that the type and identity information must be used
        /// to locate the entity the change will be applied to and use those changes to 
        /// with or without the onwership of any target process.
        /// </summary>
        /// <remarks>
        /// When pushing changes to be applied by a subscriber or service
        /// sometimes it is necessary to do so without the participation
        /// of that subscriber or service;
        /// this flag is necessary to delegate responsibility for creation of this entity.</remarks>
        public bool Create { get; set; }

        /// <summary>
        /// Was this entity created by a Reference() call.
        /// </summary>
        public bool CreatedByReference { get; set; }

        /// <summary>
        /// The list of changes to apply to the entity.
        /// </summary>
        public IList<PropertyValue> Changes
        {
            // Callers get a read-only view, so changes can only be added through AddPropertyChange
            // or SetPropertyValue.
            get { return m_propertyChanges.AsReadOnly(); }
        }

        public override bool HasChanges
        {
            get
            {
                // A Create token with no property changes still counts, so a new entity with all
                // default values is persisted.
                return Create || m_propertyChanges.Count > 0;
            }
        }

        public override object Accept(IChangeTokenVisitor visitor)
        {
            return visitor.VisitEntityChange(this);
        }

        /// <summary>
        /// Gets a dictionary containing the associations of the entity from the changes contained in it
        /// </summary>
        /// <returns></returns>
        public IDictionary<string, object> GetAssociations()
        {
            // ToDictionary throws if the same property name was added twice with
            // AddPropertyChange.
            return m_propertyChanges.ToDictionary(c => c.PropertyName, c => c.Value);
        }

        /// <summary>
        /// Adds a change to a property where the value is directly serialized as
        /// part of the change token.
        /// </summary>
        /// <param name="propertyName">The name of the property to change.</param>
        /// <param name="value">The new value for the specified property.</param>
        public void AddPropertyChange(string propertyName, object value)
        {
            // No check is made for duplicates; SetPropertyValue is the way to replace an existing
            // entry.
            m_propertyChanges.Add(new PropertyValue(propertyName, value));
        }

        /// <summary>
        /// Sets the value of a property in this change token, adding the
        /// property change if it does not exist in the change collection.
        /// </summary>
        /// <param name="propertyName">The name of the property to set.</param>
        /// <param name="value">The new value of the property.</param>
        public void SetPropertyValue(string propertyName, object value)
        {
            // Names are compared ordinally and case-sensitively; only the first matching entry is
            // updated.
            var fChange = m_propertyChanges.Find(c => c.PropertyName.Equals(propertyName));
            if (fChange != null)
            {
                fChange.Value = value;
            }
            else
            {
                fChange = new PropertyValue(propertyName, value);
                m_propertyChanges.Add(fChange);
            }
        }

        /// <summary>
        /// Checks if this change token has a change to the given property.
        /// </summary>
        /// <param name="propertyName">The name of the property to check for.</param>
        /// <returns>True if this <see cref="EntityChange">EntityChange</see> has a
        ///          change to the specified property, false otherwise.</returns>
        public bool PropertyChanged(string propertyName)
        {
            return m_propertyChanges.Any(c => c.PropertyName.Equals(propertyName));
        }
    }

    /// <summary>
    /// An like EntityChange however the HasChanges() method
    /// always returns true because there is no encapsulated
    /// information which represents a change.
    /// </summary>
    [Serializable]
    public class EntityDelete : EntityChangeBase
    {
        /// <summary>
        /// Constructs a change token, each token is associated with an entity type
        /// and an entity identity. This change token constructor constructs
        /// the control portion of the change token from an entity.
        /// </summary>
        /// <param name="entity">The entity object to use to get the type and identity.</param>
        internal EntityDelete(IChangeTrackable entity) : base(entity.GetType(), entity.GetIdentity())
        {
        }

        public EntityDelete(Type type, object identity) : base(type, identity)
        {
        }

        public override bool HasChanges
        {
            get
            {
                // A delete carries no property data, yet it must always be applied, so it never
                // counts as empty.
                return true;
            }
        }

        public override object Accept(IChangeTokenVisitor visitor)
        {
            return visitor.VisitEntityDelete(this);
        }
    }
}
