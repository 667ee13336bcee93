/*
 * Maps the Schindler PORT controller type onto the shared third-party controller record with its
 * type identifier and display names; unlike the Salto controller, it names no required
 * integration.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    [Serializable]
    [TypeId(ControllerType.SchindlerController)]
    [EntityDisplayName("Schindler PORT Controller", "Schindler PORT Controllers")]
    [Union]
    public class SchindlerController : ThirdPartyController
    {

        public SchindlerController() : base()
        {
        }

        public SchindlerController(int id) : base(id)
        {
        }

        protected override ControllerType Type => ControllerType.SchindlerController;
    }
}
