/*
 * Holds a list of SHIP requests together with the Integriti entity type they belong to.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;

namespace SaltoPlugin
{
    public class SaltoEntityChange
    {
        public List<SaltoSHIPRequest> Requests { get; set; }
        public EntityType IntegritiType { get; set; }
    }
}
