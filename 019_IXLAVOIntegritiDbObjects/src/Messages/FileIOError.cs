namespace IXLAVO.Integriti.DbObjects.Messages
{
	/// <summary>
	/// Values run 0 to 32 in order; 100 starts a separate block, so add entries only at the end of
	/// the block they belong to.
	/// </summary>
	public enum FileIOError
	{
		None,
		InvalidController,
		InvalidFile,
		NotConnected,
		InvalidDrive,
		DriveNotReady,
		DeleteError,
		CreateError1,
		CreateError2,
		CreateError3,
		OpenError,
		SeekError,
		ReadError,
		ReadIncomplete,
		WriteError,
		WriteIncomplete,
		RenameError,
		TimestampError,
		DirectoryReadError,
		TooManyFiles,
		FileAbsent,
		CommandError,
		CommandFailed,
		FunctionInvalid,
		ModuleFirmwareIdle,
		ModuleFirmwareBusy,
		ModuleFirmwareFailed,
		ModuleEraseFailed,
		ModuleSaveFailed,
		ModuleVerifyFailed,
		ModuleRebootFailed,
		ModuleFileInvalid,
		ModuleNoSpace,
		/// <summary>
		/// Explicitly 100, so the following members are 101 to 108 regardless of how many codes
		/// precede it.
		/// </summary>
		CancelledDisconnected = 100,
		AsynchronousAcknowledge,
		Unspecified,
		UpdateNotPossible,
		UpdateNeedsDefault,
		FileNotFound,
		Timeout,
		FileNamesIdentical,
		FileIncompatible,

		// The controller file browser's name for no error.
		OperationSuccessful = None,

		// The file is already on the controller (the firmware session treats it as success)
		FileExists = FileIncompatible + 1,

		// Done, with a warning text the controller file browser shows as success
		SuccessWithWarning = FileExists + 1
	}
}
