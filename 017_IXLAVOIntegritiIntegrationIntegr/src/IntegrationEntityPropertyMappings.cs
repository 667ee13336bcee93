/*
 * Groups the column-to-value mappings for one entity, identified by its TypeName and optionally by
 * a ThirdPartyID.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class IntegrationEntityPropertyMappings
    {
        public IntegrationEntityPropertyMappings()
        {
            // Mappings starts empty so that callers can add to it without a null check.
            Mappings = new List<IntegrationColumnToValueMapping>();
        }

        public string ThirdPartyID { get; set; }

        public string TypeName { get; set; }
        public List<IntegrationColumnToValueMapping> Mappings { get; set; }
    }
}
