namespace Ixdalin.Vms.SDK.Internal
{
	/// <summary>
	/// Generic verification object interface which must be implemented for authentication purpose
	/// </summary>
	internal interface ISdkAuthentication
	{
		/// <summary>
		/// Gets a value indicating whether the session has been authenticated.
		/// </summary>
		bool IsAuthenticatedSession { get; }

		/// <summary>
		/// Starts the authentication to the local system. 
		/// </summary>
		/// <param name="userName">Normative username</param>
		/// <param name="password">Password as string type</param>
		/// <param name="ticket">The ticket provided encrypted from the object which is been instantiated</param>
		/// <returns>Indicate success</returns>
		bool AuthenticateLocally(string userName, string password, byte[] ticket);

		/// <summary>
		/// Starts the authentication to the remote server. 
		/// </summary>
		/// <param name="userName">Normative username</param>
		/// <param name="password">Password as string type</param>
		/// <param name="ticket">The ticket provided encrypted from the object which is been instantiated</param>
		/// <returns>Indicate success</returns>
		bool Authenticate(string userName, string password, byte[] ticket);

		/// <summary>
		/// Provides the encrypted ticket.
		/// </summary>
		/// <returns>Encrypted ticket as byte[]ess</returns>
		byte[] GetTicket();
	}
}
