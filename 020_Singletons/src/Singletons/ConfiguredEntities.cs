using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// Base of the entity lists that SmartPhoneXmlService writes as XML (ConfiguredModules,
    /// ConfiguredGvars, ...): each is made from the entity list that GetEntities reads.
    /// </summary>
    public abstract class ConfiguredEntities
    {
        public List<object> Entities;

        protected ConfiguredEntities()
        {
            Entities = new List<object>();
        }

        protected ConfiguredEntities(List<object> entities)
        {
            Entities = entities;
        }
    }
}
