/*
 * A server-side database manager that falls back to finding a server instance when the base lookup
 * yields no server actor, and reports status from the shared coordinator.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Holders
{
    public sealed class ActorCacheStore : Singletons.DatabaseManager
    {
        public ActorCacheStore(ORMConfiguration configuration)
            : base(configuration)
        {
            IsServerSide = true;
        }

        protected override Actor GetServerActor(ISession session)
        {
            var aq = base.GetServerActor(session);
            if (aq == null)
            {
                var e = ServerInstanceFinder.Find(this);
                // Without a server instance there is no actor to resolve, so null is returned
                // before Holder0252.Find is reached.
                if (e == null)
                {
                    return null;
                }
                aq = Holder0252.Find(e);
            }
            return aq;
        }

        public override string GetStatusText()
        {
            return ControllerCoordinator.Instance.StatusText;
        }
    }
}
