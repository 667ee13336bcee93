using System;
using System.ComponentModel;
using App.Holders;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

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
        [IRDescription("Unknown")]
        Unknown = 0,

        [IRDescription("Door Station")]
        Door = 1,

        [IRDescription("Master Station")]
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
        [IRDescription("Contact Input")]
        Input = 0,
        /// <summary>
        ///     Output
        /// </summary>
        [IRDescription("Contact Output")]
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
        [IRDescription("Make")]
        Make = 0,
        /// <summary>
        ///     Break
        /// </summary>
        [IRDescription("Break")]
        Break = 1
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    /// <summary>
    ///     Type of sound currently being played on the door station
    /// </summary>
    public enum SoundType
    {
        [IRDescription("Ring")]
        Ring = 0,

        [IRDescription("Contact Ring")]
        ContactRing = 1,

        [IRDescription("Busy")]
        Busy = 2,

        /// <summary>
        /// The member name differs from its label here and for Key below; only the label reaches
        /// the display.
        /// </summary>
        [IRDescription("Call Failed")]
        Error = 3,

        [IRDescription("Door Release")]
        Key = 4,

        [IRDescription("Network Camera Event")]
        NetworkCamera = 5,

        [IRDescription("Dial")]
        Dial = 6,

        [IRDescription("Contact Dial")]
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
        [IRDescription("Default")]
        Default,
        /// <summary>
        ///     Accept all certificates
        /// </summary>
        [IRDescription("Accept All")]
        AcceptAll,

        /// <summary>
        /// Members have no explicit values, so Default is 0 and is what an unset field holds;
        /// inserting or reordering members shifts the numbers of the ones after.
        /// </summary>
        [IRDescription("Specified Thumbprint")]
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
        [IRDescription("Normal")]
        Normal = 1,

        [IRDescription("Priority")]
        Priority = 2,

        [IRDescription("Urgent")]
        Urgent = 3,

        [IRDescription("Undefined")]
        Undefined = 0
    }
}
