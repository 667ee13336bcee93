using IXLAVO.Integriti.DbObjects;

namespace App.Reporting
{
    public sealed partial class SupportDataService
    {
        /// <summary>Whether the card lies in a partition other than the site's.</summary>
        private static bool IsOtherPartitionCard(Card card, SiteKeyword site)
        {
            return IXLAVO.Integriti.Common.Util.IsObjectForAnotherPartition(card, site.PartitionID);
        }

        /// <summary>Whether the card lies in the partition of the other card's site.</summary>
        private static bool IsInSitePartition(Card card, Card other)
        {
            return !IXLAVO.Integriti.Common.Util.IsObjectForAnotherPartition(card, other.Site.PartitionID);
        }

        /// <summary>
        /// An unattributed card that is still in use: no user holds it and its state is an active
        /// one (Active, or a value from 1000 upward).
        /// </summary>
        private static bool HasActiveCredentialWithoutUser(Card card)
        {
            return card.User == null && (card.State == CredentialState.Active || (int)card.State >= 1000);
        }
    }
}
