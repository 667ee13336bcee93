namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public partial class EntityChange
    {
        /// <summary>What kind of change the server recorded (copied from its change record by 030's ThirdPartyDeviceSync).</summary>
        public IXLAVO.ORM.ChangeType ChangeType { get; set; }

        /// <summary>Who made the change, as the server's change record names it (an operator's ID).</summary>
        public long ChangedBy { get; set; }
    }
}
