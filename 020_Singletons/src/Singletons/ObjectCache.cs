namespace Singletons {
    using System.Collections.Generic;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;
    
    /// <summary>
    /// A collection of database objects, containing the most
    /// current version of database objects coming from multiple requests, ensuring
    /// there is only one database object for a particular entity.
    /// </summary>
    public class ObjectCache {
        private System.Collections.Generic.Dictionary<long, IXLAVO.ORM.DBObject> objects = new System.Collections.Generic.Dictionary<long, IXLAVO.ORM.DBObject>();
        
        public ObjectCache() {
        }
        /// <summary>
        /// Gets the dictionary of database objects referenced by their primary keys.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, IXLAVO.ORM.DBObject> Objects {
            get {
                return objects;
            }
        }
        
        /// <summary>
        /// Adds or updates the provided database object, referenced by the provided primary key.
        /// </summary>
        /// <param name="primaryKey">The primary key of the database object.</param>
        /// <param name="dbObject">The database object with the provided primary key.</param>
        public void AddOrUpdate(long primaryKey, IXLAVO.ORM.DBObject dbObject) {
            // A new key is stored whatever its version; null on either side always overwrites.
            IXLAVO.ORM.DBObject existing;
            if (!objects.TryGetValue(primaryKey, out existing)) {
                objects[primaryKey] = dbObject;
                return;
            }
            if (dbObject == null || existing == null) {
                objects[primaryKey] = dbObject;
                return;
            }
            // Both objects must implement IRowVersionedObject; otherwise the cast gives null and
            // the comparison throws.
            IXLAVO.Integriti.DbObjects.IRowVersionedObject newVersioned = dbObject as IXLAVO.Integriti.DbObjects.IRowVersionedObject;
            IXLAVO.Integriti.DbObjects.IRowVersionedObject existingVersioned = existing as IXLAVO.Integriti.DbObjects.IRowVersionedObject;
            // Strictly greater, so an equal row version keeps the entry already cached.
            if (newVersioned.RowVersion > existingVersioned.RowVersion) {
                objects[primaryKey] = dbObject;
            }
        }
    }
}
