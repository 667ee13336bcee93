using System.Numerics;
using System.Security.Cryptography;

namespace IXLAVO.Util
{
    public struct DHParameters
    {
        /// <summary>
        /// All three values are held as raw byte arrays.
        /// </summary>
        public byte[] Prime, Generator, PrivateKey; // p: prime, g: generator, x: secret factor
    }
}
