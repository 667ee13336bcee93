using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;

namespace App.Reporting
{
    internal static partial class PermissionQuery
    {
        /// <summary>
        /// The highest site at or below startAtId (searched level by level) where the operator may
        /// create an object of the type; the start site itself when there is none.
        /// </summary>
        internal static SiteKeyword GetHighestSiteWithCreatePermissions(ISession session, AclFilterBuilder permissions, Type type, long startAtId, object proposedID)
        {
            SiteKeyword start = session.GetObject<SiteKeyword>((int)startAtId);
            var queue = new Queue<SiteKeyword>();
            queue.Enqueue(start);
            while (queue.Any())
            {
                SiteKeyword item = queue.Dequeue();
                if (item == null)
                    continue;
                if (permissions.HasEntityPermission(item.ID, type, proposedID))
                    return item;
                foreach (SiteKeyword child in item.Children.OfType<SiteKeyword>())
                    queue.Enqueue(child);
            }
            return start;
        }

        /// <summary>
        /// The card of the system with the chosen card's type and number in the partition, or null
        /// when the partition holds none.
        /// </summary>
        internal static Card RetrieveMatchingCard(ISession session, Card chosenCard, int partitionId)
        {
            return session.CreateQuery<Card>()
                .Where(Filter.And(Filter.Equal(nameof(Card.CardType), chosenCard.CardType), Filter.Equal(nameof(Card.CardNumber), chosenCard.CardNumber)))
                .List()
                .FirstOrDefault(card => !IXLAVO.Integriti.Common.Util.IsObjectForAnotherPartition(card, partitionId));
        }
    }
}
