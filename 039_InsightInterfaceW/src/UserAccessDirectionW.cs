/*
 * A two-valued direction: AccessIn is 0 and AccessOut is 1.
 */
namespace InsightInterfaceW
{
    public enum UserAccessDirectionW
    {
        AccessIn,
        AccessOut
    };
}
