/*
 * Looks up the forced doors of the current server, then for each one updates its Secure flag,
 * saves it and queues a review record that describes the door. All of this happens inside one
 * session. The second method opens its own session only to make sure the controller id pool is
 * stocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        private void ReviewDoors()
        {
            // Without a data model there is no server identity to filter on, so the method does
            // nothing.
            if (this.DataModel == null)
                return;
            using (ISession session = this.CreateSession())
            {
                string serverFilter = session.ToDialect().BuildServerFilter(this.DataModel.ServerIdentity.ServerId, this.DataModel.ServerIdentity.ServerGuid);
                // The server filter runs inside the query, while the ForcedDoor test is applied in
                // memory to the rows it returns.
                IEnumerator<Door> enumerator = session.CreateQuery<Door>().Where(QueryCondition.Raw(serverFilter)).Execute().Where(t => t.ForcedDoor).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        Door current = enumerator.Current;
                        current.Secure = !current.ForcedDoor;
                        session.Save(current);
                        // The review is stamped with local time and the context's server id. Its
                        // text is formatted from the door's name, its local id and a translated
                        // state word.
                        Review review = new Review(DateTime.Now, this.context.ServerInfo.ServerId, ReviewBase.Transitions.UserAcknowledged, ReviewBase.Levels.Normal, string.Format(ResourceStrings.FromMilliseconds(17973), new object[3]
                        {
                            current.ToString(),
                            current.LocalId.ToString(),
                            current.ForcedDoor ? InstanceHolder0967.Translate(ResourceStrings.FromMilliseconds(18073)) : InstanceHolder0967.Translate(ResourceStrings.FromMilliseconds(18056))
                        }), null);
                        this.context.CurrentProvider.CreateAsync(review);
                    }
                }
                finally
                {
                    if (enumerator != null)
                        enumerator.Dispose();
                }
            }
        }

        public void RefreshReviews()
        {
            // The session exists only for the id-pool call and is disposed as soon as that call
            // returns.
            using (ISession session = this.CreateSession())
                ControllerIdAllocator.EnsureIdPool(session, 100, 100);
        }
    }
}
