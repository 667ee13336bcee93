using System;
using System.Collections.Generic;
using System.Net;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    /// <summary>
    /// HardwareChanged delivers list deltas, so clients keep their copy of GetSystemHardware
    /// current without reloading it.
    /// </summary>
    public interface IHardwareServices : IRPCInterface
    {
        event EventHandler<ListDataChangedEventArgs<HardwareInfo>> HardwareChanged;

        List<HardwareInfo> GetSystemHardware(int partitionID);
        /// <summary>
        /// hardwareId is typed object because hardware id types vary between kinds of hardware.
        /// </summary>
        void SetSite(int keywordId, object hardwareId);

        IPAddress GetHardwareItemIPAddress(HardwareInfoID id);

        IControllerDiscoveryContext CreateControllerDiscovery();

        /// <summary>
        /// Builds the operation message from the id; the overload below takes a message the caller
        /// has already built.
        /// </summary>
        void SendControllerCommand(HardwareInfoID hwId, ControllerOperationMessage.Operation operation);

        void SendControllerCommand(ControllerOperationMessage msg);

        /// <summary>
        /// Moves the controller review pointer as the message describes.
        /// </summary>
        void MoveReviewPointer(ReviewPointerManipulationMessage message);

        /// <summary>
        /// This will take in an array of IDs for either a door or an I/O on a controller or unibus module.
        /// It will then use the controller and the ID to set the names to the controllers.
        /// </summary>
        /// <param name="ids">An array of IDs that belong to doors or I/Os.</param>
        void SetInputAndAuxiliaryNamesToDefaults(long[] ids);
    }
}
