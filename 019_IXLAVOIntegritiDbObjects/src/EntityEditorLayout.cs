using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class EntityEditorLayout : DBObject
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public EntityEditorLayout() { }

        /// <summary>
        /// Convenience constructor that allows setting of TargetType
        /// </summary>
        public EntityEditorLayout(Type entityType) 
        {
            TargetType = entityType;
        }

        /// <summary>
        /// The database assigns the ID after insert.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        [Column(FieldType = System.Data.DbType.Xml)]
        public string LayoutData { get; set; }

        [Column]
        public string TypeName { get; set; }

        /// <summary>
        /// Access the type of entity data being used by this layout
        /// </summary>
        public Type TargetType 
        {
            get
            {
                // The resolved type is cached after the first successful lookup, so later changes
                // to TypeName or EntityType don't affect it. TypeName wins over the obsolete
                // EntityType code, which is used only when TypeName is empty.
                if (null == entityType && !string.IsNullOrEmpty(this.TypeName))
                    entityType = IXLAVO.Util.ReflectionHelper.GetType(this.TypeName);
                else if(null == entityType && EntityType != default(EntityType))
                    entityType = EntityManager.GetEntityInfo(this.EntityType).Type;

                return entityType;
            }
            set
            {
                entityType = value;
                // Stores the full name, not the assembly-qualified name; the getter resolves it
                // in the loaded assemblies.
                TypeName = value?.FullName;
            }
        }

        [Column]
        [Obsolete]
        public EntityType EntityType { get; set; }

        private Type entityType;
    }
}
