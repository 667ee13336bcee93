using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    internal static partial class ControllerIdAllocator
    {
        /// <summary>Controller numbers are 15 bits (ControllerBase.SetControllerTypeInID).</summary>
        private const int ControllerNumberLimit = 0x7FFF;

        /// <summary>
        /// Makes sure the controller number pools can take the controllers about to be added: Integriti
        /// controllers (no third-party bit) and third-party controllers each have 15 bits of numbers.
        /// </summary>
        internal static void EnsureIdPool(ISession session, int integritiControllers, int thirdPartyControllers)
        {
            var ids = session.CreateQuery<ControllerBase>().List().Select(c => c.ID).ToList();
            if (ids.Count(id => !IsThirdPartyId(id)) + integritiControllers > ControllerNumberLimit
                || ids.Count(IsThirdPartyId) + thirdPartyControllers > ControllerNumberLimit)
            {
                throw new InvalidOperationException("No free controller ids");
            }
        }

        /// <summary>
        /// A new controller of the type with the lowest number not used by a stored controller of the same
        /// pool (Integriti or third-party).
        /// </summary>
        internal static ControllerBase GetController(ISession session, Guid machineId, ControllerType type)
        {
            return ControllerBase.GetNewController(type, AllocateControllerId(session, machineId, type));
        }

        /// <summary>
        /// The lowest controller number not used by a stored controller of the type's pool (Integriti or
        /// third-party); the Api numbers a new controller with it.
        /// </summary>
        internal static int AllocateControllerId(ISession session, Guid machineId, ControllerType type)
        {
            bool thirdParty = IsThirdPartyId(ControllerBase.SetControllerTypeInID(0, type));
            var used = session.CreateQuery<ControllerBase>().List().Where(c => IsThirdPartyId(c.ID) == thirdParty).Select(c => c.ID & ControllerNumberLimit).ToList();
            int number = 1;
            while (used.Contains(number))
                number++;
            return number;
        }

        internal static bool IsThirdPartyId(int controllerId) => (controllerId & 0x8000) != 0;
    }
}
