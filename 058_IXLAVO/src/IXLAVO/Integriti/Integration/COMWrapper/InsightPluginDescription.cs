using IXLAVO.Integriti.Integration.COMWrapper.Connection;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.LegacyData.Attributes;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.COMWrapper
{
    /// <summary>
    /// The Container for plugin nesting and executions.
    /// </summary>
    public partial class InsightPluginDescription : IPluginDescription, IHasChildDevices, ICommandProvider
    {
        /// <inheritdoc cref="IXLAVO.Integriti.Integration.Interface.IPluginDescription.PluginId" />
        public Guid PluginId { get; set; }
        /// <inheritdoc cref="IXLAVO.Integriti.Integration.Interface.IPluginDescription.PluginName" />

        public string PluginName { get; set; }
        /// <summary>
        /// Constructor for plugin container
        /// </summary>
        /// <param name="pluginId">Id from INSIGHT api and pairing to interface Id. </param>
        public InsightPluginDescription(Guid pluginId)
        {
            this.PluginId = pluginId;
        }

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, InsightPluginDescription> sPlugins =
            new System.Collections.Concurrent.ConcurrentDictionary<Guid, InsightPluginDescription>();

        /// <summary>
        /// The one description of the plugin with this id, made on first request.
        /// </summary>
        public static InsightPluginDescription RetrievePluginByGuid(Guid pluginId)
        {
            return sPlugins.GetOrAdd(pluginId, id => new InsightPluginDescription(id));
        }

        /// <inheritdoc cref="IPluginDescription.Unload()" />
        public void Unload()
       {
            long pluginHandle;
            // The COM handle is looked up by PluginId. A plugin with no registered handle is
            // skipped silently and nothing is closed.
            if (InsightConnection.Handles().TryGetValue(this.PluginId, out pluginHandle) == true)
            { InsightManager.Instance.Execute(connection => { connection.UnloadPlugin(pluginHandle); }); }
        }

        /// <inheritdoc cref="IPluginDescription.Initialize(IHostInterface)" />
        public void Initialize(IHostInterface hostInterface)
        {
        }

        /// <inheritdoc cref="IPluginDescription.RefreshChildDevices(DeviceInfo)" />
        public List<Interface.InterfaceTypes.DeviceInfo> RefreshChildDevices(Interface.InterfaceTypes.DeviceInfo parentInfo)
        {
            long pluginHandle;
            var deviceInfos = new List<Interface.InterfaceTypes.DeviceInfo>();
            if (InsightConnection.Handles().TryGetValue(this.PluginId, out pluginHandle) == true)
            {
                // A blocking Execute, so deviceInfos is fully filled on the worker before it is
                // returned. A missing handle, a null plugin or a failed query all yield an empty
                // list.
                InsightManager.Instance.Execute(connection =>
                {
                    var description = connection.RetrievePlugin(pluginHandle);
                    if(description == null)
                    { return; }
                    InsightCCTVWrapperLib.CameraUDTs cameraUdts = null;
                    // The parent is converted to its UDT form because queryCameras takes it, and
                    // the camera collection, by ref.
                    var deviceInfo = COMConverter.CreateDeviceInfo(parentInfo);
                    if(!description.queryCameras(ref deviceInfo, ref cameraUdts))
                    { return; }
                    for (int i = 0; i < cameraUdts.Count; i++)
                    {
                        try
                        {
                            // Each entry is a native pointer copied into a managed CCameraUDT. An
                            // entry that fails to marshal or convert is dropped, and the rest are
                            // still returned.
                            var iCamera = (InsightCCTVWrapperLib.CCameraUDT)System.Runtime.InteropServices.Marshal.PtrToStructure(cameraUdts[i], typeof(InsightCCTVWrapperLib.CCameraUDT));
                            
                            var deviceChildInfo = new Interface.InterfaceTypes.DeviceInfo();
                            deviceChildInfo.Name = iCamera.cameraName;
                            deviceChildInfo.Id = (long)iCamera.ordinalNumber;
                            // Every child is reported as WebCam, which is the only type
                            // CreateDeviceConnection and RetrieveDeviceConnectionType accept.
                            deviceChildInfo.DeviceType = DeviceType.WebCam;
                            // The camera's attributes are kept as serialised custom data on the
                            // device.
                            deviceChildInfo.Attributes = SerializeHelper.SerializeItem(COMConverter.ConvertAttributes(iCamera.attributes));
                            deviceInfos.Add(deviceChildInfo);
                        }
                        catch (Exception ex) { }

                    }
                });
            }
            return deviceInfos;
        }

        /// <inheritdoc cref="IPluginDescription.CreateDeviceConnection(DeviceInfo)" />
        public IDeviceConnection CreateDeviceConnection(Interface.InterfaceTypes.DeviceInfo cameraInfo)
        {

            // Only WebCam devices get a connection; every other type gets null.
            if (cameraInfo.DeviceType != DeviceType.WebCam)
            {
                return null;
            }

            // The viewer is created before the handle lookup. If the handle or plugin is missing,
            // the returned Camera still wraps a viewer that createVideoViewer never filled.
            InsightCCTVWrapperLib.VideoViewerWrapper viewer = new InsightCCTVWrapperLib.VideoViewerWrapperClass();
            long pluginHandle;
            if (InsightConnection.Handles().TryGetValue(this.PluginId, out pluginHandle) == true)
            {
                InsightManager.Instance.Execute(connection =>
                {
                    var description = connection.RetrievePlugin(pluginHandle);
                    if (description == null)
                    { Log.Write(LogLevel.Warn, Strings.NoPluginForHandleAndId0Handle1, pluginHandle, this.PluginId); return; }
                    var descriptorWrapper = description as InsightCCTVWrapperLib.PluginDescWrapper;
                    var deviceInfo = COMConverter.CreateDeviceInfo(cameraInfo);
                    // A camera with no parent passes its own UDT as the parent argument.
                    var parentInfo = cameraInfo.ParentDevice == null ? deviceInfo : COMConverter.CreateDeviceInfo(cameraInfo.ParentDevice);
                    descriptorWrapper.createVideoViewer(ref parentInfo, ref deviceInfo, viewer);
                });
            }

            return new IXLAVO.Integriti.Integration.COMWrapper.Camera(viewer);
        }

        /// <inheritdoc cref="IPluginDescription.GetCommands" />
        public List<PluginCommand> GetCommands(Interface.InterfaceTypes.DeviceInfo device)
        {
            return null;
        }

        /// <inheritdoc cref="IPluginDescription.GetCommand(long,string)" />
        public object GetCommand(long commandId, string serializedCommandData)
        {
            return null;
        }

        /// <inheritdoc cref="IPluginDescription.InvokeCommand" />
        public bool InvokeCommand(Interface.InterfaceTypes.DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            long pluginHandle;
            // Stays false on every early return inside the action, so any missing handle, plugin,
            // command data or payload reports failure.
            var executionSucceeded = false;

            if (InsightConnection.Handles().TryGetValue(this.PluginId, out pluginHandle) == true)
            {
                InsightManager.Instance.Execute(connection =>
                {
                    var description = connection.RetrievePlugin(pluginHandle);
                    if (description == null)
                    { Log.Write(LogLevel.Warn, Strings.NoPluginForHandle0, pluginHandle); return; }
                    var parentInfoUdt = COMConverter.CreateDeviceInfo(deviceInfo.ParentDevice);
                    var deviceInfoUdt = COMConverter.CreateDeviceInfo(deviceInfo);
                    if (deviceInfo.ParentDevice == null)
                    { parentInfoUdt = deviceInfoUdt; }

                    // Filled by getCommand through ref, using the id narrowed to int.
                    InsightCCTVWrapperLib.PluginCommandWrapper command = null;
                    (description as InsightCCTVWrapperLib.PluginDescWrapper).getCommand((int)commandId, ref command);
                    List<IXLAVO.Integriti.Integration.LegacyData.CommandData> commandDatas;
                    // The command must exist in the cached command data for this plugin, matched
                    // by CommandId. Otherwise nothing is invoked.
                    if (!InsightConnection.Commands().TryGetValue(this.PluginId, out commandDatas))
                    {
                        return;
                    }
                    var commandData = commandDatas.FirstOrDefault(c => c.Command.Id == commandId);
                    if (commandData == null)
                    {
                        return;
                    }
                    // The payload must deserialise as a BaseCommand. A null result stops the call
                    // with false.
                    var data = SerializeHelper.DeserializeItem<IXLAVO.Integriti.Integration.LegacyData.BaseCommand>(serializedCommandData);
                    if (data == null)
                    {
                        return;
                    }
                    var arguments = this.PluginCommandBytes(command, data);
                    // Only this COM call's result becomes the method's result.
                    executionSucceeded = description.invokeCommand(ref parentInfoUdt, ref deviceInfoUdt, command, arguments);

                });
            }
            return executionSucceeded;
        }

        /// <summary>
        /// A generic support so you can create and pass argument information to your COM object via arguments.
        /// </summary>
        /// <param name="command">The command whose argument list supplies the argument description.</param>
        /// <param name="index">The index of the argument in the command's argument list.</param>
        /// <param name="value">The value to assign to the argument.</param>
        /// <param name="commandInfoCollection">The collection the argument is added to.</param>
        private void AddCmdArgs(InsightCCTVWrapperLib.PluginCommandWrapper command, int index, object value, InsightCCTVWrapperLib.CmdArgumentInfos commandInfoCollection)
        {
            // ArgumentList holds native pointers, and the struct is a copy. Setting value changes
            // only the copy, and that copy's name, type and value are what get added to the
            // collection.
            var udt = (InsightCCTVWrapperLib.CmdArgumentInfoUDT)System.Runtime.InteropServices.Marshal.PtrToStructure(command.ArgumentList[index], typeof(InsightCCTVWrapperLib.CmdArgumentInfoUDT));
            udt.value = value;
            commandInfoCollection.AddArgument(udt.name, udt.dataType, udt.value);
        }  

        /// <inheritdoc cref="IPluginDescription.Serialize(object)" />
        public string SerializePluginObject(object data)
        {
            return "";
        }

        /// <inheritdoc cref="IPluginDescription.RetrieveDeviceConnectionType(DeviceInfo)" />
        public Type RetrieveDeviceConnectionType(Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            if (deviceInfo.DeviceType == DeviceType.WebCam)
            {
                // WebCam devices map to the editing viewer type; every other type gets null.
                return typeof(InsightVideoViewer);
            }
            return null;
        }

        /// <inheritdoc cref="IPluginDescription.RetrieveEditorType(DeviceInfo)" />
        public Type RetrieveEditorType(Interface.InterfaceTypes.DeviceInfo context)
        {
            return null;
        }

        /// <inheritdoc cref="IPluginDescription.RetrieveNewDeviceType()" />
        public DeviceType RetrieveNewDeviceType()
        {
            // New devices created under this plugin are servers, which then hold WebCam children
            // found by RefreshChildDevices.
            return DeviceType.Server;
        }

        /// <inheritdoc cref="IPluginDescription.RetrieveCommandEditorType(Int64)" />
        public Type RetrieveCommandEditorType(long commandId)
        {
            return null;
        }
    }
}
