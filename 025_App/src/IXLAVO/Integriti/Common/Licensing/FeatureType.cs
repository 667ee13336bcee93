/*
 * Enumerates licensable features as 16-bit codes, giving each member a display text through
 * IRDescription and, for some, an Edition attribute naming the LicenseTier that includes it, with
 * an optional Count. The TypeConverter attribute makes ComponentModel-based code convert values of
 * this type through EnumDescriptionTypeConverter. Retired codes stay declared with Obsolete, so
 * stored numbers still map to a member. The members after ResetBlobStore add further codes and
 * alias names that reuse existing values, so one number can carry several names.
 */
using System;
using System.ComponentModel;
using App.Mqtt;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Licensing
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum FeatureType : UInt16
    {
        /// <summary>
        /// None is 0, which is also default(FeatureType), so an unassigned field reads as None.
        /// </summary>
        [IRDescription("(None)")]
        None = 0x0,
        [IRDescription("Server Activation")]
        ServerActivation = 0x1,
        /// <summary>
        /// Only three members set Count: 1 here, Int32.MaxValue on AdditionalCCTVCamera_X8 and 2 on
        /// ClientSeat; the other Edition attributes give a tier alone.
        /// </summary>
        [IRDescription("Controller Connections"), Edition(LicenseTier.Express, Count = 1)]
        Controller_Connection = 0x2,
        /// <summary>
        /// Obsolete members keep their codes reserved so saved values still parse; naming them in
        /// code draws an obsolete warning at build time, and a new member given one of these codes
        /// would simply become an alias of it.
        /// </summary>
        [Obsolete("From Version 20 - Replaced by 'Client Seat'")]
        [IRDescription("Client Connection (Fixed)")]
        PreSimplifi_FixedClient_X1 = 0x3,
        [Obsolete("From Version 20 - Replaced by 'Client Seat'")]
        [IRDescription("Client Connection (Floating)")]
        PreSimplifi_FloatingClient_X1 = 0x4,
        [IRDescription("CCTV Integration (32 Cameras)"), Edition(LicenseTier.Business)]
        FirstCCTVCameras_X32 = 0x5,
        /// <summary>
        /// Int32.MaxValue is the largest int, far above the 1 and 2 set elsewhere.
        /// </summary>
        [IRDescription("CCTV Integration (8 Cameras)"), Edition(LicenseTier.Corporate, Count = Int32.MaxValue)]
        AdditionalCCTVCamera_X8 = 0x6,
        [IRDescription("Contoso Doors")]
        SoftwareDoors_X1 = 0x7,
        [IRDescription("Enable WELLEVIO Protocol Log")]
        EnableWELLEVIOProtocolLog = 0x8,
        [IRDescription("WELLEVIO Protocol Log Viewer")]
        EnableWELLEVIOProtocolLogViewer = 0x9,
        [IRDescription("Concept Migration Utility")]
        EnableMigrationUtility = 0xa,
        [IRDescription("Rest API - Advanced Read")]
        ThirdPartyIFaceRead = 0xb,
        [IRDescription("Rest API - Advanced Write")]
        ThirdPartyIFaceWrite = 0xc,
        [IRDescription("Rest API - Advanced Control")]
        ThirdPartyIFaceControl = 0xd,
        [IRDescription("Communicator"), Edition(LicenseTier.Professional)]
        Communicator = 0xe,
        [IRDescription("Advanced Alerts & Operator Challenge"), Edition(LicenseTier.Corporate)]
        AdvancedAlertFeatures = 0xf,
        [IRDescription("DUIM"), Edition(LicenseTier.Professional)]
        DUIM = 0x10,
        [Obsolete("From Version 20 - License no longer required")]
        [IRDescription("Allow Remote")]
        AllowRemote = 0x11,
        [IRDescription("Pro Upgrade for Express")]
        ExpressToProUpgrade = 0x12,
        [IRDescription("Photo ID"), Edition(LicenseTier.Professional)]
        PhotoID = 0x13,
        [IRDescription("AURM - Adaptive User Rotation Module")]
        AURM = 0x14,
        [IRDescription("Event Review I/O Communications")]
        ReviewIO = 0x15,
        [IRDescription("Intercom Integration")]
        IntercomIntegration = 0x16,
        [IRDescription("Advanced Reports"), Edition(LicenseTier.Business)]
        AdvancedRepots = 0x17,
        [IRDescription("User Qualifications"), Edition(LicenseTier.Corporate)]
        UserQualifications = 0x18,
        /// <summary>
        /// Two separate attribute lists on one member act the same as the comma-joined form used on
        /// the other lines.
        /// </summary>
        [IRDescription("Active Directory Operators")]
        [Edition(LicenseTier.Business)]
        ActiveDirectoryOperators = 0x19,
        [IRDescription("Active Directory Users"), Edition(LicenseTier.Business)]
        ActiveDirectoryUsers = 0x1a,
        [IRDescription("Elevator Management (Lift HLI)")]
        LiftHLI = 0x1b,
        [IRDescription("Smart Phone App Interface"), Edition(LicenseTier.Professional)]
        SmartPhoneAppXMLInterface = 0x1c,
        [IRDescription("Premium Controller Site")]
        HealthClubSite = 0x1d,
        [IRDescription("Version License")]
        VersionLicense = 0x1e,
        [IRDescription("Key Locker Integration")]
        KeyLocker = 0x1f,
        [Obsolete("From Version 16 - IACs simply count as controllers")]
        [IRDescription("Permit IAC's Counted As Controller Connections")]
        IACCountedAsControllers = 0x20,
        [Obsolete("From Version 20 - Pro and above allow unlimited controller connections")]
        [IRDescription("Permit Unlimited IAC Connections")]
        IACConnectionsAllowedForFree = 0x21,
        [IRDescription("Visitor Management (Integration)")]
        VisitorManagementIntegration = 0x22,
        [Obsolete("From Version 20 - Replaced by 'Client Seat'")]
        [IRDescription("Legacy Web Client")]
        PreSimplifi_WebInterface_X1 = 0x23,
        [IRDescription("SNMP & Health Monitor"), Edition(LicenseTier.Corporate)]
        SystemHealthMonitor = 0x24,
        [IRDescription("RightCrowd Integration")]
        RightCrowdIntegration = 0x25,
        [IRDescription("3rd Party API Evaluation Key")]
        Trial3rdPartyAPIEvaluation = 0x26,
        [IRDescription("VingCard Integration")]
        VingCardMasterIntegration = 0x27,
        [Obsolete("From Version 20 - Uses 'VingCard Integration'")]
        [IRDescription("VingCard Integration – Slave")]
        VingCardSlaveIntegration = 40,
        [IRDescription("Milestone XProtect Access Integration")]
        MilestoneACMIntegration = 0x29,
        [Obsolete("From Version 20 - Replaced by 'RTLS Integration'")]
        [IRDescription("Stanley Real Time Location System (RTLS) Integration")]
        StanleyRTLSIntegration = 0x2a,
        [IRDescription("Biometric Reader Integration")]
        [Obsolete("No associated KeyPoint license")]
        BiometricReaderIntegration = 0x2b,
        [IRDescription("3rd Party Doors")]
        ThirdPartyDoor = 0x2c,
        [IRDescription("Server Nodes (HA & Load Spreading)")]
        HighAvailabilityMultiActivation = 0x2d,
        [Obsolete("From Version 20 - Included with CCTV Camera license")]
        [IRDescription("Licence Plate Recognition Integration")]
        LicencePlateRecognitionIntegration = 0x2e,
        [IRDescription("IP Xmit")]
        IPXmitService = 0x2f,
        [IRDescription("XML Muster Point Interface")]
        MobileReaderInface = 0x30,
        [IRDescription("RTLS Integration")]
        RTLSIntegration = 0x31,
        [IRDescription("Guard Tour"), Edition(LicenseTier.Corporate)]
        GuardTour = 0x32,
        [Obsolete("From Version 20 - Replaced by 'Intercom Integration'")]
        [IRDescription("CellGuard Intercom Integration")]
        CellGuardIntegration = 0x33,
        [IRDescription("Veldadex Lift HLI Integration")]
        [Obsolete("From Version 20 - Replaced by 'Elevator Management (Lift HLI)'")]
        VeldadexLiftIntegration = 0x34,
        [IRDescription("HID Mobile Credentials (Counted)")]
        [Obsolete("From Version 20 - Replaced by 'Mobile Credential Management'")]
        HIDMobileCredentialsCounted = 0x35,
        [IRDescription("Mobile Credential Management Integration")]
        MobileCredentialIntegration = 0x36,
        [IRDescription("Modbus TCP Slave Service")]
        ModbusTcpSlaveService = 0x37,
        [IRDescription("Partitioned System")]
        PartitionedSystems = 0x38,
        [IRDescription("Biometric Management Integration")]
        BiometricManagementIntegration = 0x39,
        [IRDescription("Ixdalin Security Escort Integration")]
        [Obsolete("From Version 20 - Replaced by 'RTLS Integration'")]
        IxdalinSecurityEscortIntegration = 0x3a,
        [Edition(LicenseTier.Professional, Count = 2), IRDescription("Client Seat")]
        ClientSeat = 0x3b,
        [IRDescription("Business Upgrade for Pro")]
        ProToBusinessUpgrade = 0x3c,
        [IRDescription("Corporate Upgrade for Business")]
        BusinessToCorporateUpgrade = 0x3d,

        [IRDescription("Premium SMA Support")]
        PremiumSMASupport = 0x3e,
        [IRDescription("Premium SMA Support (24x7)")]
        TechSupport24x7 = 0x3f,

        [IRDescription("Web Interface"), Edition(LicenseTier.Business)]
        WebInterface = 0x40,
        [IRDescription("Controller Emulator")]
        EnableIntegritiEmulator = 0x41,
        [IRDescription("OAuth Authentication"), Edition(LicenseTier.Business)]
        OAuthAuthentication = 0x42,
        [IRDescription("Visitor Management (Built-In)"), Edition(LicenseTier.Business)]
        VisitorManagement = 0x43,
        [IRDescription("Sensor Integration")]
        SensorIntegration = 0x44,
        /// <summary>
        /// These three codes, 0x45 to 0x47, are Obsolete, yet the alias block below still points
        /// CommServicesEventUpload, ENROLMENT_MANAGEMENT and RestApiAdvanced at two of them.
        /// </summary>
        [IRDescription("Rest API - Alert Management"), Obsolete("Never publicly released")]
        ThirdPartyIFaceAlertManagement = 0x45,
        [IRDescription("Rest API - Review IO"), Obsolete("Never publicly released")]
        ThirdPartyIFaceReviewIO = 0x46,
        [IRDescription("Rest API - Basic Status And Control"), Obsolete("Never publicly released")]
        ThirdPartyIFaceBasicStatusAndControl = 0x47,
        [IRDescription("Rest API - Unlock Integration")]
        UnlockIntegrationLicense = 0x48,
        [IRDescription("Managed Biometric Reader")]
        ManagedBiometricReader = 0x49,
        [IRDescription("Web Interface Client Seat")]
        WebClientSeat = 0x4A,
        [IRDescription("IXLAVO Mobile Access Credentials (Counted)")]
        IRMobileAccessCredentialsCounted = 0x4B,
        [IRDescription("Id Scanner Integration"), Edition(LicenseTier.Business)]
        IdScannerIntegration = 0x4C,
        [IRDescription("IoT Sensor (Counted)")]
        IotSensorCounted = 0x4D,
        [IRDescription("Parking Management Integration")]
        ParkingManagementIntegration = 0x4E,
        [IRDescription("Response Plans")]
        ResponsePlans = 0x4F,
        [IRDescription("Integration Plugins")]
        IntegrationPlugins = 0x50,

        /// <summary>
        /// 0x7F stands apart from the main run, which ends at 0x50; the later members fill 0x51 to
        /// 0x5A beneath it.
        /// </summary>
        [IRDescription("Integriti Bundle")]
        BundleLicenseKey = 0x7F,

        /// <summary>
        /// 0x101 and 0x201 differ from ServerActivation (0x1) only above the low byte, so any code
        /// that cuts a value to 8 bits sees all three as 0x1.
        /// </summary>
        [IRDescription("Reset Node Locked Clients")]
        ResetNodeLockedClients = 0x101,
        [IRDescription("Reinitialize Secure Store")]
        ResetBlobStore = 0x201,
        /// <summary>
        /// PhotoId is an alias with the same value, 0x13, as PhotoID; Enum.Parse accepts either
        /// name, but ToString on 0x13 may return either one, since .NET does not define which name
        /// wins for duplicate values.
        /// </summary>
        PhotoId = PhotoID,

        // Features the server's licence manager (020 LicenseManager/LicenseManager2) adds, with no
        // stored code of their own above.
        [IRDescription("Users")]
        Users = 0x51,
        /// <summary>
        /// These codes continue from 0x51 to 0x5A; each needs its explicit value, because a bare
        /// member takes the previous one plus one, so right after PhotoId it would get 0x14 and
        /// collide with AURM.
        /// </summary>
        [IRDescription("Standard Edition")]
        StandardEdition = 0x52,
        [IRDescription("Enterprise Edition")]
        EnterpriseEdition = 0x53,
        [IRDescription("Trial Licence")]
        TrialLicense = 0x54,
        [IRDescription("Reporting Client")]
        ReportingClient = 0x55,
        [IRDescription("Cardholder Registration Terminal")]
        CardholderRegistrationTerminal = 0x56,
        [IRDescription("Mobile Client")]
        MobileClient = 0x57,
        [IRDescription("Integration Client")]
        IntegrationClient = 0x58,
        [IRDescription("Serial Adapters")]
        SerialAdapters = 0x59,
        [IRDescription("Legacy Cameras")]
        LegacyCameras = 0x5A,

        // Names the server's intercom and visitor services ask for.
        PlatformToIntercomIntegration = IntercomIntegration,
        /// <summary>
        /// VisitorManagers equals VisitorManagementIntegration (0x22), not the built-in
        /// VisitorManagement (0x43), so the two visitor licences stay separate.
        /// </summary>
        VisitorManagers = VisitorManagementIntegration,
        /// <summary>
        /// Attributes belong to the declared field, so reflecting on an alias field such as this
        /// one finds no IRDescription or Edition; only SystemHealthMonitor carries the Corporate
        /// tier for 0x24.
        /// </summary>
        IntegriPushHealthMonitor = SystemHealthMonitor,

        // Names the client's editors check the same features under.
        AdvancedReports = AdvancedRepots,
        /// <summary>
        /// DATABASE_ALERTS shares 0x0F with AdvancedAlertFeatures, so checks under either name test
        /// the same licence.
        /// </summary>
        DATABASE_ALERTS = AdvancedAlertFeatures,
        // Several servers sharing one system (message bus between servers, controllers on several servers): the multi-activation feature
        MultiServer = HighAvailabilityMultiActivation,

        // The XML web service's licence (its query/control samples check it)
        XmlWebService = SmartPhoneAppXMLInterface,

        // names the xml web service (020 WebServiceListener/RequestHandler2) and its documentation pages check: the third-party interface features
        CommServicesIsEnabled = ThirdPartyIFaceRead,
        /// <summary>
        /// CommServicesIsEnabled, CommServicesCardDownload, CUSTOM_CODING_SDK, AuditTrail and
        /// RestApi all equal 0x0B, so nothing holding a FeatureType value can tell them apart.
        /// </summary>
        CommServicesCardUpload = ThirdPartyIFaceWrite,
        CommServicesCardDownload = ThirdPartyIFaceRead,
        /// <summary>
        /// Upload and download map to different features: CommServicesEventUpload is 0x46, while
        /// CommServicesEventDownload is ReviewIO, 0x15.
        /// </summary>
        CommServicesEventUpload = ThirdPartyIFaceReviewIO,
        CommServicesEventDownload = ReviewIO,
        ENROLMENT_MANAGEMENT = ThirdPartyIFaceAlertManagement,
        /// <summary>
        /// ENROLMENT_MANAGEMENT_ASYNC shares 0x0C with CommServicesCardUpload and RestApiWrite,
        /// unlike ENROLMENT_MANAGEMENT above, which is 0x45.
        /// </summary>
        ENROLMENT_MANAGEMENT_ASYNC = ThirdPartyIFaceWrite,
        INVOKE_ACTIONS = ThirdPartyIFaceControl,
        CUSTOM_CODING_SDK = ThirdPartyIFaceRead,
        /// <summary>
        /// WebsiteLogin is 0x40, the WebInterface code that carries the Business tier.
        /// </summary>
        WebsiteLogin = WebInterface,
        AuditTrail = ThirdPartyIFaceRead,
        IntegritiPlatform = ThirdPartyIFaceControl,
        RestApi = ThirdPartyIFaceRead,
        RestApiWrite = ThirdPartyIFaceWrite,
        RestApiControl = ThirdPartyIFaceControl,
        /// <summary>
        /// RestApiAdvanced equals 0x45, the same value as ENROLMENT_MANAGEMENT.
        /// </summary>
        RestApiAdvanced = ThirdPartyIFaceAlertManagement
    }
}
