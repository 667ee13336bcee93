/*
 * Five request kinds; declaration order sets their integer values, Verify being 0.
 */
namespace SinePlugin
{
    public enum SineRequestType
    {
        Verify,
        Provision,
        Activate,
        Deprovision,
        Modify
    }
}
