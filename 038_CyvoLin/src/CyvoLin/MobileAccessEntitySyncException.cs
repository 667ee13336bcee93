/*
 * An exception carrying an ErrorType, a description and details. The details string also becomes
 * the base Exception.Message, and all three stay settable after construction.
 */
using IXLAVO.Integriti.DbObjects;
using System;

namespace CyvoLin
{
    public class MobileAccessEntitySyncException : Exception
    {
        public MobileAccessEntitySyncException(ErrorType type, string description, string details)
            :base(details)
        {
            Description = description;
            Details = details;
            ErrorType = type;
        }

        public string Description { get; set; }
        public string Details { get; set; }

        public ErrorType ErrorType { get; set; }
    }
}
