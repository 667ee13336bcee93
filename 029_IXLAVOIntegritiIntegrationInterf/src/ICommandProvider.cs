using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides custom commands for the plugin
    /// </summary>
    /// <remarks>
    /// Must be implemented by the plugin in order to provide PluginCommands heirarchy
    /// </remarks>
    public interface ICommandProvider : IPluginDescription
    {
        /// <summary>
        /// Returns all <c>PluginCommand</c>s available for the plugin
        /// </summary>
        /// <remarks>Each command shows up as a separate node in EntityPlugins subtree on the client</remarks>
        /// <returns>List of <c>PluginCommand</c>s</returns>
        List<PluginCommand> GetCommands(DeviceInfo device);
        /// <summary>
        /// Parse a command from the JSON string
        /// </summary>
        /// <param name="commandId">The id of the command to be parsed</param>
        /// <param name="serializedCommandData">Serialized command data</param>
        /// <returns>An object representing the command to be parsed</returns>
        object GetCommand(long commandId, string serializedCommandData);
        /// <summary>
        /// Invokes a command, defined by this plugin
        /// </summary>
        /// <param name="deviceInfo">Device on which the command is to be executed</param>
        /// <param name="commandId">Command Id that was specified in the <c>PluginCommand</c> during GetCommands method</param>
        /// <param name="serializedCommandData">Any type/structure to hold your invocation data, serialized using plugin's SerializePluginObject method</param>
        /// <returns></returns>
        bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData);
        /// <summary>
        /// For a give commandId, returns the type of the specialized editor that will be used to edit the command
        /// </summary>
        /// <param name="commandId">Command Id that was specified in the <c>PluginCommand</c> during GetCommands method</param>
        /// <returns>Type that implements <c>ICommandEditor</c></returns>
        Type RetrieveCommandEditorType(long commandId);
    }
}
