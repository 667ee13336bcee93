using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The database link the actions run through, set by the program that hosts them: where their
    /// sessions come from, the operator they run as and the workstation they run on.
    /// </summary>
    public sealed class ApplicationDbConnection
    {
        private readonly Func<ISession> createSession;

        public ApplicationDbConnection(Func<ISession> createSession, Operator clientOperator, Guid clientStationID)
        {
            this.createSession = createSession;
            ClientOperator = clientOperator;
            ClientStationID = clientStationID;
        }

        public static ApplicationDbConnection Instance { get; set; }

        public Operator ClientOperator { get; }

        public Guid ClientStationID { get; }

        public ISession CreateSessionNoCache()
        {
            return createSession();
        }
    }
}
