using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class SystemSettings : DBObject, IDynamicPropertyVisibility
    {
        [IRDisplayName("Visible Input States")]
        [Column]
        [IRCategory("General Settings")]
        [IRDescription("Sets which input states are visible in  for inputs (requires a client restart)")]
        public ZoneStates.ZoneStateVisibilityMode InputStates { get; set; }

        /// <summary>
        /// This is marked as a composition, unlike the plain references to the message senders.
        /// </summary>
        [IRDisplayName("Health Monitor Settings")]
        [ManyToOne]
        [Composition]
        [IRDescription("Settings dictating which Log Events the Health Monitor will respond to and what response it will trigger.")]
        [IRCategory("General Settings")]
        public HealthMonitorSettings HealthMonitorSettings { get; set; }

        /// <summary>
        /// The email and SMS flags are separate bools, not a single choice, so either, both or
        /// neither may be set.
        /// </summary>
        [Column]
        [IRDescription("Enable to send User Messages via email. Emails will be sent as per the 'User Message Email Sender' configuration. This can be used in conjunction with Send User Messages via SMS.")]
        [IRDisplayName("Send User Messages via Email")]
        [IRCategory("User Message Settings")]
        public bool UserMessageViaEmail { get; set; }

        /// <summary>
        /// The foreign key column is named explicitly as UserMessageEmailSender_ID. This keeps it
        /// distinct from the SMS sender column, since both properties have the same
        /// CommunicationService type.
        /// </summary>
        [ManyToOne(ColumnName = "UserMessageEmailSender_ID")]
        [IRDescription("The 'Communication Handler' used to send Email Messages. If Email is enabled and this is blank, the most recently modified Email sender is used.")]
        [IRCategory("User Message Settings")]
        [IRDisplayName("User Message Email Sender")]
        public CommunicationService UserMessageEmailSender { get; set; }

        [Column]
        [IRCategory("User Message Settings")]
        [IRDisplayName("Send User Messages via SMS")]
        [IRDescription("Enable to send User Messages via email. Emails will be sent as per the 'User Message Email Sender' configuration. This can be used in conjunction with Send User Messages via SMS.")]
        public bool UserMessageViaSMS { get; set; }

        /// <summary>
        /// The SMS sender is stored in its own column, UserMessageSMSSender_ID. It is independent
        /// of the email sender, so both channels can be enabled at once, each with its own handler.
        /// </summary>
        [IRDescription("The 'Communication Handler' used to send SMS Messages. If SMS is enabled and this is blank, the most recently modified SMS sender is used.")]
        [IRDisplayName("User Message SMS Sender")]
        [IRCategory("User Message Settings")]
        [ManyToOne(ColumnName = "UserMessageSMSSender_ID")]
        public CommunicationService UserMessageSMSSender { get; set; }

        /// <summary>
        /// This list has no initializer, so it is null on a new instance until it is loaded or
        /// assigned. Callers should not assume it is empty.
        /// </summary>
        [IRDisplayName("Extra Columns")]
        [Composition]
        [OneToMany]
        [IRDescription("Optionally specify extra columns that should show in specified Entity Lists for all Users. This is only necessary for Columns not shown by default")]
        public List<ExtraColumnConfig> ExtraColumns { get; set; }

        [Column]
        [IRDescription("Specify how to sort the navigation tree.")]
        [IRCategory("General Settings")]
        [IRDisplayName("Navigation Tree Sorting")]
        public NavigationTreeSortingOption NavTreeSortingOption { get; set; }

        [IRCategory("General Settings")]
        [IRDescription("Select the preferred controller firmware version for this system. Warnings will be automatically generated for all controllers with firmware older than the option specified.")]
        [IRDisplayName("Required Controller Firmware Preference"), Column]
        public RequiredControllerFirmwarePreference RequiredControllerFirmwarePreference { get; set; }

        /// <summary>
        /// Nothing here initialises this value, so a newly constructed instance holds 0 until a
        /// stored value is loaded or one is set. The description text says 0 turns load balancing
        /// off.
        /// </summary>
        [IRCategory("General Settings")]
        [IRDisplayName("Controller Server Load Balance Tolerance")]
        [Column]
        [IRDescription("The difference in quantity for Controllers connected to a Controller Server before load balancing occurs to move Controllers to another Controller Server. Set this property to '0' to disable Load Balancing. Default value set to 10.")]
        public int ControllerServerLoadBalancing { get; set; }
    }
}
