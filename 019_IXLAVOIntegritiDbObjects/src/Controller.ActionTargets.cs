// The controllers the integration server (030 IntegrationBridge) hands an action to.
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Controller
    {
        /// <summary>
        /// The controllers an action is for: the controller of the entity it acts on, or those of the
        /// members of a list entity (the entity rules the controller channel picks connections by).
        /// None for an action without such an entity.
        /// </summary>
        public static IEnumerable<ControllerBase> GetControllersForAction(Action action)
        {
            Entity entity = (action as EntityAction)?.Entity;
            if (entity is IControllerEntity controllerEntity)
                return new[] { controllerEntity.Controller };
            if (entity is IListEntity list)
                return list.Items.OfType<IControllerEntity>().Select(member => member.Controller).Distinct().ToList();
            return Enumerable.Empty<ControllerBase>();
        }
    }
}
