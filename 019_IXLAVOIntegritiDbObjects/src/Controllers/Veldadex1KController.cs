/*
 * Maps the Veldadex 1K controller type onto the shared third-party controller record with its type
 * identifier and display names; Type returns the same value as the TypeId attribute.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    [Serializable]
    [TypeId(ControllerType.Veldadex1KController)]
    [EntityDisplayName("Veldadex 1K Controller", "Veldadex 1K Controllers")]
    [Union]
    public class Veldadex1KController : ThirdPartyController
    {

        public Veldadex1KController() : base()
        {
        }

        public Veldadex1KController(int id) : base(id)
        {
        }

        protected override ControllerType Type => ControllerType.Veldadex1KController;
    }
}
