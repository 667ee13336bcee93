/*
 * Bundles an XML request string with the identifier, entity, entity kind and request kind it was
 * built for, keeping the request text and the entity it concerns together in one object.
 */
using IXLAVO.Integriti.DbObjects;

namespace SaltoPlugin
{
    public class SaltoSHIPRequest
    {
        public SaltoSHIPRequest(string request, string saltoID, Entity entity, SaltoEntityType saltoEntityType, SaltoSHIPRequestType requestType)
        {
            XmlRequest = request;
            SaltoID = saltoID;
            IntegritiEntity = entity;
            SaltoEntityType = saltoEntityType;
            RequestType = requestType;
        }

        /// <summary>
        /// The setters are public, so any holder can replace these values after construction.
        /// </summary>
        public string XmlRequest { get; set; }
        public string SaltoID { get; set; }
        public Entity IntegritiEntity { get; set; }
        public SaltoEntityType SaltoEntityType { get; set; }
        public SaltoSHIPRequestType RequestType { get; set; }
    }
}
