/*
 * Declares a contract that yields text for a lift floor or for a named custom field of a provider,
 * and an entity-link value for a named field.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace Singletons
{
    public interface IEntityFieldFormatter
    {
        string GetLiftFloorText(LiftFloor liftFloor);
        string GetCustomFieldText(ICustomFieldProvidor customFieldProvider, string fieldName);
        EntityLinkCustomFieldValue GetEntityLinkValue(ICustomFieldProvidor customFieldProvider, string fieldName);
    }
}
