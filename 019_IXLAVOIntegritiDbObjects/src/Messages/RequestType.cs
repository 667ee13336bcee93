/*
 * Lists the kinds of request that can be made on one or more objects, by value. None is 0, and
 * every later member counts up by one in declaration order.
 */
namespace IXLAVO.Integriti.DbObjects.Messages
{
	/// <summary>
	/// A type of request that is applicable to a single/multiple objects
	/// </summary>
	public enum RequestType
	{
		/// <summary>
		/// Values are implicit, so a member inserted anywhere but the end renumbers all those after
		/// it, for example RetrieveDetails from 1 to 2.
		/// </summary>
		None,
		RetrieveDetails,
		RetrieveAllDeatils,
		KnownPlugins,
		RefreshChildDevices,
		GoToPreset,
		InvokeCommand,
		RefreshDevice,
		IntercomCallCommand,
		IntercomDoorCommand,
		IntercomVolumeCommand,
		IntercomQueue,
		SimulateButtonPress,
		AdvancedIntercomCallCommand,
		ExportCCTVFootage,
		RestartPersistedConnection,
                StartUpdateExternalCredentialSession,
                KeepCredentialSessionAlive,
                GenerateExternalCredential,
                VerifyExternalCredential,
                SendExternalCredential,
                RemoveExternalCredential,
                PersistExternalCredentialUpdateSession,
		ResynchroniseEntities,
		TestEntityImport
	}
}
