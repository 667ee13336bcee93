/*
 * Static helpers for the integration client UI, all working through the current client session and
 * the integration plugin manager. The intercom helpers list camera-capable associated devices and
 * drive door locking, either by asserting door actions on associated doors or by delegating to the
 * intercom service. The CCTV helper derives the largest pre-event playback buffer over a set of
 * cameras. Most other members are capability checks: they look up the plugin for a device's plugin
 * GUID and test which interfaces it implements, and some also test command flags. Lift helpers
 * find the single comms service shared by lift floors, and a Win32 check tells whether this
 * process owns the foreground window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Singletons;

// ReSharper disable once CheckNamespace
namespace IXLAVO.Integriti.Integration.Client
{
    public static class Util
    {
        #region Intercom

        public static List<IntegratedDeviceWithAssociation> GetAssociatedDevices(IEnumerable<DBObject> cctvItems)
        {
            // The service call runs at once, but the Where filter is deferred, so it is evaluated
            // for the loop below and again by ToList. Only devices that are endpoints with
            // VideoStreamingSupported set are kept; non-endpoint devices drop out through the
            // null-conditional test.
            var list = ClientSession.Current.Services.IntegrationServices.GetAssociatedDevices(cctvItems.Select(i => new TypedIdentifier(i)).ToList(), true).Where(d => (d.Device as IntegratedDeviceEndpoint)?.VideoStreamingSupported == true);
            foreach (var device in list)
            {
                // A fresh RemotePersistenceContext wrapping the session's default context is built
                // for each device to resolve its references before the list is handed back.
                RemotePersistenceContext.ResolveReferences(new RemotePersistenceContext(ClientSession.Current.Services.DefaultPersistenceContext), device.Device, false);
            }
            return list.ToList();
        }

        public static void UnlockAssociatedIntercomDoor(IntegratedDeviceEndpoint device)
        {
            // Door associations take priority: when any associated entity is a Door or DoorList
            // the door is controlled directly, and only otherwise is the plugin's intercom service
            // asked to unlock.
            if (device.Associations != null && device.Associations.Any(cctv => cctv.Entity is Door || cctv.Entity is DoorList))
            {
                // One DoorAction with a TurnOn assert predicate is reused, and each pass retargets
                // it with SetAffectedObject before invoking it, so each door or door list gets its
                // own assert.
                var action = new DoorAction();
                action.OnAssert = ActionPredicate.TurnOn;
                var doorAction = action;
                foreach (var entity in device.Associations.Select(cctv => cctv.Entity).Where(entity => entity is Door || entity is DoorList))
                {
                    doorAction.SetAffectedObject(entity);
                    ClientSession.Current.Services.ControlContext.InvokeAction(doorAction, ActionEdgeType.Assert);
                }
            }
            else
                ClientSession.Current.Services.IntercomSystemServices.UnlockAssociatedIntercomDoor(device);
        }

        public static void LockAssociatedIntercomDoor(IntegratedDeviceEndpoint device)
        {
            // Mirrors the unlock path, except that the reused DoorAction asserts TurnOff.
            if (device.Associations != null && device.Associations.Any(cctv => cctv.Entity is Door || cctv.Entity is DoorList))
            {
                var action = new DoorAction();
                action.OnAssert = ActionPredicate.TurnOff;
                var doorAction = action;
                foreach (var entity in device.Associations.Select(cctv => cctv.Entity).Where(entity => entity is Door || entity is DoorList))
                {
                    doorAction.SetAffectedObject(entity);
                    ClientSession.Current.Services.ControlContext.InvokeAction(doorAction, ActionEdgeType.Assert);
                }
            }
            else
                ClientSession.Current.Services.IntercomSystemServices.LockAssociatedIntercomDoor(device);
        }

        public static void AnswerIntercomCall(IntegratedDevice device)
        {
            // Forwards to the intercom service with null as the second argument; EndIntercomCall
            // below does the same.
            ClientSession.Current.Services.IntercomSystemServices.AnswerIntercomCall(device, null);
        }

        public static void EndIntercomCall(IntegratedDevice device)
        {
            ClientSession.Current.Services.IntercomSystemServices.EndIntercomCall(device, null);
        }

        #endregion

        #region CCTV

        /// <summary>
        /// Returns the longest buffer over all cameras. For example, camera A overriding 10s,
        /// camera B whose parent overrides 30s, and camera C whose system has no buffer (counted as
        /// zero) give 30s. Null or empty input gives TimeSpan.Zero.
        /// </summary>
        public static TimeSpan ExtractPreEventVideoPlayBackTimeBuffer(List<IntegratedDeviceEndpoint> cameras)
        {
            if (cameras == null || !cameras.Any())
                return TimeSpan.Zero;

            // Starts at MinValue so the first camera's value always replaces it.
            TimeSpan bufferValue = TimeSpan.MinValue;

            // Caches each parent system's buffer by parent ID, so each system is fetched from the
            // data services once even when many cameras share it; a null result is cached as well.
            var systemId2SystemTime = new Dictionary<Guid, TimeSpan?>();

            foreach (var device in cameras)
            {
                var currentValue = TimeSpan.MinValue;

                // Precedence is the device's own override, then its parent's override, then the
                // buffer stored on the IntegratedSystem fetched by the parent's ID.
                if (device.OverridePreRecordTime)
                    currentValue = device.ReviewPlaybackBuffer;

                else if (device.Parent?.OverridePreRecordTime == true)
                    currentValue = device.Parent.ReviewPlaybackBuffer;
                else
                {
                    // This branch reads device.Parent.ID directly.
                    if (!systemId2SystemTime.TryGetValue(device.Parent.ID, out var systTime))
                    {
                        systTime = ClientSession.Current.DataServices.GetObjectById<IntegratedSystem>(device.Parent.ID)?.ReviewPlaybackBuffer;
                        systemId2SystemTime[device.Parent.ID] = systTime;
                    }

                    var currentSysTime = systTime;
                    currentValue = currentSysTime ?? TimeSpan.Zero;
                }

                if (currentValue > bufferValue)
                    bufferValue = currentValue;
            }

            return bufferValue;
        }

        #endregion

        #region Helper functions - code copied from Integriti Client for use in Integration UI

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int windowProcessId);

        private static Type GetDeviceViewerType(IntegratedDevice device)
        {
            // Returns null when no plugin is loaded for the device's plugin GUID; otherwise the
            // plugin maps the converted device info to a connection type.
            var pluginDescription = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            if (null == pluginDescription)
                return null;

            var info = device.ConvertDeviceInfo();
            return pluginDescription.RetrieveDeviceConnectionType(info);
        }

        public static List<IPluginDescription> GetAddablePluginDescriptions()
        {
            // Keeps only locally loaded plugins whose PluginId appears among the server's known
            // plugins (the first tuple item). The Select is deferred and is enumerated again for
            // each Contains test.
            var pluginIds = ClientSession.Current.Services.IntegrationServices.KnownPlugins().Select(systemType => systemType.Item1);

            return IntegrationManager.Instance.GetPlugins().Where(pluginDescription => pluginIds.Contains(pluginDescription.PluginId)).ToList();
        }

        public static bool CanPluginCreateDeviceType(IPluginDescription plugin, IntegratedDeviceType deviceType)
        {
            // Plugins with a summary may create several device types; a null list counts as none.
            // Other plugins can create exactly one type, compared for equality.
            if (plugin is IIntegrationSummary summary)
                return summary.GetCreatableDeviceTypes()?.Contains(deviceType.ToInterfaceDeviceType()) ?? false;

            return plugin.RetrieveNewDeviceType() == deviceType.ToInterfaceDeviceType();
        }

        public static string GetChildDeviceTitle_Singular(IPluginDescription plugin, IntegratedSystem system)
        {
            // Every failure path and each ambiguous case returns this translated default.
            var defaultTitle = TS.Translate("");
            try
            {
                if (system == null)
                    return defaultTitle;

                // A non-empty custom title from the plugin wins. If the plugin reports several
                // possible child types, there is no single title, so the default is returned. With
                // one child type or none, the code falls through to the attribute lookup.
                if (plugin is IHasCustomChildDeviceTitle customTitle)
                {
                    var deviceType = system.DeviceType.ToInterfaceDeviceType();
                    var title = customTitle.GetChildDeviceTitle_Singular(deviceType);
                    if (!string.IsNullOrEmpty(title))
                        return title;

                    var childDeviceTypes = customTitle.GetPossibleChildTypes(deviceType);
                    if (childDeviceTypes.Count == 1)
                        IntegrationHelper.ConvertDeviceType(childDeviceTypes.FirstOrDefault(), IntegratedDeviceType.NoConfiguration);
                    else if (childDeviceTypes.Any())
                        return defaultTitle;
                }

                // Reads the display name attribute on the enum field of the system's
                // DefaultChildType. A missing field or attribute throws here and is caught below.
                return AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(system.DefaultChildType.GetFieldInfo(), false).DisplayName;
            }
            catch (Exception)
            {
                return defaultTitle;
            }
        }

        public static string GetChildDeviceTitle_Plural(IPluginDescription plugin, IntegratedSystem system)
        {
            // Same flow as the singular version, except that it asks the plugin for the plural
            // title and reads PluralName.
            var defaultTitle = TS.Translate("");
            try
            {
                if (system == null)
                    return defaultTitle;

                if (plugin is IHasCustomChildDeviceTitle customTitle)
                {
                    var deviceType = system.DeviceType.ToInterfaceDeviceType();
                    var title = customTitle.GetChildDeviceTitle_Plural(deviceType);
                    if (!string.IsNullOrEmpty(title))
                        return title;

                    var childDeviceTypes = customTitle.GetPossibleChildTypes(deviceType);
                    if (childDeviceTypes.Count == 1)
                        IntegrationHelper.ConvertDeviceType(childDeviceTypes.FirstOrDefault(), IntegratedDeviceType.NoConfiguration);
                    else if (childDeviceTypes.Any())
                        return defaultTitle;
                }

                return AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(system.DefaultChildType.GetFieldInfo(), false).PluralName;
            }
            catch (Exception)
            {
                return defaultTitle;
            }
        }

        public static bool CheckIntegrationLicensing(IPluginDescription pluginDesc, bool allowLegacyIntegrations)
        {
            // Plugins that state no license requirements are allowed only when legacy integrations
            // are allowed.
            if (pluginDesc is not ISpecifyLicenseRequirements licenseSpecifyingPlugin)
                return allowLegacyIntegrations;

            // The licensed version must be at least the plugin's required version before any
            // feature is checked.
            if (ClientSession.Current.SoftwareLicenseInfo.LicensedVersion < licenseSpecifyingPlugin.RequiredVersionLicense)
                return false;

            if (licenseSpecifyingPlugin.RequiredFeatureLicenses == null || !licenseSpecifyingPlugin.RequiredFeatureLicenses.Any())
                return true;

            // A required feature counts only if its value, cast to ushort, is a defined
            // FeatureType and is among the licensed features. For example, requirements {3, 7}
            // with 7 defined and licensed pass.
            bool HasRequiredFeature(int f)
            {
                return Enum.IsDefined(typeof(FeatureType), (ushort)f) && ClientSession.Current.SoftwareLicenseInfo.LicensedFeatures.Contains((ushort)f);
            }

            //if even one of the features is available then it's a valid liscence
            if (licenseSpecifyingPlugin.RequiredFeatureLicenses.Any(HasRequiredFeature)) return true;
            return false;
        }

        public static GenerateExternalCredentialRunMode GetPreferredGenerateExternalCredentialRunMode(IExternalCredentialGenerator credGen, DeviceInfo device)
        {
            // The returned value is a flag set; Client is preferred over Server, so Client|Server
            // yields Client, and a value with neither flag yields None.
            var methods = credGen.GetGenerateExternalCredentialRunMode(device);
            if (methods.HasFlag(GenerateExternalCredentialRunMode.Client))
                return GenerateExternalCredentialRunMode.Client;

            if (methods.HasFlag(GenerateExternalCredentialRunMode.Server))
                return GenerateExternalCredentialRunMode.Server;

            return GenerateExternalCredentialRunMode.None;
        }

        #region general device type invocation check

        public static bool CanShowIntegratedDeviceViewer(IntegratedDevice device)
        {
            try
            {
                // Disabled endpoints never get a viewer. Any exception from the plugin lookup or
                // type resolution is treated as not showable.
                if ((device as IntegratedDeviceEndpoint)?.Disabled == true)
                    return false;

                var type = GetDeviceViewerType(device);
                // The connection type must implement IDeviceViewer, not merely exist.
                return type != null && typeof(IDeviceViewer).IsAssignableFrom(type);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool CanShowVideo(IntegratedDevice device)
        {
            // Only valid endpoints qualify. Beyond that, an endpoint that streams video itself
            // qualifies, and one that does not still qualifies if it has at least one association.
            if (device is not IntegratedDeviceEndpoint ide || !device.DeviceValid)
                return false;
            
            if (ide.VideoStreamingSupported)
                return true;

            if (ide.VideoStreamingSupported)
                return true;

            if(ide?.Associations != null)
                return ide.Associations.Any();

            return false;
        }

        public static bool CanExportCCTVFootage(IntegratedDevice device)
        {
            if (device is not IntegratedDeviceEndpoint ide)
                return false;

            if (!device.DeviceValid)
                return false;

            if (!ide.VideoStreamingSupported)
                return false;

            // Three gates must pass: a valid streaming endpoint, and a plugin implementing
            // IExportCCTVFootage. A plugin that is not an IVideoIntegration is then assumed to
            // support export; one that is must report a non-zero set of export commands for this
            // device type.
            var plugin = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            if (!(plugin is IExportCCTVFootage))
                return false;

            if (!(plugin is IVideoIntegration videoIntegration))
                return true;

            return videoIntegration.GetSupportedExportCommands(device.DeviceType.ToInterfaceDeviceType()) != 0;
        }

        public static bool CanSendDeviceToPtzPreset(IntegratedDevice device)
        {
            if (device is not IntegratedDeviceEndpoint || !device.DeviceValid)
                return false;
            
            // A plugin must implement IAdvancedCCTVPtzControl. If it is also an IVideoIntegration,
            // its supported PTZ commands for the device type must include Presets.
            var plugin = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            if (!(plugin is IAdvancedCCTVPtzControl))
                return false;

            if (!(plugin is IVideoIntegration videoIntegration))
                return true;

            return videoIntegration.GetSupportedPtzCommands(device.DeviceType.ToInterfaceDeviceType()).HasFlag(PtzCommand.Presets);
        }

        public static bool CanIntegratedDeviceInvokeCommand(IntegratedDevice device)
        {
            if (device is null || !device.DeviceValid)
                return false;

            var plugin = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            // A null plugin gives a null type; these checks then report false.
            return typeof(ICommandProvider).IsAssignableFrom(plugin?.GetType());
        }

        public static bool CanDeviceSynchroniseEntities(IntegratedDevice device)
        {
            if (device is null || !device.DeviceValid)
                return false;
         
            var plugin = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            return typeof(IEntitySynchroniser).IsAssignableFrom(plugin?.GetType());
        }

        public static bool CanIntegratedDeviceShowSettings(IntegratedDevice device)
        {
            if (device is null || !device.DeviceValid)
                return false;
            
            var plugin = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            return typeof(IHasGlobalIntegrationSettings).IsAssignableFrom(plugin?.GetType());
        }

        public static bool CanPerformIntercomCommand(IntegratedDevice device, IntercomCommand command)
        {
            if (device is null || !device.DeviceValid)
                return false;

            // Each command family requires its own provider interface on the plugin; commands
            // outside these families skip that step. If the plugin is also an
            // IIntercomIntegration, the command must further be among the flags it supports for
            // this device type. Otherwise the interface test alone decides, so a command outside
            // the families with a plugin that is not an IIntercomIntegration yields true.
            var plugin = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            if (command == IntercomCommand.CreateCall
             || command == IntercomCommand.AnswerCall
             || command == IntercomCommand.EndCall)
            {
                if (!(plugin is ICallCommandProvider))
                    return false;
            }
            if (command == IntercomCommand.HoldCall || command == IntercomCommand.ForwardCall)
            {
                if (!(plugin is IAdvancedCallCommandProvider))
                    return false;
            }
            if (command == IntercomCommand.Volume)
            {
                if (!(plugin is IIntercomVolumeControlCommandProvider))
                    return false;
            }
            if (command == IntercomCommand.SimulateButtonPress)
            {
                if (!(plugin is IIntercomButtonSimulationCommandProvider))
                    return false;
            }
            if (command == IntercomCommand.DoorRelay)
            {
                if (!(plugin is IIntercomDoorCommandProvider))
                    return false;
            }

            if (!(plugin is IIntercomIntegration intercomIntegration))
                return true;

            return intercomIntegration.GetSupportedIntercomCommands(device.DeviceType.ToInterfaceDeviceType()).HasFlag(command);
        }

        public static bool CanPerformIntercomDoorCommand(IntegratedDevice device)
        {
            // Door associations make door control possible without plugin support, matching the
            // direct DoorAction path used by Unlock and Lock; otherwise the plugin must support
            // the DoorRelay command.
            if (device?.Associations != null && device.Associations.Any(cctv => cctv.Entity is Door || cctv.Entity is DoorList))
                return true;

            return CanPerformIntercomCommand(device, IntercomCommand.DoorRelay);
        }

        public static bool CanShowIntercomCallQueue(IntegratedDevice device)
        {
            if (device is null || !device.DeviceValid)
                return false;

            var plugin = IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid);
            return typeof(IHasIntercomQueue).IsAssignableFrom(plugin?.GetType());
        }

        #endregion

        /// <summary>
        /// Finds the enum member's field by its name. A value that has no single named member, such
        /// as a combined flags value, gives null.
        /// </summary>
        private static System.Reflection.FieldInfo GetFieldInfo(this Enum value)
        {
            return value.GetType().GetField(value.ToString());
        }

        #region Lifts

        /// <summary>
        /// Asks the server whether the comms service of the lift floor (or of all floors of the
        /// list) supports the action; without one comms service the answer is no.
        /// </summary>
        public static bool CanSupportControllerAction(DBObject entity, IXLAVO.Integriti.DbObjects.Action action)
        {
            // A list uses the comms service shared by all its floors, and a single floor uses its
            // own; any other entity has none and yields false.
            var commsService = entity is LiftFloorList liftFloorList ? GetLiftFloorListCommsService(liftFloorList) : (entity as LiftFloor)?.SoftwareHLIHandler;
            if (commsService == null)
                return false;

            return ClientSession.Current.Services.UtilityServices.CanSupportControllerAction(action, commsService);
        }

        public static CommunicationService GetLiftFloorListCommsService(LiftFloorList liftFloorList)
        {
            // An empty list, or a first floor with no handler, yields null.
            var firstFloor = liftFloorList.LiftFloors.FirstOrDefault();
            var commsService = firstFloor?.SoftwareHLIHandler;
            if (commsService == null)
                return null;

            // if they're all the same then we return it
            if (!liftFloorList.LiftFloors.Any(lf => lf.SoftwareHLIHandler == null || lf.SoftwareHLIHandler.ID != commsService.ID))
                return commsService;
            return null;
        }

        #endregion
        #endregion

        [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1519:CurlyBracketsMustNotBeOmitted", Justification = "Reviewed.")]
        public static bool IsForegroundWindow()
        {
            // A zero handle means there is no foreground window, so the process cannot own it.
            IntPtr foreground = GetForegroundWindow();
            if (foreground == IntPtr.Zero)
                return false;

            int foregroundProgram = Process.GetCurrentProcess().Id;
            // The Win32 call returns the thread ID; the owning process ID comes back through the
            // out parameter and is compared with this process's ID.
            GetWindowThreadProcessId(foreground, out var foregroundCast);
            return foregroundCast == foregroundProgram;
        }
    }
}
