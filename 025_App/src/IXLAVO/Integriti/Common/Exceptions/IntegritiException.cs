using System;

namespace IXLAVO.Integriti.Common.Exceptions
{
    /// <summary>
    /// An error the server reports back to the caller with a message for the operator.
    /// </summary>
    [Serializable]
    public class IntegritiException : Exception
    {
        public IntegritiException(string message) : base(message)
        {
        }
    }
}
