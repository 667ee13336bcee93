namespace IXLAVO.Integriti.DbObjects.Controllers
{
    // Values the controller server (015 ControllerStateHelper) keeps for a connected controller
    // beside the stored columns; nothing on the state matches them, so they are held in memory.
    public partial class ControllerState
    {
        public uint SyncIndex { get; set; }
        public bool ResetRequired { get; set; }
        public int PendingCount { get; set; }
        public long UserSyncCount { get; set; }
        public long UserSyncProgress { get; set; }
        public long ReviewSyncCount { get; set; }
        public long ReviewSyncProgress { get; set; }
        public long ConfigSyncCount { get; set; }
        public long ConfigSyncProgress { get; set; }
        public string Modules { get; set; }
        public string HardwareVersion { get; set; }
    }
}
