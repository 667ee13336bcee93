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
		TransferFile = UploadFile
	}
}
