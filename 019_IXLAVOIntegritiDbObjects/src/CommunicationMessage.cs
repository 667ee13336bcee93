/*
 * Abstract persisted record of one outgoing message, carrying its content, destination, send and
 * retry bookkeeping, status and the service chosen to send it. Each concrete message type is a
 * subclass: CreateInstance maps a CommunicationMessageType to one, and the XmlInclude list lets
 * the base type round-trip through XML. Assigning SenderToUse also copies the sender's Site and
 * refreshes SenderToUseSerialized, so those three values stay in step only when the sender goes
 * through that setter. DisplayHint turns Status into a colour for display, and IsValid is the base
 * check that subclasses may extend.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Integriti.Aspects;
using System.Xml.Serialization;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The XmlInclude attributes name each subclass so that XmlSerializer can write and read
    /// instances declared as the abstract base type.
    /// </summary>
    [Serializable]
    [Table]
    [EntityDisplayName( "Communication Message", "Communication Messages" )]
    [InterceptCriteria( typeof( MessageTypeInterceptor ) )]
    [XmlInclude(typeof(EmailCommunicationMessage))]
    [XmlInclude( typeof( SMSCommunicationMessage ) )]
    [XmlInclude( typeof( PagerCommunicationMessage ) ) ]
    [XmlInclude( typeof( PushNotificationMessage ) )]
    public abstract class CommunicationMessage : DBObject, IProvideDisplayHint, IPermissionableObject
    {
        private CommunicationService _senderToUse;

        /// <summary>
        /// Content starts as an empty string rather than null, so IsValid returns false until real
        /// content is assigned.
        /// </summary>
        public CommunicationMessage()
        {
            Content = string.Empty;

            // UTC and local creation times come from two separate clock reads, so they can differ
            // by a tick. RetryTime starts at the same moment in UTC.
            CreationDate = DateTime.UtcNow;
            CreationDateLocal = DateTime.Now;
            RetryTime = DateTime.UtcNow;
        }
        
        /// <summary>
        /// The database assigns the ID on insert. It is excluded from XML, so a deserialized copy
        /// carries no key.
        /// </summary>
        [PrimaryKey( GeneratorType = IdentityGeneratorType.DBAutoNumber )]
        [XmlIgnore]
        public long ID
        {
            get;
            set;
        }

        [IRDisplayName( "Message Type" )]
        [IRDescription( "The type of message sent" )]
        public abstract CommunicationMessageType MessageType
        {
            get;
        }

        [Visibility( VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey )]
        [DelayLoad( false )]
        [ManyToOne( ColumnName = "Site_ID" )]
        [XmlIgnore]
        [IRDisplayName( "Site" )]
        public SiteKeyword Site
        {
            get;
            set;
        }

        [Column]
        [IRDisplayName( "Date Created (UTC)" )]
        [IRDescription( "The date the message was created" )]
        [ReadOnly(true)]
        [XmlIgnore]
        public DateTime CreationDate { get; set; }

        [Column]
        [IRDisplayName( "Date Created (Local)" )]
        [IRDescription( "The date the message was created" )]
        [ReadOnly( true )]
        [XmlIgnore]
        public DateTime CreationDateLocal { get; set; }

        [Column]
        [IRDisplayName( "Date Sent (UTC)" )]
        [IRDescription( "The date/time the message successfully sent" )]
        [ReadOnly(true)]
        public DateTime DateSent { get; set; }

        [Column]
        [IRDisplayName( "Date Sent (Local)" )]
        [IRDescription( "The date/time the message successfully sent" )]
        [ReadOnly( true )]
        public DateTime DateSentLocal { get; set; }

        [Column]
        [IRDescription( "The date/time the message will next attempt to resend if it hasn't already been sent" )]
        public DateTime RetryTime { get; set; }

        [Column]
        public string Content { get; set; }

        [IRDisplayName( "Destination" )]
        [Column]
        [IRDescription( "Who the message is being sent to (Email address or Phone Number)" )]
        public string Destination { get; set; }

        [Column]
        [IRDisplayName( "Send Attempt Count" )]
        [IRDescription( "How many times the messages has attempted to be sent" )]
        public int RetryCount { get; set; }

        [Column]
        [IRDisplayName( "Sent By" )]
        [IRDescription( "The server that sent the message" )]
        [ReadOnly(true)]
        public string SentBy { get; set; }

        [IRDisplayName( "Sender Used" )]
        [IRDescription( "The 'Communication Handler' used to send the message" )]
        [ManyToOne( ColumnName = "CommunicationService_ID", CascadeDelete = CascadeType.Cascade )]
        [XmlIgnore]
        public CommunicationService SenderToUse
        {
            get { return _senderToUse; }
            // A null sender leaves Site as it was. A non-null sender overwrites Site with its own.
            set
            {
                if (value != null)
                {
                    Site = value.Site;
                }
                _senderToUse = value;
                // SenderToUse itself is excluded from XML, so this type-plus-identity pair is the
                // form of the sender that serialization carries. Clearing the sender also clears
                // the pair.
                SenderToUseSerialized = _senderToUse != null ? new TypedIdentifier( _senderToUse.GetType(), _senderToUse.GetIdentity() ) : null;
            }
        }

        /// <summary>
        /// Setting this directly does not change SenderToUse or Site.
        /// </summary>
        public TypedIdentifier SenderToUseSerialized
        {
            get;
            set;
        }

        [Column]
        [IRDisplayName( "Status" )]
        [ReadOnly( true )]
        public CommunicationMessageStatus Status { get; set; }

        /// <summary>
        /// Returns null for any message type not listed below, so callers must check the result
        /// before use.
        /// </summary>
        public static CommunicationMessage CreateInstance( CommunicationMessageType type )
        {
            switch( type )
            {
                case CommunicationMessageType.Email:
                    return new EmailCommunicationMessage();
                case CommunicationMessageType.SMS:
                    return new SMSCommunicationMessage();
                case CommunicationMessageType.Pager:
                    return new PagerCommunicationMessage();
                case CommunicationMessageType.PushNotification:
                    return new PushNotificationMessage();
            }
            return null;
        }


        /// <summary>
        /// Applies to any property whose name starts with "Status"; every other name gets null. The
        /// Normal intensity set first is always replaced below.
        /// </summary>
        public StatusDisplayHint DisplayHint( string property )
        {
            if( !property.StartsWith( "Status" ) )
                return null;

            StatusDisplayHint retVal = new StatusDisplayHint() { Intensity = StatusIntensity.Normal };

            // Fault and Failed show red, Processing shows yellow, and every other status,
            // including states not yet sent, shows green.
            if( Status == CommunicationMessageStatus.Fault || Status == CommunicationMessageStatus.Failed )
                retVal.Intensity = StatusIntensity.Red;
            else if( Status == CommunicationMessageStatus.Processing )
                retVal.Intensity = StatusIntensity.Yellow;
            else
                retVal.Intensity = StatusIntensity.Green;

            return retVal;
        }

        /// <summary>
        /// The base rule needs only non-empty Content, so whitespace-only content still passes.
        /// Subclasses may add their own checks.
        /// </summary>
        public virtual bool IsValid()
        {
            return !String.IsNullOrEmpty(Content);
        }
    }
}
