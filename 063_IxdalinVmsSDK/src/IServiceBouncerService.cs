namespace Ixdalin.Vms.SDK
{
	/// <summary>
	/// Interface for the ServiceBouncer object in RemoteServiceProvider.
	/// </summary>
	public interface IServiceBouncerService
	{
		/// <summary>
		/// Requests a MarshalByRefObject from the ServiceBouncerService.
		/// </summary>
		/// <param name="remoteName"></param>
		/// <returns></returns>
		System.MarshalByRefObject RequestService(string remoteName);

		/// <summary>
		/// Gets whether the bouncer is enabled or not.
		/// </summary>
		bool Enabled { get; }
	}
}
