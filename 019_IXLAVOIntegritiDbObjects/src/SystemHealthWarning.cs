/*
 * Records a system health warning whose target is a server instance, a workstation or neither,
 * depending on which constructor is used. Both the TypeId attribute and the Category override give
 * SystemHealth. Two indexes each pair one kind of target with WarningType.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("System Health Warning", "System Health Warnings")]
    [TypeId(WarningCategory.SystemHealth)]
    [Union]
    [Index("IX_Server_Type", false, "AffectedServer", "WarningType")]
    [Index("IX_Workstation_Type", false, "AffectedWorkstation", "WarningType")]
    public class SystemHealthWarning : SystemWarning
    {
        public SystemHealthWarning()
        {

        }

        /// <summary>
        /// Sets neither AffectedServer nor AffectedWorkstation, so both stay null.
        /// </summary>
        public SystemHealthWarning(WarningType warningType) : base(warningType)
        {

        }

        /// <summary>
        /// Sets only AffectedServer; AffectedWorkstation stays null.
        /// </summary>
        public SystemHealthWarning(ServerInstance server, WarningType warningType) : base(warningType)
        {
            AffectedServer = server;
        }

        public SystemHealthWarning(Workstation workstation, WarningType warningType) : base(warningType)
        {
            AffectedWorkstation = workstation;
        }

        protected override WarningCategory Category
        {
            get { return WarningCategory.SystemHealth; }
        }

        /// <summary>
        /// Declared with cascading update and delete on the link to the server, as is
        /// AffectedWorkstation below.
        /// </summary>
        [ManyToOne(CascadeUpdate = CascadeType.Cascade, CascadeDelete = CascadeType.Cascade)]
        [IRDisplayName("Affected Server")]
        public ServerInstance AffectedServer { get; set; }

        [ManyToOne(CascadeUpdate = CascadeType.Cascade, CascadeDelete = CascadeType.Cascade)]
        [IRDisplayName("Affected Workstation")]
        public Workstation AffectedWorkstation { get; set; }
    }
}
