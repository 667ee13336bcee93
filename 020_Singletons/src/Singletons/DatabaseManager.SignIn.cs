using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class DatabaseManager
    {
        /// <summary>
        /// Writes one review of the given transition and level, generated now by this server's actor
        /// (as the sign-in services record operators they create or re-type).
        /// </summary>
        public void CreateReviewWithLevel(ReviewBase.Transitions transition, ReviewBase.Levels level, string message)
        {
            using (ISession session = GetSession())
            {
                session.Save(new Review(DateTimeOffset.Now, ServerInstance?.Actor, transition, level, message));
            }
        }
    }
}
