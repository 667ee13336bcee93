/*
 * Lets a type that is both an IDeviceViewer and an IDeviceConnection list custom commands and
 * invoke one by Int64 id.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.Interface
{
    public interface ISupportCustomViewerCommands : IDeviceViewer, IDeviceConnection
    {
        List<CustomViewerCommand> GetCustomViewerCommands();
        Boolean InvokeCustomViewerCommand(Int64 commandId, Object commandData);
    }
}
