using Newtonsoft.Json;
using System;
using System.ComponentModel;
using IXLAVO.Integration.Util;
using Newtonsoft.Json.Converters;
using IXLAVO.Integriti.Integration.Interface;
using PluginSupport;
using IXLAVO.Util;

namespace HanwhaTechwinPlugin
{
    /// <summary>
    /// Members take implicit sequential values starting at zero. Inserting, removing or reordering
    /// a member shifts every later value, so add new members only at the end if any value is ever
    /// stored or compared as a number. The JSON converter writes the name, so renaming a member
    /// changes the text that is read and written.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum SystemLogType
    {
        /// <summary>
        /// Unknown is value zero, so a default or unset SystemLogType holds Unknown.
        /// </summary>
        [CommandDisplayName("Unknown")]
        Unknown,
        [CommandDisplayName("Power On")]
        PowerOn,
        [CommandDisplayName("Power Off")]
        PowerOff,
        [CommandDisplayName("Power Reboot")]
        PowerReboot,
        [CommandDisplayName("Configuration Change")]
        ConfigChange,
        [CommandDisplayName("Backup")]
        Backup,
        [CommandDisplayName("Firmware Update")]
        FWUpdate,
        [CommandDisplayName("Factory Reset")]
        FactoryReset,
        [CommandDisplayName("HDD Full")]
        HDDFull,
        [CommandDisplayName("HDD Fail")]
        HDDFail,
        [CommandDisplayName("HDD None")]
        HDDNone,
        [CommandDisplayName("Fan Error")]
        FanError,
        [CommandDisplayName("SD Format")]
        SDFormat,
        [CommandDisplayName("SD Fail")]
        SDFail,
        [CommandDisplayName("SD Full")]
        SDFull,
        [CommandDisplayName("SD Insert")]
        SDInsert,
        [CommandDisplayName("SD Remove")]
        SDRemove,
        [CommandDisplayName("Network")]
        Network,
        [CommandDisplayName("Time Change")]
        TimeChange,
        [CommandDisplayName("Record")]
        Record,
        [CommandDisplayName("Configuration Backup")]
        ConfigurationBackup,
        [CommandDisplayName("Configuration Restore")]
        ConfigurationRestore,
        [CommandDisplayName("NAS Format")]
        NASFormat,
        [CommandDisplayName("NAS Fail")]
        NASFail,
        [CommandDisplayName("NAS Full")]
        NASFull,
        [CommandDisplayName("NAS Connect")]
        NASConnect,
        [CommandDisplayName("NAS Disconnect")]
        NASDisconnect,
        [CommandDisplayName("Local Setup Start")]
        LocalSetupStart,
        [CommandDisplayName("Local Setup End")]
        LocalSetupEnd,
        [CommandDisplayName("Remote Setup")]
        RemoteSetup,
        [CommandDisplayName("Playback Start")]
        PlaybackStart,
        [CommandDisplayName("Playback End")]
        PlaybackEnd,
        [CommandDisplayName("Codec Error")]
        CodecError,
        [CommandDisplayName("System Upgrade")]
        SystemUpgrade,
        /// <summary>
        /// DiskFull and DiskFail sit alongside HDDFull and HDDFail as separate members. Each keeps
        /// its own value, so they are not aliases of each other.
        /// </summary>
        [CommandDisplayName("Disk Full")]
        DiskFull,
        [CommandDisplayName("Disk Fail")]
        DiskFail,
        [CommandDisplayName("Recover From Power Fail")]
        RecoverFromPowerFail,
        [CommandDisplayName("Backup Start")]
        BackupStart,
        [CommandDisplayName("Backup End")]
        BackupEnd,
        [CommandDisplayName("Backup Stop")]
        BackupStop,
        [CommandDisplayName("Backup Fail")]
        BackupFail,
        [CommandDisplayName("Backup Overwrite")]
        BackupOverwrite,
        [CommandDisplayName("Internal HDD Erase")]
        InternalHDDErase,
        [CommandDisplayName("External HDD Erase")]
        ExternalHDDErase,
        [CommandDisplayName("USB HDD Erase")]
        USBHDDErase,
        [CommandDisplayName("USB Memory Erase")]
        USBMemoryErase,
        [CommandDisplayName("Stream Corrupt")]
        StreamCorrupt,
        [CommandDisplayName("Manual Record Start")]
        ManualRecordStart,
        [CommandDisplayName("Manual Record End")]
        ManualRecordEnd,
        [CommandDisplayName("Overwrite Decoding")]
        OverwriteDecoding,
        [CommandDisplayName("Decoder Restart")]
        DecoderRestart,
        [CommandDisplayName("HDD Error")]
        HDDError,
        [CommandDisplayName("PTZ Mode In")]
        PTZModeIn,
        [CommandDisplayName("PTZ Mode Out")]
        PTZModeOut,
        [CommandDisplayName("Recording Error")]
        RecordingError,
        [CommandDisplayName("Network Backup Start")]
        NetworkBackupStart,
        [CommandDisplayName("Network Backup End")]
        NetworkBackupEnd,
        [CommandDisplayName("Network Backup Stop")]
        NetworkBackupStop,
        [CommandDisplayName("Auto-Delete Start")]
        AutoDeleteStart,
        [CommandDisplayName("Auto-Delete End")]
        AutoDeleteEnd,
        [CommandDisplayName("Password Change")]
        PasswordChange,
        [CommandDisplayName("Reboot External HDD")]
        RebootExternalHDD,
        [CommandDisplayName("Frame Fan Fail")]
        FrameFanFail,
        [CommandDisplayName("Frame Fan Repair")]
        FrameFanRepair,
        [CommandDisplayName("CPU Fan Fail")]
        CPUFanFail,
        [CommandDisplayName("CPU Fan Repair")]
        CPUFanRepair,
        [CommandDisplayName("Left Fan Fail")]
        LeftFanFail,
        [CommandDisplayName("Left Fan Repair")]
        LeftFanRepair,
        [CommandDisplayName("Right Fan Fail")]
        RightFanFail,
        [CommandDisplayName("Right Fan Repair")]
        RightFanRepair,
        [CommandDisplayName("Emergency Reset")]
        EmergencyReset,
        [CommandDisplayName("Net Cam Traffic Overflow")]
        NetCamTrafficOverflow,
        [CommandDisplayName("Net Cam Traffic Release")]
        NetCamTrafficRelease,
        [CommandDisplayName("Dual SMPS Fail")]
        DualSMPSFail,
        [CommandDisplayName("Dual SMPS Repair")]
        DualSMPSRepair,
        [CommandDisplayName("iSCSI Attach")]
        iSCSIAttach,
        [CommandDisplayName("iSCSI Detach")]
        iSCSIDetach,
        [CommandDisplayName("iSCSI Connect")]
        iSCSIConnect,
        [CommandDisplayName("iSCSI Disconnect")]
        iSCSIDisconnect,
        [CommandDisplayName("Record Frame Drop")]
        RecordFrameDrop,
        /// <summary>
        /// The four numbered alarm outputs and the four numbered networks are each a fixed set of
        /// members. A fifth output or network needs a new member, added at the end of the enum.
        /// </summary>
        [CommandDisplayName("Alarm Out 1")]
        AlarmOut1,
        [CommandDisplayName("Alarm Out 2")]
        AlarmOut2,
        [CommandDisplayName("Alarm Out 3")]
        AlarmOut3,
        [CommandDisplayName("Alarm Out 4")]
        AlarmOut4,
        [CommandDisplayName("Alarm Out Beep")]
        AlarmOutBeep,
        [CommandDisplayName("Net 1 Connect")]
        Net1Connect,
        [CommandDisplayName("Net 1 Disconnect")]
        Net1Disconnect,
        [CommandDisplayName("Net 2 Connect")]
        Net2Connect,
        [CommandDisplayName("Net 2 Disconnect")]
        Net2Disconnect,
        [CommandDisplayName("Net 3 Connect")]
        Net3Connect,
        [CommandDisplayName("Net 3 Disconnect")]
        Net3Disconnect,
        [CommandDisplayName("Net 4 Connect")]
        Net4Connect,
        [CommandDisplayName("Net 4 Disconnect")]
        Net4Disconnect,
        [CommandDisplayName("USB HDD Connect")]
        USBHDDConnect,
        [CommandDisplayName("USB HDD Disconnect")]
        USBHDDDisconnect,
        [CommandDisplayName("DSP VA System Start")]
        DSPVASystemStart,
        [CommandDisplayName("DSP VA System Fault")]
        DSPVASystemFault,
        [CommandDisplayName("DSP VA AMD Load Fail")]
        DSPVAAMDLoadFail,
        [CommandDisplayName("DSP VA AMD Start")]
        DSPVAAMDStart,
        [CommandDisplayName("DSP VA AMD Reset")]
        DSPVAAMDReset,
        [CommandDisplayName("DSP Display Start")]
        DSPDisplayStart,
        [CommandDisplayName("DSP Display Fail")]
        DSPDisplayFail,
        [CommandDisplayName("Battery Fail Recover")]
        BatteryFailRecover,
        [CommandDisplayName("Net Cam Connect")]
        NetCamConnect,
        [CommandDisplayName("Net Cam Disconnect")]
        NetCamDisconnect,
        [CommandDisplayName("Net Profile Replace")]
        NetProfileReplace,
        [CommandDisplayName("Net Profile Restore")]
        NetProfileRestore,
        [CommandDisplayName("Video Loss Record Profile Replace")]
        VideoLossRecordProfileReplace,
        [CommandDisplayName("Video Loss Record Profile Restore")]
        VideoLossRecordProfileRestore,
        [CommandDisplayName("Record Start")]
        RecordStart,
        [CommandDisplayName("Record End")]
        RecordEnd,
        [CommandDisplayName("RAID Enable")]
        RAIDEnable,
        [CommandDisplayName("RAID Disable")]
        RAIDDisable,
        [CommandDisplayName("RAID Setup")]
        RAIDSetup,
        [CommandDisplayName("RAID Build Start")]
        RAIDBuildStart,
        [CommandDisplayName("RAID Build End")]
        RAIDBuildEnd,
        [CommandDisplayName("RAID Build Cancel")]
        RAIDBuildCancel,
        [CommandDisplayName("RAID Build Fail")]
        RAIDBuildFail,
        [CommandDisplayName("RAID Degrade")]
        RAIDDegrade,
        [CommandDisplayName("RAID Rebuild Start")]
        RAIDRebuildStart,
        [CommandDisplayName("RAID Rebuild End")]
        RAIDRebuildEnd,
        [CommandDisplayName("RAID Rebuild Fail")]
        RAIDRebuildFail,
        [CommandDisplayName("RAID Fail")]
        RAIDFail,
        [CommandDisplayName("Internall HDD Connect")]
        InternalHDDConnect,
        [CommandDisplayName("Internal HDD Disconnect")]
        InternalHDDDisconnect,
        [CommandDisplayName("Database Full")]
        DatabaseFull,
        [CommandDisplayName("Database Remove")]
        DatabaseRemove,
        [CommandDisplayName("USB WiFi Connect")]
        USBWIFIConnect,
        [CommandDisplayName("USB WiFi Disconnect")]
        USBWIFIDisconnect,
        [CommandDisplayName("G-Sensor Event")]
        GSensorEvent,
        [CommandDisplayName("GPS Disconnect")]
        GPSDisconnect,
        [CommandDisplayName("Fan Stopped")]
        FanStopped
    }

    /// <summary>
    /// Each event type carries a display name and the transition it reports when the recorder
    /// raises it. Several unrelated events share General_Fault_Tampered, so a consumer cannot tell
    /// them apart by transition alone and has to look at the event type itself.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum SystemEventType
    {
        /// <summary>
        /// Unknown is the first member, so it gets the value zero and is what a default or unset
        /// SystemEventType holds. It maps to General_Fault_Tampered, so an event that is not
        /// recognised still surfaces as a fault-style change instead of being silently dropped.
        /// </summary>
        [CommandDisplayName("Unknown")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        Unknown,
        [CommandDisplayName("Alarm Input")]
        [AssociatedTransition(Transitions.Active)]
        AlarmInput,
        [CommandDisplayName("Alarm Output")]
        [AssociatedTransition(Transitions.Active)]
        AlarmOutput,
        /// <summary>
        /// AudioOutput maps to Muted, unlike the other two alarm I/O entries, which map to Active.
        /// </summary>
        [CommandDisplayName("Audio Output")]
        [AssociatedTransition(Transitions.Muted)]
        AudioOutput,
        [CommandDisplayName("POS Keyword Match")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        POSKeywordMatch,
        [CommandDisplayName("CPU Fan Error")]
        [AssociatedTransition(Transitions.Fault)]
        CPUFanError,
        [CommandDisplayName("Frame Fan Error")]
        [AssociatedTransition(Transitions.Fault)]
        FrameFanError,
        [CommandDisplayName("Left Fan Error")]
        [AssociatedTransition(Transitions.Fault)]
        LeftFanError,
        [CommandDisplayName("Right Fan Error")]
        [AssociatedTransition(Transitions.Fault)]
        RightFanError,
        [CommandDisplayName("Power On")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        PowerOn,
        [CommandDisplayName("Power Reboot")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        PowerReboot,
        /// <summary>
        /// ConfigChange and ConfigRestore both map to Disarmed. Keep the pair consistent if one of
        /// them is changed.
        /// </summary>
        [CommandDisplayName("Config Change")]
        [AssociatedTransition(Transitions.Disarmed)]
        ConfigChange,
        [CommandDisplayName("Backup")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        Backup,
        [CommandDisplayName("FW Update")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        FWUpdate,
        [CommandDisplayName("Factory Reset")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        FactoryReset,
        /// <summary>
        /// The three HDD states map to different transitions. Full maps to NotReadyTamper, Fail to
        /// NotReadyFaultTamper, and None to NotReady, so a missing disk is reported less severely
        /// than a failed one.
        /// </summary>
        [CommandDisplayName("HDD Full")]
        [AssociatedTransition(Transitions.NotReadyTamper)]
        HDDFull,
        [CommandDisplayName("HDD Fail")]
        [AssociatedTransition(Transitions.NotReadyFaultTamper)]
        HDDFail,
        [CommandDisplayName("HDD None")]
        [AssociatedTransition(Transitions.NotReady)]
        HDDNone,
        /// <summary>
        /// Recording and RecordFiltering both start recording. RecordingError and RecordFrameDrop
        /// share RecordingVideoError.
        /// </summary>
        [CommandDisplayName("Recording")]
        [AssociatedTransition(Transitions.Recording_Started)]
        Recording,
        [CommandDisplayName("Time Change")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        TimeChange,
        [CommandDisplayName("Network")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        Network,
        [CommandDisplayName("Internal HDD Erase")]
        [AssociatedTransition(Transitions.NotReady)]
        InternalHDDErase,
        /// <summary>
        /// AdminLogin maps to OtherAccessRestored, the only access-related transition in this list.
        /// </summary>
        [CommandDisplayName("Admin Login")]
        [AssociatedTransition(Transitions.OtherAccessRestored)]
        AdminLogin,
        [CommandDisplayName("Record Filtering")]
        [AssociatedTransition(Transitions.Recording_Started)]
        RecordFiltering,
        [CommandDisplayName("Net Cam Traffic Overflow")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        NetCamTrafficOverFlow,
        [CommandDisplayName("Recording Error")]
        [AssociatedTransition(Transitions.RecordingVideoError)]
        RecordingError,
        [CommandDisplayName("Overwrite Decoding")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        OverwriteDecoding,
        /// <summary>
        /// EndofFrame maps to Removed, the only member that does.
        /// </summary>
        [CommandDisplayName("End Of Frame")]
        [AssociatedTransition(Transitions.Removed)]
        EndofFrame,
        /// <summary>
        /// All RAID events map to Opened, whether they report success, progress or failure. A
        /// change here alters what every RAID notification looks like downstream.
        /// </summary>
        [CommandDisplayName("RAID Enable")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDEnable,
        [CommandDisplayName("RAID Setup")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDSetup,
        [CommandDisplayName("RAID Building")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDBuilding,
        [CommandDisplayName("RAID Build Cancel")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDBuildCancel,
        [CommandDisplayName("RAID Build Fail")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDBuildFail,
        [CommandDisplayName("RAID Degrade")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDDegrade,
        [CommandDisplayName("RAID Rebuild")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDRebuild,
        [CommandDisplayName("RAID Fail")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDFail,
        [CommandDisplayName("RAID Rebuild Fail")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDRebuildFail,
        [CommandDisplayName("iSCSI Disconnect")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        iSCSIDisconnect,
        [CommandDisplayName("Being Update")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        BeingUpdate,
        [CommandDisplayName("Internal HDD Connect")]
        [AssociatedTransition(Transitions.NotReady)]
        InternalHDDConnect,
        /// <summary>
        /// BatteryFail maps to Resetting, the only member that does.
        /// </summary>
        [CommandDisplayName("Battery Fail")]
        [AssociatedTransition(Transitions.Resetting)]
        BatteryFail,
        [CommandDisplayName("Record Frame Drop")]
        [AssociatedTransition(Transitions.RecordingVideoError)]
        RecordFrameDrop,
        [CommandDisplayName("Dual SMPS Fail")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        DualSMPSFail,
        [CommandDisplayName("USB HDD Connect")]
        [AssociatedTransition(Transitions.Opened)]
        USBHDDConnect,
        [CommandDisplayName("DSP Display")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        DSPDisplay,
        [CommandDisplayName("DSPVA System")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        DSPVASystem,
        [CommandDisplayName("AMD Load Fail")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        AMDLoadFail,
        [CommandDisplayName("RAID Device Add")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDDeviceAdd,
        [CommandDisplayName("RAID Record Restriction")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDRecordRestriction,
        [CommandDisplayName("Alarm Reset")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        AlarmReset,
        [CommandDisplayName("New FW Available")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        NewFWAvailable,
        [CommandDisplayName("Password Change")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        PasswordChange,
        [CommandDisplayName("Config Restore")]
        [AssociatedTransition(Transitions.Disarmed)]
        ConfigRestore,
        [CommandDisplayName("Emergency Trigger")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        EmergencyTrigger,
        [CommandDisplayName("Internal HDD Warmup")]
        [AssociatedTransition(Transitions.NotReady)]
        InternalHDDWarmup,
        [CommandDisplayName("G-Sensor Event")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        GSensorEvent,
        [CommandDisplayName("GPS Disconnect")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        GPSDisconnect,
        [CommandDisplayName("WiFi Signal Changed")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        WiFiSignalChanged
    }
    /// <summary>
    /// VideoMode has no display names, so the member name is the only text used in JSON. Unknown is
    /// value zero and therefore the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum VideoMode
    {
        Unknown,
        Auto,
        Manual
    }

    /// <summary>
    /// As with the other video enums, the name is the JSON text. Deactive and Covert1 and Covert2
    /// keep their spelling because a rename would change what is written and what is accepted when
    /// reading.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum VideoSourceState
    {
        Unknown,
        Deactive,
        On,
        Off,
        Covert1,
        Covert2
    }

    /// <summary>
    /// Unknown is value zero, so a default VideoType is Unknown and not a real signal standard.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum VideoType
    {
        Unknown,
        NTSC,
        PAL,
        AHD,
        TVI,
        CVI,
        CVBS
    }
    /// <summary>
    /// Unlike the other enums, TransportProtocol has no Unknown member. TCP is value zero, so an
    /// unset or default TransportProtocol is TCP. Adding an Unknown first would turn existing
    /// defaults into Unknown and shift UDP's value.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum TransportProtocol
    {
        /// <summary>
        /// TCP must stay first to remain the default.
        /// </summary>
        TCP,
        UDP
    }
}
