/*
 * Holds the visitor management settings as one ORM entity mapped to the
 * VisitorManagementConfiguration table, with related options grouped into small nested classes
 * that the entity exposes as properties. Every property, on the entity and inside the groups, is a
 * virtual auto-property marked with ORMInterceptPropertyGet. The argument true appears on every
 * group-typed property and on several others. Some groups repeat settings that also exist directly
 * on the entity under the same name, and the two copies are separate properties that can hold
 * different values.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Entity;
    using System;
    using PostSharp.Patterns.Model;
    using System.ComponentModel.DataAnnotations.Schema;

    [ORMTable(TableIdentifiers.VisitorManagementConfiguration, true)]
    public partial class VisitorManagementConfiguration : Entity
    {
        
        /// <summary>
        /// Groups the visitor permission switch with a permission group, and this PermissionsGroup
        /// is declared separately from the entity's own PermissionsGroup property.
        /// </summary>
        public class VisitorPermissionType
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean PermissionVisitor { get; set; }
            [ORMInterceptPropertyGet]
            public virtual PermissionGroup PermissionsGroup { get; set; }
        }

        /// <summary>
        /// Pairs the supplementary permission switch with ClearPermissionsOnCheckoutOut, a name
        /// also used by a separate bool declared directly on the entity.
        /// </summary>
        public class VisitorSupplementaryPermissionType
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean SupplementaryPermissionVisitor { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean ClearPermissionsOnCheckoutOut { get; set; }
        }

        /// <summary>
        /// Despite its name, this group holds a switch plus the door itself, and its
        /// AutoCheckoutDoor is distinct from the entity-level AutoCheckoutDoor.
        /// </summary>
        public class DoorDirection
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean AutoCheckoutDoorDirection { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Door AutoCheckoutDoor { get; set; }
        }

        /// <summary>
        /// Holds one switch per action offered when a card is checked out, plus the path and
        /// arguments used by the launch-application option.
        /// </summary>
        public class CardOptionsOnCheckout
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutLocation { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckOutAcquire { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutMarkLost { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutSendEmail { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutClearDownload { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutRevokeCards { get; set; }
            /// <summary>
            /// Only this flag and the two DisplayCheckoutAlways flags below set
            /// IncludeForBuildQuery within this group.
            /// </summary>
            [ORMInterceptPropertyGet(IncludeForBuildQuery=true)]
            public virtual Boolean DisplayCheckoutSite { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutReturn { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutReauth { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutReset { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutViewCard { get; set; }
			/// <summary>
			/// This is the only property inside a nested group that passes true to the attribute,
			/// the same form used for the group-typed properties on the entity.
			/// </summary>
			[ORMInterceptPropertyGet(true)]
            public virtual Boolean DisplayCheckoutBeep { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutLaunchApplication { get; set; }
            /// <summary>
            /// These are plain strings with no format check here, so an empty or null path is
            /// accepted like any other value.
            /// </summary>
            [ORMInterceptPropertyGet]
            public virtual string LaunchApplicationPath { get; set; }
            [ORMInterceptPropertyGet]
            public virtual string LaunchApplicationArgs { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayCheckoutExtend { get; set; }
            [ORMInterceptPropertyGet(IncludeForBuildQuery=true)]
            public virtual Boolean DisplayCheckoutAlwaysExtend { get; set; }
            [ORMInterceptPropertyGet(IncludeForBuildQuery=true)]
            public virtual Boolean DisplayCheckoutAlwaysReturn { get; set; }
        }

        /// <summary>
        /// Its DisplayAcquireCard is a bool, unlike the entity-level DisplayAcquireCard, which is a
        /// CardAcquireWindow group.
        /// </summary>
        public class CardOptionsOnReturn
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean CheckOutVisitorOnSwipe { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayReturnLocation { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayReturnEscort { get; set; }
            [ORMInterceptPropertyGet]
            public virtual Boolean DisplayAcquireCard { get; set; }
        }

        /// <summary>
        /// This group and the four that follow each wrap a single bool, so every such property
        /// holds one switch behind an object reference that stays null until assigned.
        /// </summary>
        public class VisitorActivationTime
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean IsActivateActivationTime { get; set; }
        }

        public class VisitorDeactivationTime
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean IsActivateDeactivationTime { get; set; }
        }
        public class VisitorPersistor
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean IsActivateKeepVisitor { get; set; }
        }
        public class HostContactOptions
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean IsActivateHostContactOptions { get; set; }
        }
        public class CardAcquireWindow
        {
            [ORMInterceptPropertyGet]
            public virtual Boolean AlwaysDisplayAcquireCard { get; set; }
        }


        /// <summary>
        /// Pairs a text with the PieceTypes kind it belongs to. Both fields have the default
        /// private access, so code outside the struct cannot read them.
        /// </summary>
        public struct PieceTypeText
        {
            string Text;
            PieceTypes Type;
        }

        /// <summary>
        /// The members have no explicit values, so they number from zero in order: CardID is 0,
        /// Macro is 3 and Date is 6.
        /// </summary>
        public enum PieceTypes
        {
            CardID,
            CustomField,
            Link,
            Macro,
            String,
            Time,
            Date
        }

        /// <summary>
        /// The values after Access are powers of two, so they can be combined bitwise; for example,
        /// Entities | Sites gives 5. Access is 0, so a bit test cannot detect it, and a combined
        /// value of 0 reads as Access.
        /// </summary>
        public enum TypeOfFile
        {
            Access = 0,
            Entities = 1,
            Maps = 2,
            Sites = 4,
            VMS = 8,
        }

        [ORMInterceptPropertyGet(true)]
        public virtual string VisitorManagementDefaultPropertiesStr { get; set; }



        /// <summary>
        /// Group properties are class types, so reading a switch such as
        /// PermissionVisitor.PermissionVisitor requires the group to be non-null first.
        /// </summary>
        [ORMInterceptPropertyGet(true)]
        public virtual VisitorPermissionType PermissionVisitor  { get; set; }

        [ORMInterceptPropertyGet]
        public virtual PermissionGroup PermissionsGroup { get; set; }

        [ORMInterceptPropertyGet(true)]
        public virtual VisitorSupplementaryPermissionType SupplementaryPermissionVisitor  { get; set; }

        /// <summary>
        /// This is distinct from SupplementaryPermissionVisitor.ClearPermissionsOnCheckoutOut, and
        /// the two can hold different values.
        /// </summary>
        [ORMInterceptPropertyGet]
        public virtual bool ClearPermissionsOnCheckoutOut  { get; set; }

        /// <summary>
        /// Times are kept as raw long tick counts rather than DateTime or TimeSpan values, so any
        /// conversion happens where they are read, and an unset value is 0.
        /// </summary>
        [ORMInterceptPropertyGet]
        public virtual long DefaultStartTimeTicks  { get; set; }

        [ORMInterceptPropertyGet]
        public virtual long DefaultEndTimeTicks { get; set; }


        [ORMInterceptPropertyGet]
        public virtual Door AutoCheckoutDoor { get; set; }

        /// <summary>
        /// The group carries its own AutoCheckoutDoor, so a door can be set both here and on the
        /// entity's AutoCheckoutDoor above.
        /// </summary>
        [ORMInterceptPropertyGet(true)]
        public virtual DoorDirection AutoCheckoutDoorDirection  { get; set; }

        [ORMInterceptPropertyGet(true)]
        public virtual CardOptionsOnCheckout CardCheckoutOptions  { get; set; }

        [ORMInterceptPropertyGet(true)]
        public virtual CardOptionsOnReturn CardReturnOptions  { get; set; }
        
        // CHECK IN
        [ORMInterceptPropertyGet(true)]
        public virtual Entity DefaultCheckInVisitorLocation  { get; set; }

        [ORMInterceptPropertyGet]
        public virtual bool ClearLocationOnCheckout  { get; set; }

        [ORMInterceptPropertyGet]
        public virtual CustomFieldDefinition CustomField  { get; set; }

        [ORMInterceptPropertyGet(true)]
        public virtual string CheckInAction  { get; set; }

        [ORMInterceptPropertyGet(true)]
        public virtual string CheckOutAction  { get; set; }


        [ORMInterceptPropertyGet(true)]
        public virtual VisitorActivationTime ActivationTime  { get; set; }

        /// <summary>
        /// Alongside the ActivationTime switch, both an offset and a fixed time are stored as
        /// ticks, and this class does not choose between them.
        /// </summary>
        [ORMInterceptPropertyGet]
        public virtual long DefaultActivationOffsetTimeTicks { get; set; }

        [ORMInterceptPropertyGet]
        public virtual long DefaultSetActivationTimeTicks { get; set; }

        [ORMInterceptPropertyGet(true)]
        public virtual VisitorDeactivationTime DeactivationTime  { get; set; }

        [ORMInterceptPropertyGet]
        public virtual long DefaultDeactivationOffsetTimeTicks { get; set; }

        [ORMInterceptPropertyGet]
        public virtual long DefaultSetDeactivationTimeTicks  { get; set; }


        [ORMInterceptPropertyGet(true)]
        public virtual VisitorPersistor KeepVisitor  { get; set; }

        /// <summary>
        /// This counts whole days as an int with no range enforced, so zero or negative values are
        /// stored as given.
        /// </summary>
        [ORMInterceptPropertyGet]
        public virtual int KeepVisitorDurationDays  { get; set; }

        [ORMInterceptPropertyGet(true)]
        public virtual HostContactOptions ContactHostType  { get; set; }

        /// <summary>
        /// This is typed as a CommunicationService reference, while the HTML switch, subject and
        /// message below are plain values with no checks.
        /// </summary>
        [ORMInterceptPropertyGet(true)]
        public virtual CommunicationService ContactHostCommunicationService { get; set; }

        [ORMInterceptPropertyGet]
        public virtual bool ContactHostHtml  { get; set; }

        [ORMInterceptPropertyGet]
        public virtual string ContactHostSubject  { get; set; }

        [ORMInterceptPropertyGet]
        public virtual string ContactHostMessage  { get; set; }


        /// <summary>
        /// This property shares its name with the bool in CardOptionsOnReturn but is typed as the
        /// CardAcquireWindow group, so the two are separate properties.
        /// </summary>
        [ORMInterceptPropertyGet(true)]
        public virtual CardAcquireWindow DisplayAcquireCard{ get; set; }


        [ORMInterceptPropertyGet]
        public virtual string RequiredFields { get; set; }
    }
}
