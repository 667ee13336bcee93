using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Raised when an object's data fails its validation, for example before it is saved.
    /// </summary>
    public class DataValidationException : Exception
    {
        public DataValidationException(string message) : base(message)
        {
        }
    }
}
