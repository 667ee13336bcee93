using System;
using System.Security.Cryptography;

namespace IXLAVO.Util
{
	/// <summary>
	/// An empty wrapper around the <see cref="EasyCrypto"/> class, kept for compatibility.
	/// </summary>
	[Obsolete("This class used to exist to workaround BouncyCastle FIPS library issues. The BouncyCastle FIPS library has been removed, so the base EasyCrypto class can be safely used again. "
		+ "EasyCryptoNoFips class is now an empty wrapper around the EasyCrypto class.")]
	public class EasyCryptoNoFips : EasyCrypto
	{
	
	}
}
