/*
 * Wraps an AES provider set up for 256-bit keys, 128-bit blocks, CBC mode and zero padding, and
 * hands out a fresh encryptor or decryptor per message. Every instance starts from the shared
 * static key and IV. Setting Key or InitialisationVector rebuilds the provider, so later
 * transforms use the new values. Both ends must use the same key and IV for frames to decrypt.
 */
using System;
using System.Security.Cryptography;

namespace IXLAVO.RPC
{
	/// <summary>
	/// A CryptoServicesProvider for establishing and managing secure communications for the RPC serializer.
    /// This class utilises a Rijndael (AES) encryption algorithm.
	/// </summary>
	public class RPCCryptoServicesProvider : IDisposable
    {
		#region Members

		private System.Security.Cryptography.AesCryptoServiceProvider m_rpcCryptoServicesProvider;
		/// <summary>
		/// 16 bytes is the AES block size and also the required IV length.
		/// </summary>
		private const int						m_blockSizeBytes = 16;

		/// <summary>
		/// 32 bytes matches the 256-bit KeySize set in Initialise.
		/// </summary>
		public const int						KeyLength = 32;

		public byte[]							m_key;
		public byte[]							m_initialisationVector;

		/// <summary>
		/// Static and shared, so every new instance starts out referencing these same arrays.
		/// </summary>
		private static byte[]					m_defaultInitialisationVector = new byte[m_blockSizeBytes];	// placeholder: supply the shared initialisation vector
		private static byte[]					m_defaultKey = new byte[KeyLength];							// placeholder: supply the shared key

		#endregion

		#region ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="RPCCryptoServicesProvider"/> class.
		/// </summary>
        public RPCCryptoServicesProvider()
        {
			// Both are assigned before Initialise because it reads both.
			m_key								  = m_defaultKey;
			m_initialisationVector				  = m_defaultInitialisationVector;

			Initialise();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the symmetric key used for encrypting and decrypting traffic
		/// </summary>
		public byte[]				Key
		{
			get { return m_key; }
			set
			{
				m_key = value;
				// Rebuilds the whole provider; a key that is not 32 bytes makes the AES Key setter
				// throw.
				Initialise();
			}
		}

		/// <summary>
		/// Gets or sets the initialisation vector to be used when encrypting and decrypting traffic
		/// </summary>
		public byte[]				InitialisationVector
		{
			get { return m_initialisationVector; }
			set
			{
				m_initialisationVector = value;
				// The value must be 16 bytes, one block, or the AES IV setter throws.
				Initialise();
			}
		}

		#endregion

		#region Implementation

		private void Initialise()
		{
			// Key and IV are set after KeySize and BlockSize, so their lengths are checked against
			// 256 and 128 bits.
			m_rpcCryptoServicesProvider = new System.Security.Cryptography.AesCryptoServiceProvider
			{
				BlockSize = 128,
				KeySize = 256,
				Key = Key,
				IV = InitialisationVector,
				Mode = CipherMode.CBC,
				Padding = PaddingMode.Zeros
			};
		}

		#endregion

		#region Public Implementation

		/// <summary>
		/// Disposes the underlying AES provider
		/// </summary>
		public void Dispose()
		{
			// Disposes only the provider built by the most recent Initialise.
			m_rpcCryptoServicesProvider.Dispose();
        }

		/// <summary>
		/// Creates an ICryptoTransform symmetric encrypter using the configured Aes provider.
		/// </summary>
		/// <returns>An ICryptoTransform symmetric encrypter</returns>
		public ICryptoTransform CreateEncrypter()
        {
            // Each call returns a new transform that starts from the configured IV.
            return m_rpcCryptoServicesProvider.CreateEncryptor();
        }

		/// <summary>
		/// Creates an ICryptoTransform symmetric decrypter using the configured Aes provider.
		/// </summary>
		/// <returns>An ICryptoTransform symmetric decrypter</returns>
		public ICryptoTransform CreateDecrypter()
		{
			return m_rpcCryptoServicesProvider.CreateDecryptor();
		}

		#endregion
	}
}
