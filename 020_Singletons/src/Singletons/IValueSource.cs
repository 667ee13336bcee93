/*
 * Defines a contract whose one method returns an IPermissionSummaryService on request.
 */
namespace Singletons
{
    public interface IValueSource
    {
        IPermissionSummaryService GetValue();
    }
}
