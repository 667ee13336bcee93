namespace IXLAVO.Integriti.DbObjects.Messages
{
	/// <summary>
	/// Members take implicit values from 0 in declared order, so insert new actions only at the
	/// end.
	/// </summary>
	public enum FileAction
	{
		None,
		UploadFile,
		InquireDrives,
		InquireFiles,
		RemoveFile,
		RenameFile,
		CreateFile,
		CancelFileUpload,
		TestFile,

		// Names the server's controller file service uses.
		GetControllerDrives = InquireDrives,
		ListControllerFiles = InquireFiles,
		DeleteControllerFile = RemoveFile,
		CreateControllerDirectory = CreateFile,
		TransferFile = UploadFile,

		// Names the controller server (015) uses; TestFile installs a stored firmware file. GetWriteStatus is the controller's answer to a file write request, before the data is sent
		GetWriteStatus = TestFile + 1,
		Upload = UploadFile,
		Write = UploadFile,
		Install = TestFile,
		SetFirmware = TestFile,
		List = InquireDrives,
		ReadDir = InquireFiles,
		Delete = RemoveFile,
		Move = RenameFile,
		Abort = CancelFileUpload
	}
}
