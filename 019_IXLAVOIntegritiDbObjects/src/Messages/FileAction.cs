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
		TestFile
	}
}
