/*
 * Describes one cloud credential card by its id, number, pool and state. The constructor fills
 * every property, and each property except Id carries an IRDisplayName label.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class CloudCredentialCardDetails
    {
        public CloudCredentialCardDetails(string id, string cardNumber, string poolId, CredentialState state)
        {
            this.Id = id;
            this.CardNumber = cardNumber;
            this.PoolId = poolId;
            this.State = state;
        }
        public string Id { get; set; }

        [IRDisplayName("Card Number")]
        public string CardNumber { get; set; }
        [IRDisplayName("Pool Id")]
        public string PoolId { get; set; }
        [IRDisplayName("Status")]
        public CredentialState State { get; set; }
    }
}
