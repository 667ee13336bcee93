using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Query;
using IXLAVO.ORM.Mapping;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public class SchematicMapMultiItemEntity
    {
        public SchematicMapMultiItemEntity()
        {
        }

        public string EntityTypeName { get; set; }

        [XmlIgnore]
        [PersistedProperty("DBObjectTypeName")]
        [IRDisplayName("Item Type")]
        public Type EntityType 
        {
            get
            {
                if (null == _entityType && !string.IsNullOrEmpty(EntityTypeName))
                {
                    // Only FullName is stored, so a type outside the calling or core assembly is
                    // looked up in the loaded assemblies; the result is null if none has it.
                    // That null is not cached, so each read retries the lookup.
                    _entityType = IXLAVO.Util.ReflectionHelper.GetType(EntityTypeName);
                }
                return _entityType;
            }
            set
            {
                _entityType = value;
                if (value != null)
                {
                    // EntityTypeName is the serialized form of EntityType, so both are kept in
                    // step on every set.
                    EntityTypeName = value.FullName;
                }
                else
                {
                    EntityTypeName = null;
                }
            }
        }
        /// <summary>
        /// EntityType is XmlIgnore, so only EntityTypeName is written.
        /// </summary>
        [NonSerialized]
        Type _entityType;

        public string Name { get; set; }

        public string KeyName { get; set; }

        public bool ExposeCommands { get; set; }

    }
}
