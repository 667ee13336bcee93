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
            ForceDefault = AutoUpdateForceDefault
	}
}
