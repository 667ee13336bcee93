/*
 * Declares storage operations: a typed lookup by any identifier, save, delete, and untyped query
 * creation.
 */
namespace IXLAVO.Integriti.Integration.Common.DTO
{
  public interface IAccessDataBase
  {
    T GetObject<T>(object Id);

    void Delete(object entity);

    void Save(object entity);

    object CreateQuery();
  }
}
