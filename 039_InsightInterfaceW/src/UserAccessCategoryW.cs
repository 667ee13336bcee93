/*
 * A two-valued category: UserAccepted is 0 and UserAccessed is 1.
 */
namespace InsightInterfaceW
{
    public enum UserAccessCategoryW
    {
        UserAccepted,
        UserAccessed
    }
}
