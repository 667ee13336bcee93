namespace IXLAVO.Integriti.DbObjects.Messages
{
	/// <summary>
	/// CancelUpdate is 0, so a default or unset value means cancel rather than a boot.
	/// </summary>
	public enum FirmwareUpdateFunction
	{
            CancelUpdate,
            BootFirmware,
            BootFirmwareWithDefault,
            AutoUpdateDefaultIfNeeded,
            AutoUpdateForceDefault,

            // Names the server's controller file service uses.
            Boot = BootFirmware,
            BootWithDefault = BootFirmwareWithDefault,
            Update = AutoUpdateDefaultIfNeeded,
            ForceDefault = AutoUpdateForceDefault,

            // Names the controller server (015) uses: its firmware manager starts an upload session for the two auto updates, the session's follow-up boots with or without defaults, the file handler sends the boot to the controller
            RequestFirmware = AutoUpdateDefaultIfNeeded,
            ResendFirmware = AutoUpdateForceDefault,
            ForceExisting = AutoUpdateForceDefault,
            Commit = BootFirmware,
            CommitExisting = BootFirmwareWithDefault,
            UPDATE_RUNTIME = BootFirmware,
            UPDATE_ALL = BootFirmwareWithDefault,
            CANCEL = CancelUpdate
	}
}
