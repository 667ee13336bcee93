namespace Singletons
{
    /// <summary>Call proxy: the display name (singular or plural) of an entity type.</summary>
    internal static partial class ControllerIdAllocator
    {
        internal static string GetEntityDisplayName(System.Type type, bool plural) => IXLAVO.Util.AttributeHelper.GetTypeName(type, plural);
    }

    /// <summary>Call proxy: formats an error message for the access checks.</summary>
    internal static class Builder
    {
        internal static string Err(string format, params object[] args) => string.Format(format, args);
    }
}

namespace Singletons
{
    internal static partial class ControllerIdAllocator
    {
        /// <summary>
        /// The first free id of an entity type on a controller: the lowest item number from 1 up that no stored entity
        /// of that type on that controller has (DbObjectXmlReader for a new entity, the lift sync for new cars and floors).
        /// </summary>
        internal static long FindAllocatedId(IXLAVO.ORM.ISession session, ushort controllerId, System.Type type)
        {
            var entityType = IXLAVO.Integriti.DbObjects.DBObjectTypeInfo.Get(type).EntityInfo.EntityType;
            var keyProperty = IXLAVO.ORM.Engine.ORMTypeInfo.Get(type).PrimaryKey.PropertyName;
            var used = new System.Collections.Generic.HashSet<uint>();
            var range = IXLAVO.ORM.Filter.Between(keyProperty, IXLAVO.Integriti.DbObjects.NaturalKey.Create(controllerId, entityType, 0u), IXLAVO.Integriti.DbObjects.NaturalKey.Create(controllerId, entityType, uint.MaxValue));
            foreach (IXLAVO.Integriti.DbObjects.Entity entity in session.CreateQuery(type, range, null).List())
                used.Add(IXLAVO.Integriti.DbObjects.NaturalKey.GetSubkey(entity.ID));
            uint number = 1;
            while (used.Contains(number))
                number++;
            return IXLAVO.Integriti.DbObjects.NaturalKey.Create(controllerId, entityType, number);
        }
    }
}
