/*
 * Holds the settings for one SALTO integration: where to connect, whether entities are synced to
 * SALTO, and whether and in which time zone its audit events are read. The attributes group and
 * describe each property for a property grid. The time zone is stored as a string in
 * EventTimeZoneSerialised, and EventTimeZone converts to and from that string, so only the string
 * is written when the object is XML-serialised.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoGenericDeviceData
    {
        /// <summary>
        /// Integriti's configuration data for the SALTO System.
        /// </summary>
        public SaltoGenericDeviceData()
        {
            this.Address = "";
            // DefaultValue(3005) on Port only tells the designer what the default is and does not
            // set it, so the constructor has to assign 3005 itself to match.
            this.Port = 3005;
            // Entity syncing starts on, while the other flags keep the bool default of false.
            this.SyncEntities = true;
        }

        [Category("General")]
        [global::System.ComponentModel.DataAnnotations.Display(GroupName = @"General/")]
        [Description("The address to connect to")]
        [DisplayName("Address")]
        public string Address { get; set; }

        [global::System.ComponentModel.DataAnnotations.Display(GroupName = @"General/")]
        [DefaultValue(3005)]
        [Category("General")]
        [Description("The port to connect to. This is 3005 by default.")]
        [DisplayName("Port")]
        public int Port { get; set; }

        [global::System.ComponentModel.DataAnnotations.Display(GroupName = @"General/")]
        [Category("General")]
        [DisplayName("Salto System Name")]
        [Description("A unique name used to distinguish this Integration from other Salto Integrations. This name will appear in Review and Logs related to this integration and is used to select which integration a Door should be synchronised through.")]
        public string SaltoSystemName { get; set; }

        [DisplayName("Sync Entities")]
        [Category("Entity Syncing")]
        [Description("If set, Users, Doors, Permission Groups, Door Lists and Time Periods can be synced from Integriti to Salto.")]
        [global::System.ComponentModel.DataAnnotations.Display(GroupName = @"Entity Syncing/")]
        public bool SyncEntities { get; set; }

        [global::System.ComponentModel.DataAnnotations.Display(GroupName = @"Entity Syncing/")]
        [DisplayName("Use Qualify PIN As Salto User Pin")]
        [Description("If set, a User's Qualify PIN will be used as their Salto User PIN. The SaltoUserPIN Custom Field Keyname field is not required if this is set.")]
        [Category("Entity Syncing")]
        public bool UseQualifyPINAsSaltoUserPIN { get; set; }

        [Category("Entity Syncing")]
        [global::System.ComponentModel.DataAnnotations.Display(GroupName = @"Entity Syncing/")]
        [Description("If set, the bytes of a given User's Card Serial Number will be reversed when synchronised to the Salto System.")]
        [DisplayName("Reverse Salto Users' Card Serial Number (CSN) Bytes")]
        public bool ReverseCardSerialNumberBytes { get; set; }

        [Category("Event Monitoring")]
        [global::System.ComponentModel.DataAnnotations.Display(GroupName = @"Event Monitoring/")]
        [Description("If set, events from the Salto System's Audit will be pulled into Integriti's Review.")]
        [DisplayName("Monitor Events")]
        public bool MonitorEvents { get; set; }

        [Category("Event Monitoring")]
        [global::System.ComponentModel.DataAnnotations.Display(GroupName = @"Event Monitoring/")]
        [DisplayName("SALTO Event Timezone")]
        [XmlIgnore]
        [Description("The timezone of the SALTO System connected via this Integration. This will be applied to event timestamps received from SALTO.")]
        public TimeZoneInfo EventTimeZone
        {
            get
            {
                // With no stored zone, event timestamps are read in the machine's local time zone.
                if (EventTimeZoneSerialised == null)
                {
                    return TimeZoneInfo.Local;
                }
                // A blank or whitespace-only string is treated the same as no zone.
                if (string.IsNullOrWhiteSpace(EventTimeZoneSerialised))
                {
                    return TimeZoneInfo.Local;
                }
                try
                {
                    // FromSerializedString throws when the stored text is malformed, and the catch
                    // returns the local zone instead, so a bad saved value cannot stop the
                    // settings from loading.
                    return TimeZoneInfo.FromSerializedString(EventTimeZoneSerialised);
                }
                catch (Exception)
                {
                    return TimeZoneInfo.Local;
                }
            }
            // The string written here is the one FromSerializedString reads back in the getter, so
            // setting a zone and then reading it gives an equivalent zone.
            set { EventTimeZoneSerialised = value.ToSerializedString(); }
        }
        /// <summary>
        /// Kept public with a getter and setter so XmlSerializer writes and reads it in place of
        /// EventTimeZone.
        /// </summary>
        public string EventTimeZoneSerialised { get; set; }
    }
}
