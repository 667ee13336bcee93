namespace Ixdalin.Vms.SDK.Internal
{
	/// <summary>
	/// Interface for server address.
	/// </summary>
	internal interface IServerAddress
	{
		/// <summary>
		/// Gets the DNS name of the main system.
		/// </summary>
		/// <returns>The DNS name of the main system.</returns>
		string GetMainServerAddress();
	}
}
