using Integriti.Common;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using TrakaPlugin;
using Utilities;
using IXLAVO.Util.Translation;

namespace TrakaPlugin
{    
    /// <summary>
    /// The converter shows each member's DisplayLabel text in place of the member name.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaCardIDContent
    {
        [IRDisplayName("Card Number")]
        CardNumber,
        [IRDisplayName("Full Card Data")]
        FullCardData,
        [IRDisplayName("Card Data Converted by Card Format")]
        SpecifiedCardFormat
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaUserPinOptions
    {
        [IRDisplayName("Default (Integrated Device Settings)")]
        IntegratedDeviceSettings = 0,
        [IRDisplayName("Synchronise PIN")]
        SyncPin,
        [IRDisplayName("Do Not Synchronise PIN")]
        DoNotSyncPin
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaConnectionType
    {
        [IRDisplayName("Traka")]
        Traka = 0,
        [IRDisplayName("MuleSoft")]
        MuleSoft
    }
}
