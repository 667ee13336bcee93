namespace Ixdalin.Vms.SDK.Internal
{
	/// <summary>
	/// Generic verification object interface which must be implemented for authentication purpose
	/// </summary>
	internal interface ITicketBasedAuthentication
	{
		/// <summary>
		/// Provides the encrypted ticket.
		/// </summary>
		/// <returns>Encrypted ticket as byte[]ess</returns>
		byte[] GetTicket();

		/// <summary>
		/// Starts the authentication. 
		/// </summary>
		/// <param name="credentials">The user credentials.</param>
		/// <param name="ticket">The ticket provided encrypted from the object which is been instantiated</param>
		/// <returns>Indicate success</returns>
		bool Authenticate(SdkUserCredentials credentials, byte[] ticket);

		/// <summary>
		/// Gets a value indicating whether the session has been authenticated.
		/// </summary>
		bool IsAuthenticatedSession { get; }
	}
}
