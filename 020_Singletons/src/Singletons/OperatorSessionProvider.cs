namespace Singletons
{
    using IXLAVO.ORM;
    using IXLAVO.Integriti.DbObjects;

    /// <summary>
    /// A session provider that provides a decorated session that respects the operator's permissions.
    /// </summary>
    public class OperatorSessionProvider : ISessionProvider {
        /// <summary>
        /// Every session it hands out shares one filter builder and operator.
        /// </summary>
        private ISessionProvider sessionProvider;
        private Operator sessionOperator;
        private AclFilterBuilder filterBuilder;

        public OperatorSessionProvider(ISessionProvider provider, Operator oper, AclFilterBuilder tk) {
            sessionProvider = provider;
            sessionOperator = oper;
            filterBuilder = tk;
        }

        public ISession GetSession()
        {
            // Passing the shared filter builder means each new session skips loading permissions
            // again; if it is null, each session loads its own.
            return new OperatorSession(sessionProvider.GetSession(), sessionOperator, filterBuilder);
        }

        public IMessagingServices MessagingServices            
        {
            get { return  sessionProvider.MessagingServices; }
        }
    }
}
