using System.Collections.Generic;
using EntityType = IXLAVO.Integriti.DbObjects.EntityType;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers
{
    /// <summary>
    /// Holds the entity types that the cloud client can control; the long poll watches these
    /// when the client asks for all of its entities.
    /// </summary>
    public class MyEntitiesController : ApiInfoController
    {
        public static readonly HashSet<EntityType> SupportedEntityTypes = new HashSet<EntityType>
        {
            EntityType.Door, EntityType.Area, EntityType.Input, EntityType.Aux, EntityType.NamedAction
        };
    }
}
