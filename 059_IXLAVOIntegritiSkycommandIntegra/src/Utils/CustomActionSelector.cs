/*
 * Narrows the Web API action map to actions whose controllers are defined in this server's own
 * assembly. The versioning selector builds the full map first, and any action from another loaded
 * assembly is then dropped.
 */
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http.Controllers;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils
{
    public class CustomActionSelector: Microsoft.Web.Http.Controllers.ApiVersionActionSelector
    {
        public CustomActionSelector() : base()
        {
        }

        public override System.Linq.ILookup<string, HttpActionDescriptor> GetActionMapping(HttpControllerDescriptor controllerDescriptor)
        {
            var mapping = base.GetActionMapping(controllerDescriptor);
            // Flattens the lookup groups into one list so that actions can be removed one at a
            // time.
            var actions = System.Linq.Enumerable.ToList(System.Linq.Enumerable.SelectMany(mapping, x => x));
            Assembly thisAssembly = this.GetType().Assembly;

            // Iterates a copy, because removing from the list while enumerating it directly would
            // throw.
            foreach (var action in actions.ToList())
            {
                if (action.ControllerDescriptor.ControllerType.Assembly != thisAssembly)
                    actions.Remove(action);
            }

            // Regroups the surviving actions by ActionName; if none remain, the lookup is empty.
            return actions.ToLookup(x => x.ActionName, x => x);
        }
    }
}
