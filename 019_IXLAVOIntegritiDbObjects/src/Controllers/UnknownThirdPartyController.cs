/*
 * Stands for a third-party controller whose type is not recognised, with no display names or
 * serializable marking. It can be built with or without an ID, but its save validation always
 * throws.
 */
using System;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    [TypeId(ControllerType.UnknownThirdPartyController)]

    [Union]
    public class UnknownThirdPartyController : ThirdPartyController
    {
        public UnknownThirdPartyController() 
        {
        }

        public UnknownThirdPartyController(int id) : base(id)
        {
        }

        protected override ControllerType Type => ControllerType.UnknownThirdPartyController;

        /// <summary>
        /// Throws on every call, so any save that runs this validation fails with this message.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            throw new Exception("Unknown Third Party Controllers cannot be saved to the database.");
        }
    }
}
