using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

// Call proxies of the viewer wrappers and the layout helper: each stands for the one call its callers make.
namespace App.Singletons
{
    internal static class SingletonHolder98 { internal static CreateViewerIPCMessage Create(ProcessorType targetProcessorType, IntPtr parentWindowHandle) => new CreateViewerIPCMessage(targetProcessorType, parentWindowHandle); }
    internal static class SingletonHolder31 { internal static InitializeViewerIPCMessage Create(ProcessorType targetProcessorType, IntPtr parentWindowHandle) => new InitializeViewerIPCMessage(targetProcessorType, parentWindowHandle); }
    internal static class SingletonHolder101 { internal static void Invoke(CCTVIPCMessage message, string value) => message.Message = value; }
    internal static class SingletonHolder24 { internal static void Invoke(CreateViewerIPCMessage message, IntegrationViewerType viewerType) => message.ViewerType = viewerType; }
    internal static class UplandFlag { internal static void Invoke(InitializeViewerIPCMessage message, int viewerId) => message.ViewerId = viewerId; }
    internal static class CameraInfoHolder { internal static void Invoke(CreateViewerIPCMessage message, DeviceInfo cameraInfo) => message.CameraInfo = cameraInfo; }
    internal static class PluginIdHolder { internal static void Invoke(CreateViewerIPCMessage message, Guid pluginId) => message.PluginId = pluginId; }
    internal static class SingletonHolder08 { internal static List<ViewerLayoutLocation> Invoke(ViewerLayoutConfiguration config) => config.Configurations; }
    internal static class XReader { internal static int Invoke(ViewerLayoutLocation location) => location.X; }
    internal static class SingletonHolder113 { internal static int Invoke(ViewerLayoutLocation location) => location.Y; }
    internal static class FjordTag { internal static int Invoke(ViewerLayoutLocation location) => location.Width; }
    internal static class SingletonHolder46 { internal static int Invoke(ViewerLayoutLocation location) => location.Height; }

    /// <summary>
    /// Hidden-string reader of this assembly: the project's one reader, Annotations.Strings (linked in from 010).
    /// </summary>
    internal class StringPool : Annotations.Strings
    {
        internal static string ReadString(int n) => Get(n);
    }
}
