/*
 * Objects that carry a settable DatabaseID and expose a partitioned identity.
 */
namespace IXLAVO.ORM
{
    public interface IDBPartitionedObject
    {
        long DatabaseID { get; set; }

        object GetPartitionedID();
    }
}
