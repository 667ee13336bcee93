/*
 * Contract to remove an ID by entity type and test whether none remain.
 */
namespace SaltoPlugin
{
    public interface IComplexSaltoEntityID
    {
        void RemoveID(SaltoEntityType type);
        bool HasNoID();
    }
}
