using Integriti.Common;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using TrakaPlugin;
using Utilities;

namespace TrakaPlugin
{    
    /// <summary>
    /// The converter shows each member's DisplayLabel text in place of the member name.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum TrakaCardIDContent
    {
        [DisplayLabel("Card Number")]
        CardNumber,
        [DisplayLabel("Full Card Data")]
        FullCardData,
        [DisplayLabel("Card Data Converted by Card Format")]
        SpecifiedCardFormat
    }

    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum TrakaUserPinOptions
    {
        [DisplayLabel("Default (Integrated Device Settings)")]
        IntegratedDeviceSettings = 0,
        [DisplayLabel("Synchronise PIN")]
        SyncPin,
        [DisplayLabel("Do Not Synchronise PIN")]
        DoNotSyncPin
    }

    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum TrakaConnectionType
    {
        [DisplayLabel("Traka")]
        Traka = 0,
        [DisplayLabel("MuleSoft")]
        MuleSoft
    }
}
