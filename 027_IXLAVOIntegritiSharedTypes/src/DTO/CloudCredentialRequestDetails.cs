/*
 * Gathers the inputs for a cloud credential request as settable properties with no constructor.
 * Any field left unset keeps its default: null strings, zero Partition and an empty Guid.
 */
using System;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class CloudCredentialRequestDetails
    {
        public Guid CommunicationHandlerId { get; set; }
        public string UserAddress { get; set; }
        public int Partition { get; set; }
        public string UserGivenName { get; set; }
        public string UserSurname { get; set; }
        public string EmailAddress { get; set; }
        public string PoolId { get; set; }
        public string CardNumber { get; set; }
        public string Language { get; set; }
    }
}
