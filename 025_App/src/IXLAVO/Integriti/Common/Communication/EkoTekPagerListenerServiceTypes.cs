/*
 * Defines the four flag sets that choose which EkoTek logs the listener processes: alarm reasons,
 * alarm types, maintenance types and paging types. Each is a FlagSettingsBase made only of bool
 * properties with display names, so its ToString lists the enabled flags. Each also offers a
 * lookup that maps an enum value from a log to its flag. The classes are serializable and use
 * DisplayNameExpandableObjectConverter as their type converter.
 */
using System;
using System.ComponentModel;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    /// <summary>
    /// With DeadMan and Snatch on, ToString yields the names "Dead Man" and "Snatch" joined by the
    /// resource separator; with none on, it yields an empty string.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class EkoTekAlarmReasons : FlagSettingsBase
    {
        public EkoTekAlarmReasons() { }

        /// <summary>
        /// Every public property here must stay a bool with an IRDisplayName, because
        /// FlagSettingsBase.ToString casts each property to bool and reads that attribute.
        /// </summary>
        [IRDescription("If enabled, Dead Man Alarms will be processed by the Listener.")]
        [IRDisplayName("Dead Man")]
        public bool DeadMan { get; set; }

        [IRDisplayName("Man Down")]
        [IRDescription("If enabled, Man Down Alarms will be processed by the Listener.")]
        public bool ManDown { get; set; }
        [IRDescription("If enabled, Duress Alarms will be processed by the Listener.")]
        [IRDisplayName("Manual (Duress)")]
        public bool Manual { get; set; }

        [IRDescription("If enabled, Location Alarms will be processed by the Listener.")]
        [IRDisplayName("Location")]
        public bool Location { get; set; }

        [IRDisplayName("Snatch")]
        [IRDescription("If enabled, Snatch Alarms will be processed by the Listener.")]
        public bool Snatch { get; set; }

        [IRDescription("If enabled, Assist Alarms will be processed by the Listener.")]
        [IRDisplayName("Assist")]
        public bool Assist { get; set; }

        /// <summary>
        /// Maps each reason to the property of the same name. A value outside the six cases, such
        /// as an undefined integer cast to the enum, returns false, so unknown reasons count as
        /// disabled.
        /// </summary>
        public Boolean IsReasonEnabled(EkoTekAlarmReason reason)
        {
            switch (reason)
            {
                case EkoTekAlarmReason.DeadMan:
                    return DeadMan;
                case EkoTekAlarmReason.ManDown:
                    return ManDown;
                case EkoTekAlarmReason.Manual:
                    return Manual;
                case EkoTekAlarmReason.Location:
                    return Location;
                case EkoTekAlarmReason.Snatch:
                    return Snatch;
                case EkoTekAlarmReason.Assist:
                    return Assist;
            }
            return false;
        }
    }
    [Serializable()]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class EkoTekAlarmTypes : FlagSettingsBase
    {
        public EkoTekAlarmTypes() { }
        [IRDescription("If enabled, Alarms that have been raised will be processed by the Listener.")]
        [IRDisplayName("Raised")]
        public bool Raised { get; set; }

        [IRDescription("If enabled, Alarms that have been accepted will be processed by the Listener.")]
        [IRDisplayName("Accepted")]
        public bool Accepted { get; set; }
        [IRDescription("If enabled, Alarms that have been rejected will be processed by the Listener.")]
        [IRDisplayName("Rejected")]
        public bool Rejected { get; set; }
        [IRDisplayName("Claimed")]
        [IRDescription("If enabled, Alarms that have been cleared will be processed by the Listener.")]
        public bool Claimed { get; set; }
        /// <summary>
        /// Same pattern for alarm states: Raised, Accepted, Rejected and Claimed map one to one,
        /// and any other EkoTekAlarmType returns false.
        /// </summary>
        public Boolean IsTypeEnabled(EkoTekAlarmType type)
        {
            switch (type)
            {
                case EkoTekAlarmType.Raised:
                    return Raised;
                case EkoTekAlarmType.Accepted:
                    return Accepted;
                case EkoTekAlarmType.Rejected:
                    return Rejected;
                case EkoTekAlarmType.Claimed:
                    return Claimed;
            }
            return false;
        }
    }
    [Serializable()]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class EkoTekMaintenanceTypes : FlagSettingsBase
    {
        public EkoTekMaintenanceTypes() { }
        [IRDescription("If enabled, Low Battery Maintenance logs will be processed by the Listener.")]
        [IRDisplayName("Low Battery")]
        public bool LowBattery { get; set; }

        [IRDescription("If enabled, Change Battery Maintenance logs will be processed by the Listener.")]
        [IRDisplayName("Change Battery")]
        public bool ChangeBattery { get; set; }

        [IRDescription("If enabled, Maintenance Required logs will be processed by the Listener.")]
        [IRDisplayName("Maintenance Required")]
        public bool MaintenanceRequired { get; set; }
        /// <summary>
        /// The three maintenance kinds map to their flags. Any other EkoTekMaintenanceType returns
        /// false, so a new enum member is ignored until it has both a property and a case here.
        /// </summary>
        public Boolean IsTypeEnabled(EkoTekMaintenanceType type)
        {
            switch (type)
            {
                case EkoTekMaintenanceType.LowBattery:
                    return LowBattery;
                case EkoTekMaintenanceType.ChangeBattery:
                    return ChangeBattery;
                case EkoTekMaintenanceType.MaintenanceRequired:
                    return MaintenanceRequired;
            }
            return false;
        }
    }
    [Serializable()]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class EkoTekPagingTypes : FlagSettingsBase
    {
        public EkoTekPagingTypes() { }
        [IRDescription("If enabled, Paging Messages will be processed by the Listener.")]
        [IRDisplayName("Message")]
        public bool Message { get; set; }

        [IRDescription("If enabled, Paging Delivery Reports will be processed by the Listener.")]
        [IRDisplayName("Delivery Report")]
        public bool DeliveryReport { get; set; }

        /// <summary>
        /// The property is named MessageResponse while its display name is Response; IsTypeEnabled
        /// maps EkoTekPagingType.MessageResponse to it.
        /// </summary>
        [IRDescription("If enabled, Paging Responses will be processed by the Listener.")]
        [IRDisplayName("Response")]
        public bool MessageResponse { get; set; }

        /// <summary>
        /// Message, DeliveryReport and MessageResponse map to their flags; any other value returns
        /// false.
        /// </summary>
        public Boolean IsTypeEnabled(EkoTekPagingType type)
        {
            switch (type)
            {
                case EkoTekPagingType.Message:
                    return Message;
                case EkoTekPagingType.DeliveryReport:
                    return DeliveryReport;
                case EkoTekPagingType.MessageResponse:
                    return MessageResponse;
            }
            return false;
        }
    }

}
