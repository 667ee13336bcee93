/*
 * State record for third-party controllers that shares ControllerStateBase's storage and narrows
 * its Controller property to ThirdPartyController.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    [Serializable]
    [TypeId(ControllerStateBase.ControllerStateType.ThirdPartyControllerState)]
    [EntityDisplayName("Third Party Controller State", "Third Party Controller States")]
    [Union]
    public class ThirdPartyControllerState : ControllerStateBase
    {

        public ThirdPartyControllerState() : base()
        {
        }

        public ThirdPartyControllerState(ThirdPartyController c) : base(c)
        {
        }

        /// <summary>
        /// The getter casts with as, so it returns null when the stored controller is some other
        /// controller type; the setter writes straight through to the base property.
        /// </summary>
        public new ThirdPartyController Controller { get => base.Controller as ThirdPartyController; set => base.Controller = value; }
    }
}
