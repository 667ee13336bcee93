namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// object state dto base class
    /// </summary>
    public class EntityStateDto : DBObjectDto
    {
        /// <summary>
        /// The state keeps its own ID and RowVersion, independent of those on Entity.
        /// </summary>
        private long id;
        private long rowVersion;

        /// <summary>
        /// Defaults to 0 until it is set.
        /// </summary>
        public long ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public long RowVersion
		{
			get { return rowVersion; }
			set { rowVersion = value; }
		}

        /// <summary>
        /// Entity DTO, Reduced Entity for State objects
        /// </summary>
        private EntityDto entity;

        /// <summary>
        /// Entity DTO, Reduced Entity for State objects
        /// </summary>
        public EntityDto Entity
        {
            get { return entity; }
            set { entity = value; }
        }

        private string summary;

        /// <summary>
        /// Free-text summary; it is null unless set.
        /// </summary>
        public string Summary
        {
            get { return summary; }
            set { summary = value; }
        }
    }
}
