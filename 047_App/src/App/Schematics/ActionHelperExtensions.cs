using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;

namespace App.Schematics
{
    /// <summary>
    /// Members the action helpers use on shared types that declare them nowhere.
    /// </summary>
    public static class ActionHelperExtensions
    {
        extension(Alert alert)
        {
            /// <summary>True while an operator holds the alert.</summary>
            public bool Claimed => alert.State == Alert.AlertStates.Claimed;
        }

        /// <summary>The type and key that name the object to the server.</summary>
        public static TypedIdentifier Identifier(this DBObject item) => new TypedIdentifier(item);

        public static bool IsA(this Entity entity, EntityType type) => entity.Type == type;

        /// <summary>The key the object is stored under.</summary>
        public static object GetEntityIdentity(this IPermissionableObject item) => ORMUtilities.GetEntityIdentity(item);

        /// <summary>
        /// Saves the changed objects: as one transaction on the server when asOneTransaction is
        /// set (none is saved if one fails), else one at a time.
        /// </summary>
        public static void SaveObjects(this global::Singletons.DbObjectGetter dataServices, IEnumerable<DBObject> objects, bool asOneTransaction)
        {
            if (!asOneTransaction)
            {
                foreach (var item in objects.ToList())
                    dataServices.SaveEntity(item);
                return;
            }
            var tokens = new List<IXLAVO.ORM.Entity.Changes.ChangeToken>();
            var managers = new Dictionary<object, IXLAVO.ORM.Entity.Changes.ISurrogateIdentityManager>();
            var changed = new List<DBObject>();
            foreach (var item in objects)
            {
                var token = ORMUtilities.GetEntityChanges(item, out var manager);
                if (!token.HasChanges)
                    continue;
                tokens.Add(token);
                managers[ORMUtilities.GetEntityIdentity(item)] = manager;
                changed.Add(item);
            }
            if (tokens.Count == 0)
                return;
            foreach (var pair in ClientContext.ClientSession.Services.DataServices.Save(tokens))
            {
                if (pair.ParentIdentity != null && managers.TryGetValue(pair.ParentIdentity, out var manager))
                    manager.FixupSurrogateIdentities(pair.Surrogates);
            }
            foreach (var item in changed)
                ORMUtilities.AcceptEntityChanges(item);
        }

        /// <summary>Every stored object of the given type.</summary>
        public static IEnumerable<object> GetModelsOfType(this global::Singletons.DbObjectGetter dataServices, Type type)
            => dataServices.CreateQuery(type).List().Cast<object>();

        extension(UnibusModule module)
        {
            /// <summary>The module kind by the bus type it reports: door, reader or 8-aux expander.</summary>
            public UnibusModuleType UMType => module.UnibusType switch
            {
                UnibusType.Door => UnibusModuleType.UM1008,
                UnibusType.Reader => UnibusModuleType.UM1008Reader,
                UnibusType.Aux8 => UnibusModuleType.UMIO8,
                _ => UnibusModuleType.None
            };
        }

        extension(EvidenceType)
        {
            /// <summary>A file of any kind the operator adds by hand.</summary>
            public static EvidenceType Misc => EvidenceType.Binary;
        }

        extension(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.ExportCommand)
        {
            /// <summary>What an alert's footage can be exported as when the plug-in does not say.</summary>
            public static IXLAVO.Integriti.Integration.Interface.InterfaceTypes.ExportCommand VideoClipsFromAlert => IXLAVO.Integriti.Integration.Interface.InterfaceTypes.ExportCommand.ExportVideo;
        }
    }

    /// <summary>Unibus module kinds that carry lock outputs.</summary>
    public enum UnibusModuleType
    {
        None,
        UM1008,
        UM1008Reader,
        UMIO8
    }
}
