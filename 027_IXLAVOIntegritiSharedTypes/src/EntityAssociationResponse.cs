/*
 * Returns an association together with the Added flag reported for it.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SharedTypes
{
    public class EntityAssociationResponse
    {
        public EntityAssociation Association { get; set; }
        public bool Added { get; set; }
    }
}
