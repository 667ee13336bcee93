using System;
using System.ComponentModel;
using App.Holders;
using IXLAVO.Util;

namespace AiphonePlugin
{
    /// <summary>
    /// The TypeConverter shows each member by its DescriptionText label rather than its name, so
    /// renaming a member leaves the displayed text unchanged while editing a label changes what
    /// settings screens show.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    /// <summary>
    ///     Enum for all station types
    /// </summary>
    public enum StationType
    {
        /// <summary>
        /// Unknown is 0, so an unset value falls back to it.
        /// </summary>
        [DescriptionText("Unknown")]
        Unknown = 0,

        [DescriptionText("Door Station")]
        Door = 1,

        [DescriptionText("Master Station")]
        Master = 2
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    /// <summary>
    ///     Enum for all aiphone contact types
    /// </summary>
    public enum ContactType
    {
        /// <summary>
        ///     Input
        /// </summary>
        [DescriptionText("Contact Input")]
        Input = 0,
        /// <summary>
        ///     Output
        /// </summary>
        [DescriptionText("Contact Output")]
        Output = 1
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    /// <summary>
    ///     Enum for all aiphone contact statuses
    /// </summary>
    public enum ContactStatus
    {
        /// <summary>
        ///     Make
        /// </summary>
        [DescriptionText("Make")]
        Make = 0,
        /// <summary>
        ///     Break
        /// </summary>
        [DescriptionText("Break")]
        Break = 1
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    /// <summary>
    ///     Type of sound currently being played on the door station
    /// </summary>
    public enum SoundType
    {
        [DescriptionText("Ring")]
        Ring = 0,

        [DescriptionText("Contact Ring")]
        ContactRing = 1,

        [DescriptionText("Busy")]
        Busy = 2,

        /// <summary>
        /// The member name differs from its label here and for Key below; only the label reaches
        /// the display.
        /// </summary>
        [DescriptionText("Call Failed")]
        Error = 3,

        [DescriptionText("Door Release")]
        Key = 4,

        [DescriptionText("Network Camera Event")]
        NetworkCamera = 5,

        [DescriptionText("Dial")]
        Dial = 6,

        [DescriptionText("Contact Dial")]
        ContactDial = 7
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    /// <summary>
    ///     Certificate validation method
    /// </summary>
    public enum CertificateValidationMode
    {
        /// <summary>
        ///     Use the builtin windows validation method
        /// </summary>
        [DescriptionText("Default")]
        Default,
        /// <summary>
        ///     Accept all certificates
        /// </summary>
        [DescriptionText("Accept All")]
        AcceptAll,

        /// <summary>
        /// Members have no explicit values, so Default is 0 and is what an unset field holds;
        /// inserting or reordering members shifts the numbers of the ones after.
        /// </summary>
        [DescriptionText("Specified Thumbprint")]
        SpecifiedThumbprint
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    /// <summary>
    ///     Enum for all aiphone call priorities
    /// </summary>
    public enum AiphoneCallPriority
    {
        /// <summary>
        /// Undefined is 0 but listed last, so a default or uninitialized value reads as Undefined;
        /// keep Normal through Urgent at 1 to 3 in ascending order.
        /// </summary>
        [DescriptionText("Normal")]
        Normal = 1,

        [DescriptionText("Priority")]
        Priority = 2,

        [DescriptionText("Urgent")]
        Urgent = 3,

        [DescriptionText("Undefined")]
        Undefined = 0
    }
}
