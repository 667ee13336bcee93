using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ActionCommands
{
    /// <summary>Saves an entity the web client sends as JSON, in the same contract the entity API reads it out with.</summary>
    public static class DBObjectPersister
    {
        /// <summary>
        /// Writes the payload onto the stored entity of that type and id (a new entity when the id is empty) and saves it
        /// in the caller's session (the web session's operator session, so the operator is already in it).
        /// </summary>
        public static void PersistDBObject(Operator op, string entityType, Guid entityId, string payload, ISession session)
        {
            DBObjectTypeInfo typeInfo = DBObjectTypeInfo.Get(entityType);
            object entity = entityId == Guid.Empty
                ? Activator.CreateInstance(typeInfo.Type)
                : session.GetObject(typeInfo.Type, entityId);

            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.Converters.Add(new StringEnumConverter());
            settings.ContractResolver = new DbObjectContractResolver(true) { Session = session };
            JsonConvert.PopulateObject(payload, entity, settings);
            session.Save(entity);
        }
    }
}
