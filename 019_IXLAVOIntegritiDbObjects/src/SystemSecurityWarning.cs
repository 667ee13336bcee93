namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// A system security warning
    /// </summary>
    [EntityDisplayName("System Security Warning", "System Security Warnings")]
    [Union]
    [TypeId(WarningCategory.SystemSecurity)]
    [Index("IX_Operator_Type", false, nameof(AffectedOperator), nameof(WarningType))]
    [Index("IX_Handler_Type", false, nameof(AffectedCommunicationHandler), nameof(WarningType))]
    public class SystemSecurityWarning : SystemWarning
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSecurityWarning"/> class.
        /// </summary>
        public SystemSecurityWarning()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSecurityWarning"/> class.
        /// </summary>
        /// <param name="warningType">The warning type</param>
        public SystemSecurityWarning(WarningType warningType) : base(warningType)
        {
        }

        /// <summary>
        /// Gets the warning category
        /// </summary>
        protected override WarningCategory Category => WarningCategory.SystemSecurity;

        /// <summary>
        /// Gets the affected operator
        /// </summary>
        [IRDisplayName("Affected Operator")]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public Operator AffectedOperator { get; set; }

        /// <summary>
        /// Gets the affected communication handler
        /// </summary>
        [IRDisplayName("Affected Communication Handler")]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public CommunicationService AffectedCommunicationHandler { get; set; }
    }
}
