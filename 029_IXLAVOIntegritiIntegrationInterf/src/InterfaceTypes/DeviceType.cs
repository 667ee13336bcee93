namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Members number from zero in declaration order; new device kinds belong at the end so stored
    /// or exchanged numeric values keep their meaning.
    /// </summary>
    public enum DeviceType
    {
        Unknown,
        Recorder,
        Camera,
        IntercomSystem,
        IntercomPoint,
        GenericDevice,
        LockerSystem,
        Locker,
        RTLSSystem,
        BiometricSystem,
        ThirdPartyDoorSystem,
        Scanner,
        BiometricReader,
        ScannerSystem,
        MobileCredentialSystem,
        MobileCredentialPool,
        ExternalEncoder,
        ImageCredentialModule,
        IntegratedSensorDevice,
        Alarm,
        Controller,
        ControlPoint,
        AccessReader,
        Door,
        Video,
        WebCam,
        ScanOutput,
        ScanDualDigitalOutput,
        ScanInput,
        ScanDualInput,
        ScanGSS,
        ScanGenericIntegration2Port,
        ScanAPRedIntercom,
        ScanAPGreenIntercom,
        ScanAperio,
        ScanKeylocker,
        ScanMobileLocator,
        ScanTabletSmartServices,
        // 074: the directory sync's device (next free value)
        Workstation,

        // A call point under an intercom server (076's commands go through its parent's link).
        IntercomCallpoint,

        // 056: the magic-key system related to a lock server (next free value).
        MagicKeyIntegratedSystem,

        // Names that plugins use for the same values.
        // The lock plug-in (056): its lock server, an encoder reader under it and the mobile-credential counter under it.
        IQ8xKS = ThirdPartyDoorSystem,
        // The lock plug-in (077): its lock system.
        DormakabaController = ThirdPartyDoorSystem,
        PersistedController = ExternalEncoder,
        PersistedCounter = MobileCredentialPool,
        Intercom = IntercomPoint,
        Station = IntercomPoint,
        Integriti_Intercom = IntercomPoint,
        Audio = IntercomSystem,
        IntercomController = IntercomSystem,
        IntercomGateway = IntercomSystem,
        // 079's system-wide commands name the intercom system so (its invoker runs them on type 3).
        Group = IntercomSystem,
        NVR = Recorder,
        Server = Recorder,
        CctvCamera = Camera,
        CCTVCamera = Camera,
        // 068: a camera on a recorder, reached over TCP/IP.
        TcpIpDevice = Camera,
        EXTERNAL_ENCODER = ExternalEncoder,
        MobileAccessPlugin = MobileCredentialSystem,
        // The mobile credential plug-in (038) names its one device (GetCreatableDeviceTypes) so too.
        ExternalCredentialGenerator = MobileCredentialSystem,
        ExternalReader = MobileCredentialSystem,
        CyvoLin = MobileCredentialSystem,
        None = Unknown,
        NotSet = Unknown,
        Undefined = Unknown,
        VideoServer = Recorder,
        // The key-cabinet plug-in's (007) new device: a controller.
        PeripheralController = Controller,

        // The QR code credential plug-in's device is an image credential module.
        ExternalCredentialReaderQRCode = ImageCredentialModule,

        // The visitor service plug-in's (082) device stands for no hardware.
        VirtualDevice = GenericDevice,

        // A scanner integration's new device is its scanner system.
        ScannerClient = ScannerSystem,

        // The VMS plug-in (053): a recorder is a direct device, which holds the connection and the
        // infrastructure commands; its cameras are its children.
        Direct = Recorder,
        Infrastructure = Recorder,
        VirtualChild = Recorder,
        Child = Camera,
        // The IR video recorder plug-in (069): its commands name the camera as IntegritiVideo and
        // the recorder (whose alarm outputs ControlOutput sets) as BRAROZO; its persisted connection
        // marks a recorder it has not yet asked as UNDEFINED and a standalone camera as CCTV.
        IntegritiVideo = Camera,
        BRAROZO = Recorder,
        UNDEFINED = Unknown,
        CCTV = Camera,
        // 075's commands: its intercom points (IO) and its intercom server (PACKAGE, Control_Surface_TFT).
        IO = IntercomPoint,
        PACKAGE = IntercomSystem,
        Control_Surface_TFT = IntercomSystem,

        // 078's tag server device, on which its commands run.
        GuardRfidTag = RTLSSystem,
        Interface = RTLSSystem
    }
}
