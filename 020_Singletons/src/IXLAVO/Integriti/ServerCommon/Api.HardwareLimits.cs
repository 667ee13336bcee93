using System.Linq;
using IXLAVO.Integriti.DbObjects;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon
{
    public partial class Api
    {
        /// <summary>
        /// Prepares the action for sending (as the other senders do before serialising it). The callers do not
        /// pin the call down further.
        /// </summary>
        private static void Action_SetAuth(Action action) => action.PrepareActionForUse();

        /// <summary>
        /// Notes the action being sent on the edge in the trace log. The callers do not pin the call down further.
        /// </summary>
        private void SubAction(Action action, ActionEdgeType edge) => LogTrace(action.GetActionDescription(edge));

        /// <summary>
        /// A new global entity is numbered only while its partition has a free number within the range the
        /// controllers address (MaxAddressSize).
        /// </summary>
        private bool CheckHardwareLimits(GlobalEntity entity)
        {
            if (entity.ID != 0) return true;
            var next = ControllerIdAllocator.FindAllocatedId(Session, (ushort)entity.PartitionOrControllerID, entity.GetType());
            return NaturalKey.GetSubkey(next) <= entity.MaxAddressSize;
        }

        /// <summary>
        /// An entity on a controller only while that controller is within the licensed number of controllers
        /// of its kind (LicenseManager2.CanOperateEntity). With no licence loaded nothing passes.
        /// </summary>
        private bool CheckHardwareLimits(ControllerEntity entity)
        {
            var licence = LicenseManager2.Instance;
            return licence != null && licence.CanOperateEntity(Session, NaturalKey.Create((ushort)entity.ControllerID, EntityType.Controller, 0));
        }

        /// <summary>
        /// A new controller only while fewer controllers of its kind (Integriti or third-party) are stored than
        /// the licence allows (the limits LicenseManager2.CanOperateEntity applies). With no licence loaded
        /// nothing passes.
        /// </summary>
        private bool CheckHardwareLimits(ControllerBase controller)
        {
            var licence = LicenseManager2.Instance;
            if (licence == null) return false;
            if (controller.ID != 0) return licence.CanOperateEntity(Session, NaturalKey.Create((ushort)controller.ID, EntityType.Controller, 0));
            bool integriti = controller.ControllerType == ControllerType.IntegritiController;
            int limit = integriti ? licence.Dimensions.ControllerLimit : licence.Dimensions.Feature44Count;
            int stored = Session.CreateQuery<ControllerBase>().List().Count(c => ControllerBase.IsControllerIntegritiController(c.ID) == integriti);
            return stored < limit;
        }
    }
}
