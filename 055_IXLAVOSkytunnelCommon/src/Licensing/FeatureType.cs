using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System.ComponentModel;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    /// <summary>
    /// The ushort values are grouped by number series, so new features should take a number within
    /// their series.
    /// </summary>
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum FeatureType:ushort
    {
        /// <summary>
        /// Zero means no feature, so an unset value reads as None.
        /// </summary>
        [izStringValue("(None)")]
        None = 0,

        //BEGIN Unrestricted Number Series
        [izStringValue("Server Activation")]
        ServerActivation = 1,
        //END Unrestricted Number Series
        // BEGIN IP Channel Encryption Series
        [izStringValue("Connection Encryption Key")]
        EncryptionSeedKey = 100,
        //END IP Channel Encryption Series
        
        // BEGIN Inception device connection
        [izStringValue("Device Connection")]
        DeviceConnection_X1 = 101,
        //END Inception device connection

    }
}
