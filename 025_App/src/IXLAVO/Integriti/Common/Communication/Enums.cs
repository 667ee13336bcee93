/*
 * Enumerations for the settings and event fields of several integrations: REST security, EkoTek
 * alarms, hardware, maintenance and paging, HID portal choices, permission kinds and user sync
 * modes. Most members carry a description attribute and most enums name a type converter. Several
 * enums declare alias members that reuse an earlier member's number, so both names compare equal
 * and a stored number cannot tell them apart; Enum.ToString on such a value may return either
 * name.
 */
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.Common.Communication
{
    /// <summary>
    /// Values run 0 to 2 in the same order as the first three members of RestApiSecurityTypeOpt, so
    /// a numeric cast between the two keeps Basic, Digest and HTTPS aligned.
    /// </summary>
    public enum SecurityTypeOpt
    {
        Basic,
        Digest,
        HTTPS
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EkoTekAlarmReason
    {
        /// <summary>
        /// Numbering starts at 1, so default(EkoTekAlarmReason), which is zero, matches no member.
        /// </summary>
        [IRDescription("Dead Man")]
        DeadMan = 1,
        [IRDescription("Man Down")]
        ManDown = 2,
        [IRDescription("Manual (Duress)")]
        Manual = 3,
        [IRDescription("Location")]
        Location = 4,
        [IRDescription("Snatch")]
        Snatch = 5,
        [IRDescription("Assist")]
        Assist = 6
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EkoTekAlarmType
    {
        /// <summary>
        /// Also starts at 1; zero names no alarm type.
        /// </summary>
        [IRDescription("Raised")]
        Raised = 1,
        [IRDescription("Accepted")]
        Accepted = 2,
        [IRDescription("Rejected")]
        Rejected = 3,
        [IRDescription("Claimed")]
        Claimed = 4,

        // alarm kinds the EkoTek listener (020) tells apart; their numbers are not known here
        USER_PANIC = 5,
        USER_PPA = 6,
        USER_ALARM = 7
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EkoTekHardwareType
    {
        [IRDescription("Repeater")]
        Repeater = 0,
        [IRDescription("Pager / Fob")]
        PagerFob = 1,

        // The association form's names: pagers are linked to users, fobs (repeaters) to areas or locations.
        Pager = PagerFob,
        /// <summary>
        /// Fob shares 0 with Repeater and Pager shares 1 with PagerFob, so a test for Fob also
        /// accepts a value saved as Repeater.
        /// </summary>
        Fob = Repeater
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EkoTekMaintenanceType
    {
        /// <summary>
        /// Starts at 1, so zero matches no maintenance type.
        /// </summary>
        [IRDescription("Low Battery")]
        LowBattery = 1,
        [IRDescription("Change Battery")]
        ChangeBattery = 2,
        [IRDescription("Maintenance Required")]
        MaintenanceRequired = 3
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EkoTekPagingRecipient
    {
        [IRDescription("Broadcast")]
        Broadcast = 0,
        [IRDescription("Group Broadcast")]
        GroupBroadcast = 1,
        [IRDescription("Specific Pager")]
        SpecificPager = 2,

        // who a paging test went to (020 EkoTek listener)
        Both = Broadcast,
        /// <summary>
        /// Primary is 2 and Secondary is 1, the reverse of the order they are declared in, while
        /// Both is 0 and equals Broadcast.
        /// </summary>
        Primary = SpecificPager,
        Secondary = GroupBroadcast
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EkoTekPagingType
    {
        /// <summary>
        /// Starts at 1, so zero matches no paging type.
        /// </summary>
        [IRDescription("Message")]
        Message = 1,
        [IRDescription("Delivery Report")]
        DeliveryReport = 2,
        [IRDescription("Message Response")]
        MessageResponse = 3
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum HIDPortalEnvironment
    {
        /// <summary>
        /// Production is 0 and therefore the default environment.
        /// </summary>
        [IRDescription("Production")]
        Production = 0,
        [IRDescription("Cert")]
        Cert = 1,
        [IRDescription("Pre-Production")]
        PreProduction = 2
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum HIDPortalVersion
    {
        /// <summary>
        /// Explicit values 0 to 3 keep stored settings stable if members are reordered.
        /// </summary>
        [IRDescription("Secure Identity Services (1.0) (Deprecated)")]
        SecureIdentityServices = 0,
        [IRDescription("Origo (2.0) - ActivID IDP (Deprecated)")]
        Origo = 1,
        [IRDescription("Origo (2.2) - AWS IDP")]
        Origo_2_2 = 2,
        [IRDescription("Custom URLs")]
        CustomURL = 3,
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum Veldadex1KPermissionType
    {
        [IRDescription("Profile")]
        Profile = 0,
        [IRDescription("Access Right")]
        AccessRight = 1,
        [IRDescription("Public Access Right")]
        PublicAccessRight = 2,

        // 020 AccessProfileSync: the permission kinds by the lift system's names
        AccessLevel = Profile,
        Rule = AccessRight,
        /// <summary>
        /// DenyRule takes 3, a number no earlier member uses, and has no description attribute;
        /// AccessLevel and Rule are only aliases of 0 and 1.
        /// </summary>
        DenyRule = 3
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum RestApiSecurityTypeOpt
    {
        [IRDescription("Basic")]
        Basic,
        [IRDescription("")]
        Digest,
        [IRDescription("Basic Over HTTPS")]
        HTTPS,
        /// <summary>
        /// Anonymous, SSL and Password carry no description attribute and take the implicit values
        /// 3, 4 and 5.
        /// </summary>
        Anonymous,
        SSL,
        Password
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum UserCardSyncMode
    {
        /// <summary>
        /// Explicit values from 0 make the first member the default in this and the two enums
        /// below.
        /// </summary>
        [IRDescription("Use Custom Fields")]
        UseCustomFields = 0,
        [IRDescription("Use Associated Card Data")]
        UseAssociatedCardData = 1
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum UserIDMappingScheme
    {
        [IRDescription("Legacy")]
        Legacy = 0,
        [IRDescription("With Partition")]
        WithPartition = 1
    }

    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum UserSyncProtocolVersion
    {
        [IRDescription("Legacy (v1.2 or older)")]
        Legacy = 0,
        [IRDescription("v1.3+")]
        Ver1_3 = 1
    }

}
