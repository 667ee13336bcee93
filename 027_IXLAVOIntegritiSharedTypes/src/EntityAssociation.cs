/*
 * Pairs a parent and a child typed identifier to describe one association.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SharedTypes
{
    public class EntityAssociation
    {
        public TypedIdentifier ParentId { get; set; }
        public TypedIdentifier ChildId { get; set; }
    }
}
