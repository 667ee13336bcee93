using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.ServerCommon
{
    internal static class EntityIdExtensions
    {
        /// <summary>Whether the entity id (a natural key) names a controller.</summary>
        internal static bool IsController(this long entityId)
        {
            return NaturalKey.GetEntityType(entityId) == EntityType.Controller;
        }
    }
}
