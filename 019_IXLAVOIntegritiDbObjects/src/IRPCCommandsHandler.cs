using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that can respond to and handle RPC commands sent by an <see cref="IXLAVO.Integriti.DbObjects.Driver"/> via a <see cref="IXLAVO.DriverFramework.DriverCommunicationsBase"/> invocation of `Send()`.
    /// </summary>
    public interface IRPCCommandsHandler
    {
        /// <summary>
        /// Executes a named, generic command sent by an external party.
        /// </summary>
        /// <param name="target">The ID of the sender of the command.</param>
        /// <param name="command">The command itself.</param>
        /// <param name="parameters">The plain-text arguments to the command.</param>
        /// <returns>The result to the command as returned by the invocation.</returns>
        string ExecuteGenericRPCCommand(Guid target, string command, string parameters);
    }
}
