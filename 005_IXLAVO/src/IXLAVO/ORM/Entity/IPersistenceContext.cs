using System;

namespace IXLAVO.ORM.Entity
{
    public interface IPersistenceContext
    {
        /// <summary>
        /// Will return null if the provided id is null or the one-to-one
        /// reference is null.  In case the reference was a dummy id (referencing an
        /// unsaved id) the value will be null;
        /// </summary>
        object LoadReference( Type entityType, string propertyName, object parentId );
        /// <summary>
        /// Fills in an object that was loaded as a stub, one carrying only its identity, with its
        /// remaining data.
        /// </summary>
        void LoadStub( object stub );
    }
}
