#region Using Directives

using System;
using System.Collections.Generic;
using System.Net.Mail;
using Integriti.Aspects;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using PostSharp.Aspects;
#endregion

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    ///     Workflow Action for creating email messages
    /// </summary>
    /// <remarks>
    ///     Edits to this structure should also be reflected in the following classes:
    ///     <see cref="IXLAVO.Integriti.DbObjects.BaseOracle.SchemaCopyChangeSet"/>
    ///     <see cref="IXLAVO.Integriti.DbObjects.IBaseMySql.BaseSqlChangeSet.SchemaCopy"/>
    /// </remarks>
    [Serializable]
    [TypeId(CommunicationMessageType.Email)]
    [Union]
    [EntityDisplayName("Email Message", "Email Messages")]
    public class EmailCommunicationMessage : CommunicationMessage
    {
        #region Properties

        /// <summary>
        ///     The Email Subject
        /// </summary>
        [Column]
        [IRDescription("The subject associated with the message.")]
        [IRDisplayName("Subject")]
        public string Subject { get; set; }

        /// <summary>
        ///     Attachments to the message (files, attachments etc.)
        /// </summary> 
        [Composition]
        [OneToMany]
        public List<EmailAttachment> Attachments { get; set; }

        /// <summary>
        ///     Prevents sending of emails if no attachments are present. 
        ///     Used to prevent sending sending emails if other task actions haven't added attachments.
        /// </summary>
        [IRDescription("Prevents sending of emails if no attachments are present. \r\nUsed to prevent sending sending emails if other task actions haven't added attachments.")]
        [IRDisplayName("Send Only if Attachments Exist")]
        public bool SendOnlyIfAttachments { get; set; }

        /// <summary>
        ///     Is the body HTML friendly
        /// </summary>
        [Column]
        [IRDisplayName("Is Body HTML")]
        public bool IsBodyHtml { get; set; }

        /// <summary>
        ///     Domain of the account that sent the email
        /// </summary>
        [Column]
        [IRDisplayName("Sender Domain")]
        public string SenderDomain { get; set; }
        #endregion
        #region Constructors

        /// <summary>
        ///     Creates a new instance of a <see cref="DbObjects.EmailCommunicationMessage"/>
        /// </summary>
        public EmailCommunicationMessage()
        {
            // Starts as empty rather than null, so a new message fails IsValid until a subject is
            // set, and string operations on Subject need no null check.
            Subject = string.Empty;
            // Starts as an empty list, so callers can add attachments straight away; with
            // SendOnlyIfAttachments set, an empty list is the case in which the email is not sent.
            Attachments = new List<EmailAttachment>();
        }
        #endregion
        #region Methods

        /// <summary>
        ///     Is the <see cref="DbObjects.EmailCommunicationMessage"/> valid?
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // The subject check runs before the base checks, so an email with a null or empty
            // subject is rejected whatever the base class would decide. Only a non-empty subject
            // passes this step.
            if (string.IsNullOrEmpty(Subject))
                return false;

            return base.IsValid();
        }
        #endregion
        #region Overrides
        /// <summary>
        ///     The <see cref="CommunicationMessageType"/>
        /// </summary>
        public override CommunicationMessageType MessageType
        {
            // Matches the TypeId attribute on this class; both must change together so that
            // MessageType filters keep resolving to the email rows.
            get { return CommunicationMessageType.Email; }
        }
        
        #endregion
    }
}
