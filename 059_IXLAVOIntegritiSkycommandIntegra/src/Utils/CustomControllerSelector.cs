/*
 * Restricts the versioned controller map to controllers defined in this server's assembly. It
 * takes the dictionary built by ApiVersionControllerSelector and removes each entry whose
 * controller comes from another loaded assembly. A group of same-named controllers is removed only
 * if none of its members belongs here.
 */
using Microsoft.Web.Http.Controllers;
using Microsoft.Web.Http.Dispatcher;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils
{
    public class CustomControllerSelector : ApiVersionControllerSelector
    {
        /// <summary>
        /// Versioning options are read from the configuration, so API versioning must be set up on
        /// it before this selector is built.
        /// </summary>
        public CustomControllerSelector(HttpConfiguration configuration)
            : base(configuration, configuration.GetApiVersioningOptions())
        {
        }

        public override IDictionary<string, HttpControllerDescriptor> GetControllerMapping()
        {
            var mapping = base.GetControllerMapping();
            var thisAssembly = this.GetType().Assembly;

            // Keys are copied first because entries are removed from the same dictionary inside
            // the loop.
            foreach (var key in mapping.Keys.ToList())
            {
                var desc = mapping[key];
                if (desc is HttpControllerDescriptorGroup group)
                {
                    // A group with even one local member is kept whole, including any members from
                    // other assemblies.
                    if (group.All(x => x.ControllerType.Assembly != thisAssembly))
                        mapping.Remove(key);
                }
                else if (desc.ControllerType.Assembly != thisAssembly)
                {
                    mapping.Remove(key);
                }
            }

            return mapping;
        }
    }
}
