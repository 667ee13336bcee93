/*
 * Declares three option sets, each bound to a type converter, with a display text on every member;
 * the explicit and implicit numbering sets which member an unset value falls back to.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using TrakaPlugin;
using IXLAVO.Util.Translation;

namespace TrakaPlugin
{    
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaCardIDContent
    {
        /// <summary>
        /// Unnumbered, so CardNumber is 0 and the default value, FullCardData is 1,
        /// SpecifiedCardFormat is 2.
        /// </summary>
        [IRDescription("Card Number")]
        CardNumber,
        [IRDescription("Full Card Data")]
        FullCardData,
        [IRDescription("Card Data Converted by Card Format")]
        SpecifiedCardFormat
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaUserPinOptions
    {
        [IRDescription("Default (Integrated Device Settings)")]
        IntegratedDeviceSettings = 0,
        [IRDescription("Synchronise PIN")]
        SyncPin,
        [IRDescription("Do Not Synchronise PIN")]
        DoNotSyncPin
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TrakaConnectionType
    {
        [IRDescription("Traka")]
        Traka = 0,
        [IRDescription("MuleSoft")]
        MuleSoft
    }
}
