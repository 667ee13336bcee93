using System;
using System.Security.Cryptography;

namespace Ixdalin.Vms.SDK.Internal
{
	/// <summary>
	/// Utility class that allows to proxy remote calls via .net remoting.
	/// </summary>
	internal class RemoteServiceProvider
	{
		/// <summary>
		/// Locks the key values access.
		/// </summary>
		private static readonly object SynchronizerObject = new object();

		/// <summary>
		/// Contains the key pair for asymmetric encryption
		/// </summary>
		private static readonly RSACryptoServiceProvider Rsa = new RSACryptoServiceProvider(1024);

		/// <summary>
		/// Locks the bouncer access.
		/// </summary>
		private static readonly object LockObject = new object();

		/// <summary>
		/// The key for the encryption/decryption
		/// </summary>
		private const string SdkKey = "<RSAKeyValue>SDK_PRIVATE_KEY_PLACEHOLDER</RSAKeyValue>";

		/// <summary>
		/// The bouncer object designed to initiate remote calls.
		/// </summary>
		private static IServiceBouncerService bouncer;

		/// <summary>
		/// The last URI set by the stub.
		/// </summary>
		private static string bouncerUri;

		/// <summary>
		/// Performs user authentication.
		/// </summary>
		/// <param name="remoteUri">The remote URI.</param>
		/// <param name="username">The username.</param>
		/// <param name="password">The password.</param>
		/// <returns>A value indicating whether authentication succeeded.</returns>
		public static bool Authenticate(string remoteUri, string username, string password)
		{
			// The authenticator comes from the bouncer, so it is the default value (null) when the
			// bouncer is disabled, and authentication then does not succeed.
			var authenticator = GetObject<ITicketBasedAuthentication>(remoteUri);
			if (authenticator == null)
			{
				return false;
			}

			var credentials = new SdkUserCredentials(username, password);

			// The server hands out an encrypted ticket; it is decrypted locally with the SDK key
			// and sent back with the credentials in one call.
			return authenticator.Authenticate(credentials, DecryptTicket(authenticator.GetTicket(), SdkKey));
		}

		/// <summary>
		/// Performs access check.
		/// </summary>
		/// <param name="remoteUri">The remote URI.</param>
		/// <returns>A value indicating whether session is authenticated.</returns>
		public static bool IsAuthenticatedSession(string remoteUri)
		{
			var authenticator = GetObject<ITicketBasedAuthentication>(remoteUri);
			return authenticator != null && authenticator.IsAuthenticatedSession;
		}

		/// <summary>
		/// Gets the object of the specified type from the Bouncer.
		/// </summary>
		/// <typeparam name="T">The requested object type.</typeparam>
		/// <param name="remoteUri">The remote URI.</param>
		/// <returns>The remote object.</returns>
		public static T GetObject<T>(string remoteUri)
		{
			lock (LockObject)
			{
				// The bouncer proxy is cached per URI and rebuilt only when the URI changes, so
				// callers alternating between servers create a new proxy each time.
				if (remoteUri != bouncerUri)
				{
					bouncerUri = remoteUri;
					// The bouncer endpoint is the given URI with "ServiceBouncerService.rem"
					// appended, so remoteUri must end with a separator.
					bouncer = (IServiceBouncerService)Activator.GetObject(typeof(IServiceBouncerService), bouncerUri + "ServiceBouncerService.rem");
				}

				if (bouncer.Enabled)
				{
					var type = typeof(T);
					// Services are requested by the simple type name only, so two interfaces with
					// the same name in different namespaces map to the same remote service.
					return (T)(object)bouncer.RequestService(type.Name);
				}

				return default(T);
			}
		}

		/// <summary>
		/// Decrypts the ticket using the private key.
		/// </summary>
		/// <param name="ticket">The ticket.</param>
		/// <param name="key">The cryptographic key.</param>
		/// <returns>Decrypted ticket.</returns>
		private static byte[] DecryptTicket(byte[] ticket, string key)
		{
			// Rsa is a shared static instance and its key is reloaded on every call; the lock
			// keeps loading and decrypting atomic across threads.
			lock (SynchronizerObject)
			{
				Rsa.FromXmlString(key);
				// True selects OAEP padding, which must match how the server encrypted the ticket.
				return Rsa.Decrypt(ticket, true);
			}
		}
	}
}
