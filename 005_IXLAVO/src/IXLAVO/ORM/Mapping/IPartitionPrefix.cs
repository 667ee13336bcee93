/*
 * Contract exposing one read-only string property, named GetPrefix.
 */
namespace IXLAVO.ORM.Mapping
{
    public interface IPartitionPrefix
    {
        string GetPrefix { get; }
    }
}
