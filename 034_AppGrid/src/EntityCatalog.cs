using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace App.Grid
{
    /// <summary>
    /// Grid columns of the database entity types, read from their DBObjectTypeInfo.
    /// </summary>
    public class EntityCatalog
    {
        private static readonly Lazy<bool> loaded = new Lazy<bool>(() =>
        {
            try
            {
                // Runs the DBObjectTypeInfo type initializer, which caches every mapped type.
                return DBObjectTypeInfo.CustomFieldKeyMap != null;
            }
            catch (TypeInitializationException)
            {
                return false;
            }
        });

        private readonly DBObjectTypeInfo typeInfo;

        private EntityCatalog(DBObjectTypeInfo typeInfo)
        {
            this.typeInfo = typeInfo;
        }

        public static bool IsLoaded => loaded.Value;

        /// <summary>
        /// Null for types that are no database entities.
        /// </summary>
        public static EntityCatalog FromType(Type type)
        {
            if (!typeof(DBObject).IsAssignableFrom(type))
                return null;
            return new EntityCatalog(DBObjectTypeInfo.Get(type));
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return new PropertyDescriptorCollection(typeInfo.Properties.Cast<PropertyDescriptor>().ToArray());
        }
    }
}
