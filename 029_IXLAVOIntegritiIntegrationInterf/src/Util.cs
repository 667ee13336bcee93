using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXLAVO.Util;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    public interface ISpecifyTargetProcessorType : IPluginDescription
    {
        ProcessorType GetTargetProcessorType();
    }
    public interface ISpecifyStreamingProfile : IDeviceViewer, IDeviceConnection
    {
        void SetStreamingProfile(String id);
    }
    public interface ISpecifySupportedTransitions
    {
        List<Transitions> GetSupportedTransitions();
        List<Transitions> GetEnabledTransitions(InterfaceTypes.DeviceInfo device);
    }

    /// <summary>
    /// Flags, so a plugin built for both processors can return x86 | x64, which is 3.
    /// </summary>
    [Flags]
    public enum ProcessorType
    { 
        x86 = 1,
        x64 = 2,
        Server = 4,
        Viewer = 8,
        GUIThreadOnly = 16,
        DSLRCamera = 32,

        // Names that the loader, the hosts and the plugins use for the same values.
        Processor32Bit = x86,
        Processor64Bit = x64,
        // The RTLS tag plug-in (078) names the 64-bit integration server, where its gateway link runs, so.
        X64 = Server | x64,
        Client = Viewer,
        LocalViewer = Viewer,
        RemoteViewer = Server,
        Remote = Server,
        Enterprise = Server,
        Mixed = Server | Viewer,
        // The intercom plug-ins (065, 066), which run in the server and show their device in the viewer.
        PANEL_AND_SERVER = Mixed,
        Auxiliary = Mixed,
        // The intercom plug-in 073 names it so.
        AccessiT4000 = Mixed,
        Dual = Server | Viewer,
        Agent = Server,
        // The visitor service plug-in (082) listens in the server.
        Pod = Server,
        // The lock plug-in (056) keeps its lock-server link in the server.
        LKProcSupremaRP15 = Server,
        // The lock plug-in (077) keeps its lock-system link (helper API, event listener) in the server.
        Hub = Server,
        // The video plug-ins (067, 068): a persisted connection in the server and a viewer in the client.
        Dca3 = Server | Viewer,
        IIP3 = Server | Viewer,
        // The IR video recorder plug-in (069), which runs in the server and shows its cameras in the viewer.
        ApplicationServer = Mixed,
    }

    /// <summary>
    /// Not public, so plugins outside this assembly cannot use it.
    /// </summary>
    enum ReviewTypes { Middleware }

    public enum IntegratedDeviceControllerActionType
    {
        UnlockDoor,
        LockDoor,
        ToggleDoorUnlockState,
        OverrideLockDoor,
        OverrideUnlockDoor,
        OverrideResume,
        TimedUnlockDoor,
        TimedLockDoor,

        // Names and actions the lock plug-ins (056 Salto, 077 Dormakaba) offer or map
        Unlock = UnlockDoor,
        DoorUnlock = UnlockDoor,
        Lock = LockDoor,
        Momentary = TimedUnlockDoor,
        ExitNotRequired = TimedLockDoor + 1,
        ExitRequired,
        SoftLockdown,
        ArmisticeOff,
        ClearLocalAntipassback,
        ClearGlobalAntipassback,
        SetCardholderLockdown,
        ClearCardholderLockdown,
        GrantOneTimeExtendedAccess,
        SetScheduledLockdown,
        Disable,
        Unlatch,
        LockShutdownWithTimeout,
        ClearAutomatic,
        Refresh,
        SetRestricted,
        SetOverwrite,
        ClearTiming,
        SetLockdown,
        Remove
    }

    /// <summary>
    /// Stored as a byte; values rise from 0 to 6 in the order listed.
    /// </summary>
    public enum Levels : byte
    {
        Everyone = 0,
        SimpleUser = 1,
        User = 2,
        UserDetailed = 3,
        Installer = 4,
        InstallerDetailed = 5,
        DorteVio = 6,
        Debug = DorteVio,
        Verbose = InstallerDetailed,
        // The intercom plug-in's (073) call reviews (next free value; none given anywhere).
        Warning = 7,
        // The lock plug-in's (056) start/stop and audit-trail reviews (next free values; none given anywhere).
        Notification = 8,
        Green = 9,
        // The key-cabinet plug-in's (042) command, connection and user sync reviews (next free
        // values; none given anywhere).
        Error = 10,
        Info = 11,
        Critical = 12,
        // The lock plug-in's (077) event reviews.
        Information = Info,
    }
}
