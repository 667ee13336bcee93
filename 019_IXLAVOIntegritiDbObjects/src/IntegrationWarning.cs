namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// An warning for integration system
    /// </summary>
    [EntityDisplayName("Integration Warning", "Integration Warnings")]
    [Union]
    [TypeId(WarningCategory.Integration)]
    [Index("IX_Device_Type", false, nameof(AffectedDevice), nameof(WarningType))]
    [Index("IX_Entity_Device_Type", false, nameof(AffectedEntity), nameof(AffectedDevice), nameof(WarningType))]
    public class IntegrationWarning : SystemWarning
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationWarning"/> class.
        /// </summary>
        public IntegrationWarning()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationWarning"/> class.
        /// </summary>
        /// <param name="device">The affected device</param>
        /// <param name="warningType">The warning type</param>
        public IntegrationWarning(IntegratedDevice device, WarningType warningType) : base(warningType)
        {
            // Only the device is set here; AffectedCommunicationHandler stays null, so this
            // warning shows up under the device indexes and not under any handler lookup.
            this.AffectedDevice = device;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationWarning"/> class.
        /// </summary>
        /// <param name="commsHandler">The affected communication handler</param>
        /// <param name="warningType">The warning type</param>
        public IntegrationWarning(CommunicationService commsHandler, WarningType warningType) : base(warningType)
        {
            // Only the handler is set here; AffectedDevice stays null, so the IX_Device_Type and
            // IX_Entity_Device_Type lookups on device never return this warning.
            this.AffectedCommunicationHandler = commsHandler;
        }

        /// <summary>
        /// Gets the warning category
        /// </summary>
        protected override WarningCategory Category => WarningCategory.Integration;

        /// <summary>
        /// Gets the affected device
        /// </summary>
        [IRDisplayName("Affected Integrated Device")]
        [ManyToOne(ColumnName = "AffectedDevice_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public IntegratedDevice AffectedDevice { get; set; }

        /// <summary>
        /// Gets the affected communication handler
        /// </summary>
        [IRDisplayName("Affected Communication Handler")]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public CommunicationService AffectedCommunicationHandler { get; set; }

        /// <summary>
        /// Gets or sets the sync error for the warning
        /// </summary>
        [IRDisplayName("Sync Error")]
        [Column]
        public ErrorType SyncError { get; set; }
    }
}
