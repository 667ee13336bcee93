/*
 * Bundles the result of a directory schema query: user attribute names, groups and organisational
 * units as ActiveDirectoryEntryDetails, and the domain name. The constructor stores each sequence
 * reference as passed, without copying or enumerating it.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class ActiveDirectorySchemaDetails
    {
        public ActiveDirectorySchemaDetails(
            IEnumerable<string> userAttributes,
            IEnumerable<ActiveDirectoryEntryDetails> groups,
            IEnumerable<ActiveDirectoryEntryDetails> organisationalUnits,
            string domainName)
        {
            UserAttributes = userAttributes;
            Groups = groups;
            OrganisationalUnits = organisationalUnits;
            DomainName = domainName;
        }

        public IEnumerable<string> UserAttributes { get; set; }
        public IEnumerable<ActiveDirectoryEntryDetails> Groups { get; set; }
        public IEnumerable<ActiveDirectoryEntryDetails> OrganisationalUnits { get; set; }
        public string DomainName { get; set; }
    }
}
