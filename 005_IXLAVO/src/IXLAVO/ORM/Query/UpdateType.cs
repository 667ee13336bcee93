/*
 * Update statement kinds. InsertNew is value 0, so default(UpdateType) is InsertNew, not Update.
 */
namespace IXLAVO.ORM.Query
{
public enum UpdateType
{
    InsertNew,
    InsertOrUpdate,
    Update,
    Delete
}
}
