/*
 * Maps the Salto controller type onto the shared third-party controller record, tagged with its
 * type identifier, display names and a required integration identifier; Type returns the same
 * value as the TypeId attribute.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    [Serializable]
    [TypeId(ControllerType.SaltoController)]
    [EntityDisplayName("Salto Controller", "Salto Controllers")]
    [RequiredIntegration("{B12BE334-4322-4D14-B379-24CB980CEC9A}")]
    [Union]
    public class SaltoController : ThirdPartyController
    {
        public SaltoController() 
        {
        }

        public SaltoController(int id) : base(id)
        {
        }

        protected override ControllerType Type => ControllerType.SaltoController;
    }
}
