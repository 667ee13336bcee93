/*
 * Declares the enumerations for system log entries, system events, video settings and transport
 * protocol, with only declarations and attributes and no executable logic. Each enum type carries
 * a Newtonsoft.Json JsonConverter attribute, so Json.NET passes every value of these types through
 * JsonStringToEnumConverter when reading or writing JSON. The two system enums also name
 * EnumDescriptionTypeConverter for System.ComponentModel conversion. Their members carry
 * IRDescription strings, and SystemEventType members also carry an AssociatedTransition;
 * attributes are visible only through reflection. No member has an explicit value, so numbers
 * follow declaration order from zero, and reordering renumbers them.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using IXLAVO.Integration.Util;
using Newtonsoft.Json.Converters;
using IXLAVO.Integriti.Integration.Interface;
using PluginSupport;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace HanwhaTechwinPlugin
{
    /// <summary>
    /// TypeConverterAttribute makes TypeDescriptor.GetConverter return EnumDescriptionTypeConverter
    /// for this type, and JsonConverterAttribute makes Json.NET use JsonStringToEnumConverter for
    /// every SystemLogType it reads or writes; SystemEventType below has the same pair.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum SystemLogType
    {
        /// <summary>
        /// Values are implicit: Unknown is 0 and each following member is one more, up to
        /// FanStopped at 131. Inserting or removing a member anywhere but the end renumbers
        /// everything after it and changes the meaning of any number already stored or sent.
        /// Unknown is also default(SystemLogType), the value of an unset field or of a cast from 0.
        /// </summary>
        [IRDescription("Unknown")]
        Unknown,
        /// <summary>
        /// The IRDescription text can differ from the member name, for example the space in "Power
        /// On" against PowerOn; editing the string changes neither the member's name nor its
        /// number.
        /// </summary>
        [IRDescription("Power On")]
        PowerOn,
        [IRDescription("Power Off")]
        PowerOff,
        [IRDescription("Power Reboot")]
        PowerReboot,
        [IRDescription("Configuration Change")]
        ConfigChange,
        [IRDescription("Backup")]
        Backup,
        [IRDescription("Firmware Update")]
        FWUpdate,
        [IRDescription("Factory Reset")]
        FactoryReset,
        /// <summary>
        /// Worked numbers: HDDFull is 8 here but 15 in SystemEventType, and PowerOn is 1 here but 9
        /// there. The two enums can therefore be related only by name, not by casting the integer
        /// from one to the other.
        /// </summary>
        [IRDescription("HDD Full")]
        HDDFull,
        [IRDescription("HDD Fail")]
        HDDFail,
        [IRDescription("HDD None")]
        HDDNone,
        [IRDescription("Fan Error")]
        FanError,
        [IRDescription("SD Format")]
        SDFormat,
        [IRDescription("SD Fail")]
        SDFail,
        [IRDescription("SD Full")]
        SDFull,
        [IRDescription("SD Insert")]
        SDInsert,
        [IRDescription("SD Remove")]
        SDRemove,
        [IRDescription("Network")]
        Network,
        [IRDescription("Time Change")]
        TimeChange,
        [IRDescription("Record")]
        Record,
        [IRDescription("Configuration Backup")]
        ConfigurationBackup,
        [IRDescription("Configuration Restore")]
        ConfigurationRestore,
        [IRDescription("NAS Format")]
        NASFormat,
        [IRDescription("NAS Fail")]
        NASFail,
        [IRDescription("NAS Full")]
        NASFull,
        [IRDescription("NAS Connect")]
        NASConnect,
        [IRDescription("NAS Disconnect")]
        NASDisconnect,
        [IRDescription("Local Setup Start")]
        LocalSetupStart,
        [IRDescription("Local Setup End")]
        LocalSetupEnd,
        [IRDescription("Remote Setup")]
        RemoteSetup,
        [IRDescription("Playback Start")]
        PlaybackStart,
        [IRDescription("Playback End")]
        PlaybackEnd,
        [IRDescription("Codec Error")]
        CodecError,
        [IRDescription("System Upgrade")]
        SystemUpgrade,
        [IRDescription("Disk Full")]
        DiskFull,
        [IRDescription("Disk Fail")]
        DiskFail,
        [IRDescription("Recover From Power Fail")]
        RecoverFromPowerFail,
        [IRDescription("Backup Start")]
        BackupStart,
        [IRDescription("Backup End")]
        BackupEnd,
        [IRDescription("Backup Stop")]
        BackupStop,
        [IRDescription("Backup Fail")]
        BackupFail,
        [IRDescription("Backup Overwrite")]
        BackupOverwrite,
        [IRDescription("Internal HDD Erase")]
        InternalHDDErase,
        [IRDescription("External HDD Erase")]
        ExternalHDDErase,
        [IRDescription("USB HDD Erase")]
        USBHDDErase,
        [IRDescription("USB Memory Erase")]
        USBMemoryErase,
        [IRDescription("Stream Corrupt")]
        StreamCorrupt,
        [IRDescription("Manual Record Start")]
        ManualRecordStart,
        [IRDescription("Manual Record End")]
        ManualRecordEnd,
        [IRDescription("Overwrite Decoding")]
        OverwriteDecoding,
        [IRDescription("Decoder Restart")]
        DecoderRestart,
        [IRDescription("HDD Error")]
        HDDError,
        [IRDescription("PTZ Mode In")]
        PTZModeIn,
        [IRDescription("PTZ Mode Out")]
        PTZModeOut,
        /// <summary>
        /// RecordingError is 54 here and 25 in SystemEventType, another case where the same name
        /// carries different numbers in the two enums.
        /// </summary>
        [IRDescription("Recording Error")]
        RecordingError,
        [IRDescription("Network Backup Start")]
        NetworkBackupStart,
        [IRDescription("Network Backup End")]
        NetworkBackupEnd,
        [IRDescription("Network Backup Stop")]
        NetworkBackupStop,
        [IRDescription("Auto-Delete Start")]
        AutoDeleteStart,
        [IRDescription("Auto-Delete End")]
        AutoDeleteEnd,
        [IRDescription("Password Change")]
        PasswordChange,
        [IRDescription("Reboot External HDD")]
        RebootExternalHDD,
        [IRDescription("Frame Fan Fail")]
        FrameFanFail,
        [IRDescription("Frame Fan Repair")]
        FrameFanRepair,
        [IRDescription("CPU Fan Fail")]
        CPUFanFail,
        [IRDescription("CPU Fan Repair")]
        CPUFanRepair,
        [IRDescription("Left Fan Fail")]
        LeftFanFail,
        [IRDescription("Left Fan Repair")]
        LeftFanRepair,
        [IRDescription("Right Fan Fail")]
        RightFanFail,
        [IRDescription("Right Fan Repair")]
        RightFanRepair,
        [IRDescription("Emergency Reset")]
        EmergencyReset,
        [IRDescription("Net Cam Traffic Overflow")]
        NetCamTrafficOverflow,
        [IRDescription("Net Cam Traffic Release")]
        NetCamTrafficRelease,
        [IRDescription("Dual SMPS Fail")]
        DualSMPSFail,
        [IRDescription("Dual SMPS Repair")]
        DualSMPSRepair,
        [IRDescription("iSCSI Attach")]
        iSCSIAttach,
        [IRDescription("iSCSI Detach")]
        iSCSIDetach,
        [IRDescription("iSCSI Connect")]
        iSCSIConnect,
        [IRDescription("iSCSI Disconnect")]
        iSCSIDisconnect,
        [IRDescription("Record Frame Drop")]
        RecordFrameDrop,
        /// <summary>
        /// The four numbered alarm outputs are separate members, AlarmOut1 to AlarmOut4 at 80 to
        /// 83, followed by AlarmOutBeep at 84. No member exists for a fifth output, so a higher
        /// output number has nothing to map to in this enum.
        /// </summary>
        [IRDescription("Alarm Out 1")]
        AlarmOut1,
        [IRDescription("Alarm Out 2")]
        AlarmOut2,
        [IRDescription("Alarm Out 3")]
        AlarmOut3,
        [IRDescription("Alarm Out 4")]
        AlarmOut4,
        [IRDescription("Alarm Out Beep")]
        AlarmOutBeep,
        /// <summary>
        /// Each of the four network ports has its own Connect and Disconnect pair, running from
        /// Net1Connect at 85 to Net4Disconnect at 92, so a port number and a state must be combined
        /// to pick one member.
        /// </summary>
        [IRDescription("Net 1 Connect")]
        Net1Connect,
        [IRDescription("Net 1 Disconnect")]
        Net1Disconnect,
        [IRDescription("Net 2 Connect")]
        Net2Connect,
        [IRDescription("Net 2 Disconnect")]
        Net2Disconnect,
        [IRDescription("Net 3 Connect")]
        Net3Connect,
        [IRDescription("Net 3 Disconnect")]
        Net3Disconnect,
        [IRDescription("Net 4 Connect")]
        Net4Connect,
        [IRDescription("Net 4 Disconnect")]
        Net4Disconnect,
        [IRDescription("USB HDD Connect")]
        USBHDDConnect,
        [IRDescription("USB HDD Disconnect")]
        USBHDDDisconnect,
        [IRDescription("DSP VA System Start")]
        DSPVASystemStart,
        [IRDescription("DSP VA System Fault")]
        DSPVASystemFault,
        [IRDescription("DSP VA AMD Load Fail")]
        DSPVAAMDLoadFail,
        [IRDescription("DSP VA AMD Start")]
        DSPVAAMDStart,
        [IRDescription("DSP VA AMD Reset")]
        DSPVAAMDReset,
        [IRDescription("DSP Display Start")]
        DSPDisplayStart,
        [IRDescription("DSP Display Fail")]
        DSPDisplayFail,
        [IRDescription("Battery Fail Recover")]
        BatteryFailRecover,
        [IRDescription("Net Cam Connect")]
        NetCamConnect,
        [IRDescription("Net Cam Disconnect")]
        NetCamDisconnect,
        [IRDescription("Net Profile Replace")]
        NetProfileReplace,
        [IRDescription("Net Profile Restore")]
        NetProfileRestore,
        [IRDescription("Video Loss Record Profile Replace")]
        VideoLossRecordProfileReplace,
        [IRDescription("Video Loss Record Profile Restore")]
        VideoLossRecordProfileRestore,
        [IRDescription("Record Start")]
        RecordStart,
        [IRDescription("Record End")]
        RecordEnd,
        [IRDescription("RAID Enable")]
        RAIDEnable,
        [IRDescription("RAID Disable")]
        RAIDDisable,
        [IRDescription("RAID Setup")]
        RAIDSetup,
        [IRDescription("RAID Build Start")]
        RAIDBuildStart,
        [IRDescription("RAID Build End")]
        RAIDBuildEnd,
        [IRDescription("RAID Build Cancel")]
        RAIDBuildCancel,
        [IRDescription("RAID Build Fail")]
        RAIDBuildFail,
        [IRDescription("RAID Degrade")]
        RAIDDegrade,
        [IRDescription("RAID Rebuild Start")]
        RAIDRebuildStart,
        [IRDescription("RAID Rebuild End")]
        RAIDRebuildEnd,
        [IRDescription("RAID Rebuild Fail")]
        RAIDRebuildFail,
        [IRDescription("RAID Fail")]
        RAIDFail,
        [IRDescription("Internall HDD Connect")]
        InternalHDDConnect,
        [IRDescription("Internal HDD Disconnect")]
        InternalHDDDisconnect,
        [IRDescription("Database Full")]
        DatabaseFull,
        [IRDescription("Database Remove")]
        DatabaseRemove,
        [IRDescription("USB WiFi Connect")]
        USBWIFIConnect,
        [IRDescription("USB WiFi Disconnect")]
        USBWIFIDisconnect,
        [IRDescription("G-Sensor Event")]
        GSensorEvent,
        [IRDescription("GPS Disconnect")]
        GPSDisconnect,
        /// <summary>
        /// FanStopped is last and holds 131; members appended after it leave every existing number
        /// unchanged.
        /// </summary>
        [IRDescription("Fan Stopped")]
        FanStopped
    }

    /// <summary>
    /// Each SystemEventType member pairs an IRDescription string with exactly one
    /// AssociatedTransition value from Transitions. The mapping is many to one, so a transition
    /// alone cannot tell which event produced it. Numbering again starts at 0 with Unknown and ends
    /// at 57 with WiFiSignalChanged, independent of SystemLogType.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum SystemEventType
    {
        /// <summary>
        /// Unknown, the default value, is tied to General_Fault_Tampered rather than to a neutral
        /// transition, so an unset SystemEventType field carries that transition wherever the
        /// attribute is looked up.
        /// </summary>
        [IRDescription("Unknown")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        Unknown,
        /// <summary>
        /// AlarmInput and AlarmOutput both map to Transitions.Active, so the attribute alone does
        /// not separate an input from an output.
        /// </summary>
        [IRDescription("Alarm Input")]
        [AssociatedTransition(Transitions.Active)]
        AlarmInput,
        [IRDescription("Alarm Output")]
        [AssociatedTransition(Transitions.Active)]
        AlarmOutput,
        /// <summary>
        /// AudioOutput is the only member tied to Transitions.Muted.
        /// </summary>
        [IRDescription("Audio Output")]
        [AssociatedTransition(Transitions.Muted)]
        AudioOutput,
        [IRDescription("POS Keyword Match")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        POSKeywordMatch,
        /// <summary>
        /// All four fan errors, values 5 to 8, share Transitions.Fault, and they are the only
        /// members in this enum tied to it.
        /// </summary>
        [IRDescription("CPU Fan Error")]
        [AssociatedTransition(Transitions.Fault)]
        CPUFanError,
        [IRDescription("Frame Fan Error")]
        [AssociatedTransition(Transitions.Fault)]
        FrameFanError,
        [IRDescription("Left Fan Error")]
        [AssociatedTransition(Transitions.Fault)]
        LeftFanError,
        [IRDescription("Right Fan Error")]
        [AssociatedTransition(Transitions.Fault)]
        RightFanError,
        [IRDescription("Power On")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        PowerOn,
        [IRDescription("Power Reboot")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        PowerReboot,
        /// <summary>
        /// ConfigChange and ConfigRestore are the only two members mapped to Transitions.Disarmed.
        /// </summary>
        [IRDescription("Config Change")]
        [AssociatedTransition(Transitions.Disarmed)]
        ConfigChange,
        [IRDescription("Backup")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        Backup,
        [IRDescription("FW Update")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        FWUpdate,
        [IRDescription("Factory Reset")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        FactoryReset,
        /// <summary>
        /// HDDFull maps to NotReadyTamper and HDDFail to NotReadyFaultTamper, while HDDNone,
        /// InternalHDDErase, InternalHDDConnect and InternalHDDWarmup all map to plain NotReady, so
        /// disk members do not share one transition.
        /// </summary>
        [IRDescription("HDD Full")]
        [AssociatedTransition(Transitions.NotReadyTamper)]
        HDDFull,
        [IRDescription("HDD Fail")]
        [AssociatedTransition(Transitions.NotReadyFaultTamper)]
        HDDFail,
        [IRDescription("HDD None")]
        [AssociatedTransition(Transitions.NotReady)]
        HDDNone,
        /// <summary>
        /// Recording and RecordFiltering both map to Recording_Started, while RecordingError and
        /// RecordFrameDrop both map to RecordingVideoError, so the attribute separates started
        /// recording from recording trouble but not the individual causes.
        /// </summary>
        [IRDescription("Recording")]
        [AssociatedTransition(Transitions.Recording_Started)]
        Recording,
        [IRDescription("Time Change")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        TimeChange,
        [IRDescription("Network")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        Network,
        [IRDescription("Internal HDD Erase")]
        [AssociatedTransition(Transitions.NotReady)]
        InternalHDDErase,
        /// <summary>
        /// AdminLogin is the only member tied to Transitions.OtherAccessRestored.
        /// </summary>
        [IRDescription("Admin Login")]
        [AssociatedTransition(Transitions.OtherAccessRestored)]
        AdminLogin,
        [IRDescription("Record Filtering")]
        [AssociatedTransition(Transitions.Recording_Started)]
        RecordFiltering,
        [IRDescription("Net Cam Traffic Overflow")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        NetCamTrafficOverFlow,
        [IRDescription("Recording Error")]
        [AssociatedTransition(Transitions.RecordingVideoError)]
        RecordingError,
        [IRDescription("Overwrite Decoding")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        OverwriteDecoding,
        /// <summary>
        /// EndofFrame is the only member tied to Transitions.Removed.
        /// </summary>
        [IRDescription("End Of Frame")]
        [AssociatedTransition(Transitions.Removed)]
        EndofFrame,
        /// <summary>
        /// Every RAID member, RAIDEnable through RAIDRebuildFail plus RAIDDeviceAdd and
        /// RAIDRecordRestriction, eleven in all, maps to Transitions.Opened, as does USBHDDConnect.
        /// States as different as RAIDEnable and RAIDFail therefore produce the same transition,
        /// and only the member itself tells them apart.
        /// </summary>
        [IRDescription("RAID Enable")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDEnable,
        [IRDescription("RAID Setup")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDSetup,
        [IRDescription("RAID Building")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDBuilding,
        [IRDescription("RAID Build Cancel")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDBuildCancel,
        [IRDescription("RAID Build Fail")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDBuildFail,
        [IRDescription("RAID Degrade")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDDegrade,
        [IRDescription("RAID Rebuild")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDRebuild,
        [IRDescription("RAID Fail")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDFail,
        [IRDescription("RAID Rebuild Fail")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDRebuildFail,
        [IRDescription("iSCSI Disconnect")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        iSCSIDisconnect,
        [IRDescription("Being Update")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        BeingUpdate,
        [IRDescription("Internal HDD Connect")]
        [AssociatedTransition(Transitions.NotReady)]
        InternalHDDConnect,
        /// <summary>
        /// BatteryFail is the only member tied to Transitions.Resetting.
        /// </summary>
        [IRDescription("Battery Fail")]
        [AssociatedTransition(Transitions.Resetting)]
        BatteryFail,
        [IRDescription("Record Frame Drop")]
        [AssociatedTransition(Transitions.RecordingVideoError)]
        RecordFrameDrop,
        [IRDescription("Dual SMPS Fail")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        DualSMPSFail,
        [IRDescription("USB HDD Connect")]
        [AssociatedTransition(Transitions.Opened)]
        USBHDDConnect,
        [IRDescription("DSP Display")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        DSPDisplay,
        [IRDescription("DSPVA System")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        DSPVASystem,
        [IRDescription("AMD Load Fail")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        AMDLoadFail,
        [IRDescription("RAID Device Add")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDDeviceAdd,
        [IRDescription("RAID Record Restriction")]
        [AssociatedTransition(Transitions.Opened)]
        RAIDRecordRestriction,
        [IRDescription("Alarm Reset")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        AlarmReset,
        [IRDescription("New FW Available")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        NewFWAvailable,
        [IRDescription("Password Change")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        PasswordChange,
        [IRDescription("Config Restore")]
        [AssociatedTransition(Transitions.Disarmed)]
        ConfigRestore,
        [IRDescription("Emergency Trigger")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        EmergencyTrigger,
        [IRDescription("Internal HDD Warmup")]
        [AssociatedTransition(Transitions.NotReady)]
        InternalHDDWarmup,
        [IRDescription("G-Sensor Event")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        GSensorEvent,
        [IRDescription("GPS Disconnect")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        GPSDisconnect,
        /// <summary>
        /// WiFiSignalChanged is last at 57; appending after it keeps every existing number stable.
        /// </summary>
        [IRDescription("WiFi Signal Changed")]
        [AssociatedTransition(Transitions.General_Fault_Tampered)]
        WiFiSignalChanged
    }
    /// <summary>
    /// Unknown is 0 and therefore the default, so an unset VideoMode reads as Unknown rather than
    /// Auto; Auto is 1 and Manual is 2.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum VideoMode
    {
        Unknown,
        Auto,
        Manual
    }

    /// <summary>
    /// Values run from Unknown at 0 to Covert2 at 5. Deactive (1), On (2) and Off (3) are three
    /// distinct states, so Off and Deactive must not be treated as the same value.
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
    /// Unknown at 0 is the default, and the standards follow in order up to CVBS at 6.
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
    /// TransportProtocol has no Unknown member, so TCP at 0 is its default. An unset field or a
    /// cast from 0 reads as TCP, and only UDP at 1 can be told apart from a value that was never
    /// set.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum TransportProtocol
    {
        TCP,
        UDP
    }
}
