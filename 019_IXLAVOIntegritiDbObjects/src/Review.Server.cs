using System;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class Actor
    {
        /// <summary>The management server as the source of the reviews it records itself.</summary>
        public static Actor ManagementServer { get; } = new ServerActor { Name = "Management Server" };
    }

    public partial class Review
    {
        /// <summary>
        /// A review the server records now on behalf of an actor (IntegrationBridge: an indirect
        /// controller command); without an actor the server itself stands as the actor.
        /// </summary>
        public Review(Actor server, Actor actor, ReviewBase.Transitions transition, ReviewBase.Levels level, string reviewMessage, ControllerBase controller = null)
            : this(DateTimeOffset.Now, actor ?? server, transition, level, reviewMessage, controller)
        {
        }
    }
}
