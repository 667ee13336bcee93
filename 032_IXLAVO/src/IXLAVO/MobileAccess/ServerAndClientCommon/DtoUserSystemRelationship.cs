/*
 * How a user is linked to a customer system: via company, individually or via tech support, valued
 * 0 to 2 by order.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    /// <summary>
    /// Enumerates the possible types of user-to-system relationships
    /// that may exist within the Mobile-Access.
    /// Phase II may add "by application" and/or "by role".
    /// </summary>
    public enum DtoUserSystemRelationship
    {
        byCompany,
        byIndividual,
        byTechsupport
    }
}
