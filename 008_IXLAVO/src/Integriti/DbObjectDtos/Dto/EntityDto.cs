using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Entity class. Contains some defining properties for all entity data types
    /// </summary>
    public class EntityDto : AbstractIntegritiObjectDto
    {
        /// <summary>
        /// These default to zero until they are set.
        /// </summary>
        private EntityType type;
        private long rowVersion;
        private long id;

        /// <summary>
        /// Get the type of the object
        /// </summary>
        public EntityType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Row version of the entity, kept separate from the state's own RowVersion.
        /// </summary>
        public long RowVersion
		{
			get { return rowVersion; }
			set { rowVersion = value; }
		}

        /// <summary>
        /// Numeric ID; it defaults to 0 when it is not set.
        /// </summary>
        public long ID
		{
			get { return id; }
			set { id = value; }
		}
    }
}
