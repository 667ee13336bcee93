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
