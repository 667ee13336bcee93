using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;

namespace IXLAVO.Integriti.WebInterface
{
    public static class CredentialService
    {
        /// <summary>
        /// The stored card of the same card type and number as the given one, or null.
        /// </summary>
        public static Card GetIntegratedCard(ISession session, Card card)
        {
            var typeId = card.CardType.ID;
            var number = card.CardNumber;
            return session.CreateLinqQuery<Card>().Where(c => c.CardType.ID == typeId && c.CardNumber == number).ToList().FirstOrDefault();
        }
    }
}
