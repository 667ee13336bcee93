using System;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Thrown where a caller passes a value the code was never meant to receive.
    /// </summary>
    public class CodingErrorException : Exception
    {
        public CodingErrorException(string message) : base(message) { }
    }
}
