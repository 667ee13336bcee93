/*
 * Visitor over change tokens, with one method per token kind, each returning an object.
 */
using IXLAVO.Util;

namespace IXLAVO.ORM.Entity.Changes
{
    public interface IChangeTokenVisitor
    {
        object VisitEntityChange(EntityChange change);
        object VisitEntityDelete(EntityDelete delete);
        object VisitReferenceChange(ReferenceChange refChange);
        object VisitCollectionChange(CollectionChange collectionChange);
    }
}
