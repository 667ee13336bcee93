/*
 * Supplies a system tick count as a 32-bit int.
 */
namespace IXLAVO.Util
{
    public interface IEnvironmentSystemTimeProvider
    {
        int Ticks();
    }
}
