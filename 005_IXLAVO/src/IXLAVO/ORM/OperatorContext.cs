using System;

namespace IXLAVO.ORM
{
    /// <summary>
    /// The operator a received message acts for: a name, the place it came from and the session.
    /// </summary>
    public class OperatorContext
    {
        public OperatorContext(string operatorName, string source, Guid sessionID)
        {
            OperatorName = operatorName;
            Source = source;
            SessionID = sessionID;
        }

        public string OperatorName { get; }
        public string Source { get; }
        public Guid SessionID { get; }
    }
}
