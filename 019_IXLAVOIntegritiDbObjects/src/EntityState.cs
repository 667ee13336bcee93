namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.ComponentModel;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    [Table]
    [TypeConverter(typeof(ExpandableReferenceConverter))]
    [Index("SCIX_UserLocation_V1", unique: false, indexedProperties: new[] { "^AreaOrLocation_ID" })]
    [DelayLoad(false)]
    [Serializable]
    public abstract partial class EntityState : DBObject, IRowVersionedObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityState"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public EntityState(long id)
        {
            // Only the key is set; positions stay zero, so HasPosition is false until coordinates
            // are given.
            this.ID = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityState"/> class.
        /// </summary>
        public EntityState()
        {
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [PrimaryKey]
        public long ID { get; set; }

        /// <summary>
        /// All states have a timestamp.
        /// </summary>
        /// <value>
        /// The system time stamp.
        /// </value>
        [Column, RowVersion, Audit(Enabled = false)]
        public long RowVersion { get; set; }

        /// <summary>
        /// Gets the type of the state.
        /// </summary>
        /// <value>
        /// The type of the state.
        /// </value>
        [ProjectedColumn(RawSQL = "EntityState.TypeID", NotInSelect = true)]
        public EntityStateType EntityStateType
        {
            // Read-only in code; the value comes from the subclass, not from a stored field.
            get
            {
                // Exposes the subclass's abstract type through a public property; the projected
                // SQL reads EntityState.TypeID, so the override must match the stored type.
                return this.StateType;
            }
        }

        /// <summary>
        /// Summaries the display hint.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public virtual StatusDisplayHint SummaryDisplayHint(Entity obj)
        {
            // The base hint is always Normal intensity; subclasses override to raise it for their
            // own conditions.
            return new StatusDisplayHint { Intensity = StatusIntensity.Normal };
        }

        /// <summary>
        /// Gets the type of the state.
        /// </summary>
        /// <value>
        /// The type of the state.
        /// </value>
        protected abstract EntityStateType StateType { get; }
    }

    partial class EntityState : ILocationProvider
    {
        /// <summary>
        /// Inverse side of the one-to-one link, so the owning entity side holds the relationship.
        /// </summary>
        [IRDisplayName("Entity")]
        [OneToOne(Inverse = true)]
        public Entity Entity { get; set; }

        /// <summary>
        /// Gets or sets the x position.
        /// </summary>
        /// <value>
        /// The x position.
        /// </value>
        [IRDisplayName("Location X Coordinate"), Column(NotNull = true)]
        public double XPosition { get; set; }

        /// <summary>
        /// Gets or sets the y position.
        /// </summary>
        /// <value>
        /// The y position.
        /// </value>
        [IRDisplayName("Location Y Coordinate"), Column(NotNull = true)]
        public double YPosition { get; set; }

        /// <summary>
        /// Gets or sets the z position.
        /// </summary>
        /// <value>
        /// The z position.
        /// </value>
        [IRDisplayName("Location Z Coordinate"), Column(NotNull = true)]
        public double ZPosition { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has position.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has position; otherwise, <c>false</c>.
        /// </value>
        [IRDisplayName("Has Map Coordinates"), ProjectedColumn(RawSQL = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)", RawSQLPostgresql = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)", Alias = "HasPosition", NotInSelect = true), FilterableInUI(false), SortableInUI(false)]
        public bool HasPosition => XPosition != 0 || YPosition != 0 || ZPosition != 0;
    }

    partial class EntityState
    {
        /// <summary>
        /// The last time this status was updated by the controller.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        [IRDisplayName("Last Updated"), Column, IRDescription("Controller's time that this status row was last updated")]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Gets the amount of time which has elapsed since this row was last updated.
        /// </summary>
        /// <value>
        /// The amount of time which has elapsed since this row was last updated.
        /// </value>
        [IRDisplayName("Time Since Update"), IRDescription("The amount of time which has elapsed since this row was last updated."), PersistedProperty(nameof(TimeStamp))]
        [FilterableInUI(false)]
        public string TimeSinceLastUpdateText => Misc.formatTimeSpan(this.TimeSinceLastUpdate);

        /// <summary>
        /// Gets the amount of time which has elapsed since this row was last updated.
        /// </summary>
        /// <value>
        /// The amount of time which has elapsed since this row was last updated.
        /// </value>
        public TimeSpan TimeSinceLastUpdate => DateTime.Now - this.TimeStamp;

        /// <summary>
        /// A description of the current status.
        /// </summary>
        /// <value>
        /// The summary.
        /// </value>
        [Column, IRDisplayName("Summary"), SaveOnly]
        public string Summary
        {
            // The getter always recomputes from FormatStatus, so the saved column mirrors what the
            // subclass formats at save time rather than any stored field.
            get { return this.FormatStatus(); }
            // The setter discards the value on purpose, so loading a row never overwrites the
            // computed text; the column is written but never read back into state.
            set { }
        }

        /// <summary>
        /// My extended status.
        /// </summary>
        /// <value>
        /// My extended status.
        /// </value>
        [Column, IRDisplayName("Extended Status"), SaveOnly]
        public string ExtendedStatus
        {
            // Like Summary, the stored text is recomputed from FormatExtendedStatus on every read,
            // so overriding that method changes what gets persisted.
            get { return this.FormatExtendedStatus(); }
            // Incoming values are ignored so that the computed extended status stays authoritative
            // after a load.
            set { }
        }

        /// <summary>
        /// Formats the status.
        /// </summary>
        /// <returns></returns>
        protected virtual string FormatStatus()
        {
            // The base state has no summary text, so Summary, ToString and the saved column are
            // empty unless a subclass overrides this.
            return string.Empty;
        }

        /// <summary>
        /// Formats the extended status.
        /// </summary>
        /// <returns></returns>
        protected virtual string FormatExtendedStatus()
        {
            // Empty by default; only subclasses that carry extra detail supply text here.
            return string.Empty;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Uses the summary text, so a state with no override prints as an empty string.
            return this.FormatStatus();
        }
    }
}
