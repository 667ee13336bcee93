using System;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using PostSharp.Patterns.Model;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    /// <summary>
    /// Each instance maps to one table row. ID, Alert, Actor and the column properties are the
    /// persisted fields.
    /// </summary>
    [IXLAVO.ORM.Mapping.Table]
    public class AlertResponse : IXLAVO.ORM.DBObject
    {
        public AlertResponse()
        {
        }

        /// <summary>
        /// The database generates the key on insert, so ID stays at its default until the record is
        /// saved. It is read-only and hidden in the property grid so users cannot edit it.
        /// </summary>
        [IXLAVO.ORM.Mapping.PrimaryKey(GeneratorType = ORM.Mapping.IdentityGeneratorType.DBAutoNumber)]
        [IXLAVO.Util.Translation.IRDisplayName("Database ID")]
        [IXLAVO.Util.Translation.IRDescription("The ID of this object in the database.")]
        [ReadOnly(true)]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public long ID { get; set; }

        #region State Change Properties


        /// <summary>
        /// Many responses can point to one Alert, which makes this a log of responses per alert.
        /// </summary>
        [ORM.Mapping.ManyToOne]
        public IXLAVO.Integriti.DbObjects.Alert.Alert Alert { get; set; }

        [IRDisplayName("Operator")]
        [ORM.Mapping.ManyToOne]
        public IXLAVO.Integriti.DbObjects.Actor Actor { get; set; }

        /// <summary>
        /// DateTimeOffset keeps the offset of the response time with the stored value.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRDisplayName("Response Time")]
        public DateTimeOffset DateTime { get; set; }

        [IXLAVO.Util.Translation.IRDisplayName("Message")]
        [IXLAVO.ORM.Mapping.Column]
        public string Message { get; set; }

        /// <summary>
        /// Kept inside AlertResponse, so other code names it AlertResponse.ResponseType. The type
        /// converter lets the property grid show each member's description text in place of the
        /// member name.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ResponseType
        {
            /// <summary>
            /// Unknown is the first member, so it is the value of a new AlertResponse until Type is
            /// set.
            /// </summary>
            [IRDescription("Unknown")]
            Unknown,
            [IRDescription("Created")]
            Created,
            [IRDescription("Claimed")]
            Claimed,
            [IRDescription("Unclaimed")]
            Unclaimed,
            [IRDescription("Muted")]
            Muted,
            [IRDescription("Un-Muted")]
            UnMuted,
            [IRDescription("Finalized")]
            Finalized,
            [IRDescription("Force Finalized")]
            ForceFinalized,
            [IRDescription("Operator Response")]
            OperatorResponse,
            [IRDescription("Alert Escalated")]
            Escalated,
            [IRDescription("Claim Timeout")]
            ClaimTimeout,
            [IRDescription("Finalize Timeout")]
            FinalizeTimeout,
            [IRDescription("Communication Message Sent")]
            MessageSent,
            [IRDescription("Auto-Finalized")]
            AutoFinalized,

            // Names the server's alert service uses.
            OperatorNote = OperatorResponse,
            UnClaimed = Unclaimed,
            Finalised = Finalized,
            ForceFinalise = ForceFinalized
        }

        [ORM.Mapping.Column]
        [IRDisplayName("Response Type")]
        public ResponseType Type { get; set; }



        /// <summary>
        /// The hostname of the workstation originating this action. This value will likely
        /// closely match the hostname of the Security Client in the database, but it is recommended
        /// that this value is used for finding the source of an Alert Response in the Integriti database
        /// instead of using the lookup provided in the WorkstationType property.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Workstation")]
        [IXLAVO.ORM.Mapping.Column]
        public string WorkstationHostName { get; set; }

        /// <summary>
        /// The client application type of the originating workstation.
        /// </summary>
        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRDisplayName("Workstation")]
        public ClientApplicationType WorkstationType { get; set; }

        #endregion
    }


}
