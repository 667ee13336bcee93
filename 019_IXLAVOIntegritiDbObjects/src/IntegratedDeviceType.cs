using System.Text;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Reflection;
using System.Drawing.Design;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects.Schematics;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the type of an <see cref="IntegratedDevice"/> object.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IntegratedDeviceType
    {
        /// <summary>
        /// A Vidsys VMS entity.
        /// </summary>
        [IRDescription("CCTV System")]
        Recorder,

        /// <summary>
        /// A recording device (Vidsys).
        /// </summary>
        [IRDescription("CCTV Camera")]
        Camera,

        /// <summary>
        /// A Doorfon exchange system
        /// </summary>
        [IRDescription("Intercom System")]
        IntercomSystem,

        /// <summary>
        /// A Doorfon call station system
        /// </summary>
        [IRDescription("Intercom Point")]
        IntercomPoint,

        /// <summary>
        /// A third party entity
        /// </summary>

        [IRDescription("Third Party System")]
        GenericDevice,

        /// <summary>
        /// A KeyWatcher cabinet.
        /// </summary>
        [IRDescription("Locker/Keylocker System")]
        LockerSystem,

        /// <summary>
        /// A KeyWatcher locker.
        /// </summary>
        [IRDescription("Locker/Keylocker")]
        Locker,

        /// <summary>
        /// An RTLS system
        /// </summary>
        [IRDescription("RTLS System")]
        RTLSSystem,

        /// <summary>
        /// Any external identity system
        /// </summary>
        [IRDescription("Biometric System")]
        BiometricSystem,

        /// <summary>
        /// A scanner.
        /// </summary>
        [IRDescription("Scanner")]
        Scanner,

        /// <summary>
        /// A biometric reader.
        /// </summary>
        [IRDescription("Biometric Reader")]
        BiometricReader,

        /// <summary>
        /// Takes the value after BiometricReader, so adding members above it shifts this number and
        /// the values after it.
        /// </summary>
        [IRDescription("Scanner System")]
        ScannerSystem,

        /// <summary>
        /// A mobile credential BLE server
        /// </summary>
        [IRDescription("Mobile Credential System")]
        MobileCredentialSystem,

        /// <summary>
        /// A pool of mobile credentials that are associated with an integrated device to enable the use of the BLE servers
        /// </summary>
        [IRDescription("Mobile Credential Pool")]
        MobileCredentialPool,

        /// <summary>
        /// Implicitly numbered; any value stored or sent for this member depends on the order of
        /// the members above it.
        /// </summary>
        [IRDescription("External Encoder")]
        ExternalEncoder,

        /// <summary>
        /// Implicitly numbered like the members before it, so inserting a member earlier changes
        /// this value too.
        /// </summary>
        [IRDescription("Image Credential Module")]
        ImageCredentialModule,

        /// <summary>
        /// Last implicitly numbered member. New types belong after it and below Unknown, which is
        /// pinned at 1000 so it never collides with them.
        /// </summary>
        [IRDescription("Integrated Sensor Device")]
        IntegratedSensorDevice,

        /// <summary>
        /// Driver systems of the Stonera and Genetec integrations and the cardholder types that
        /// come with them (061's PluginManager pairs each driver with its cardholder type).
        /// </summary>
        StoneraDriver,
        StoneraCardholderDriver,
        GenetecDriver,
        GenetecCardholderDriver,

        /// <summary>
        /// No integrated device type: never counted as loaded.
        /// </summary>
        NoConfiguration,

        /// <summary>
        /// Any unknown entity type not yet defined in the software (a new CCTV recorder that hasn't been supported yet, for instance)
        /// </summary>
        [IRDescription("Unknown")]
        Unknown = 1000,

        /// <summary>
        /// The type a plug-in device stands for when its own type has no stored counterpart; no
        /// entity class is mapped to it.
        /// </summary>
        Subsystem = Unknown,

        // The navigation tree's names for the CCTV device types.
        CCTV_Recorder = Recorder,
        CCTV_Camera = Camera
    }
}
