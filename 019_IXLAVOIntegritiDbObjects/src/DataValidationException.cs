using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Thrown when a record's values fail validation before saving (TimePeriodOverride, UserQualification).
    /// </summary>
    [Serializable]
    public class DataValidationException : Exception
    {
        public DataValidationException(string message) : base(message)
        {
        }
    }
}
