/*
 * Holds the shared state of a review record, which logs one transition raised by an actor and
 * possibly a controller. Each new instance gets a fresh Guid. The full constructor sets the level,
 * the transition, a type derived from that transition and the message text, then copies source
 * details through SetActor, SetController and SetTimeGenerated. Properties marked Column map to
 * fields, and the two name properties carry SQL subselects keyed by Actor_ID and Controller_ID.
 * The two delay properties are computed from the inserted and generated UTC times, and static
 * transition arrays and a dictionary let callers classify transitions.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Database object class for representing a ReviewBase
    /// </summary>
    [EntityDisplayName( "Review Record", "Review Records" )]
    [InterceptCriteria( typeof( global::Integriti.Aspects.ReviewInterceptCriteria ), ApplyToSubclasses = true )]
    public abstract partial class ReviewBase : DBObject, ILocationProvider
    {
        private const string GpsMarker = "#GPS#";

        /// <summary>
        /// Every instance, including ones built by the full constructor through this(), starts with
        /// a new random Guid as its primary key.
        /// </summary>
        public ReviewBase()
        {
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// Type is not passed in; it is looked up from the transition, so the two always agree at
        /// construction. A null controller leaves all controller fields at their defaults, because
        /// SetController returns early.
        /// </summary>
        public ReviewBase(DateTimeOffset timeGenerated, Actor actor, Transitions transition, Levels level, string reviewMessage, ControllerBase controller = null) : this()
        {
            Level = level;
            Transition = transition;
            Type = TransitionMetadataOracle.GetTypeFromTransition(transition);
            Text = reviewMessage;
            SetActor(actor);
            SetController(controller);
            SetTimeGenerated(timeGenerated);
        }

        /// <summary>
        /// The database ID of this 'ReviewBase'. This is an auto-incremented number provided by the database.
        /// 
        /// Do not set. For all newly created entities it is likely this value will be overridden with the Database ID in distributed systems.
        /// 
        /// </summary>
        private long _DatabaseID;
        /// <summary>
        /// Plain backing store with no guard; it is part of the composite key returned by
        /// GetPartitionedID.
        /// </summary>
        public long DatabaseID { get => _DatabaseID; set => _DatabaseID = value; }

        /// <summary>
        /// unique id of review session data
        /// </summary>
        public object GetPartitionedID()
        {
            // The key combines the Guid, the UTC generation time and the database ID. If
            // SetTimeGenerated has not run yet, the time part is the default DateTime.
            return new ReviewID(ID, UTCTimeGenerated, DatabaseID);
        }

        /// <summary>
        /// A null actor stores Actor_ID 0 and a null SourceName rather than throwing.
        /// </summary>
        public void SetActor(Actor actor)
        {
            Actor_ID = actor == null ? 0 : actor.ID;
            SourceName = actor?.Name;
        }


        /// <summary>
        /// Virtual so subclasses can add controller-specific fields. A null controller is ignored,
        /// so earlier controller values stay as they are.
        /// </summary>
        public virtual void SetController(ControllerBase controller)
        {
            if (controller == null)
                return;

            Controller_ID = controller.ID;
            // A controller with no site leaves the site ID and the partition at 0.
            this.ControllerSiteID = controller.Site?.ID ?? 0;
            this.ControllerName = controller.Name;
            this.m_partitionID = controller.Site?.PartitionID ?? 0;
            // Only the concrete Controller type exposes a serial number. For any other
            // ControllerBase, ControllerSN keeps its previous value.
            var c = controller as Controller;
            if (c != null)
            {
                ControllerSN = c.SerialNumber;
            }
        }



        /// <summary>
        /// DateTime drops the offset and keeps the wall-clock time, while UtcDateTime converts it.
        /// For example, 10:00 at +10:00 stores 10:00 local and 00:00 UTC.
        /// </summary>
        public void SetTimeGenerated(DateTimeOffset timeGenerated)
        {
            this.LocalTimeGenerated = timeGenerated.DateTime;
            this.UTCTimeGenerated = timeGenerated.UtcDateTime;
        }

        #region public properties
        [PrimaryKey,
        IRDisplayName("Database ID"),
        IRDescription("The ID of this object in the database."),
        ReadOnly( true ),
        Visibility( VisLevel.InPropertyGrid_Hidden )]
        public Guid ID { get; set; }

        /// <summary>
        /// Message text
        /// </summary>
        [ Column, 
            IRCategory( "Key Details" ), 
            IRDisplayName( "Text" ), 
            Visibility( VisLevel.Default_WithAutoExpand ), 
            IRDescription( "The text associated with this 'Review' record, containing the message associated with it" ), 
            ReadOnly( true)]
        public string Text { get; set; }
        /// <summary>
        /// Zero means no actor, as SetActor writes for a null actor.
        /// </summary>
        [Column]
        public long Actor_ID { get; set; }
        /// <summary>
        /// Set from the controller's site, or 0 when the controller has none. It has no Column
        /// attribute, unlike Controller_ID.
        /// </summary>
        public int ControllerSiteID { get; set; }
        /// <summary>Name of the controller's site, where the review names it.</summary>
        public string SiteName { get; set; }
        /// <summary>
        /// Zero until SetController receives a non-null controller.
        /// </summary>
        [Column]
        public int Controller_ID { get; set; }

        /// <summary>
        /// The value set by SetActor is the actor's name in memory. When loaded, the projected
        /// subselect reads the name from the Actor row matching Actor_ID.
        /// </summary>
        [IRDisplayName("Source"),
        ReadOnly(true),
        IRCategory("Source Details"),
        IRDescription("The controller or server that generated this 'Review' record."),
        ProjectedColumn(Alias = "SourceName",
            RawSQL = "(select name from Actor where ID = Actor_ID)",
            RawSQLPostgresql = "(select name from dbo.Actor where ID = Actor_ID)")]
        public string SourceName { get; set; }

        /// <summary>
        /// Name of controller that this event was generated on
        /// 
        /// Note that this mirrors the name field inside our foreign controller table, it is readonly
        /// </summary>
        [ProjectedColumn(Alias = "ControllerName",
            RawSQL = "(select name from controller where ID = Controller_ID)",
            RawSQLPostgresql = "(select name from dbo.controller where ID = Controller_ID)"),
        IRDescription( "The controller that generated this 'Review' record." ),
        IRCategory( "Source Details" ),
        IRDisplayName( "Controller" ),
        ReadOnly( true ) ]
        public string ControllerName { get; set; }

        /// <summary>
        /// The setter discards its value, so the property is effectively computed only.
        /// </summary>
        [IRDescription("The number of seconds from when this event was generated, to when it was saved in the database."),
        ReadOnly(true),
        IRDisplayName("Transmission Delay Seconds"),
        IRCategory("Source Details")]
        public int TransmissionDelaySecs
        {
            get
            {
                try
                {
                    var diff = this.UTCTimeInserted - this.UTCTimeGenerated;
                    // The cast truncates toward zero, so a gap of 90.7 seconds reports 90. If
                    // generation is later than insertion, the result is negative.
                    return (int)diff.TotalSeconds;
                }
                catch (Exception)
                {
                }
                // Reached only when the subtraction throws; the failure is reported as a zero
                // delay.
                return 0;
            }
            set
            {

            }
        }


        [IRDescription("The time from when this event was generated, to when it was saved in the database.\nNote: This column cannot be filtered or sorted on (use 'Transmission Delay Seconds' instead)"),
        ReadOnly(true),
        IRDisplayName("Transmission Delay"),
        IRCategory("Source Details")]
        public string TransmissionDelay
        {
            get
            {
                try
                {
                    // Gives the same interval as TransmissionDelaySecs, formatted as text. It is a
                    // string, so it cannot be filtered or sorted as a number.
                    return Misc.formatTimeSpan(this.UTCTimeInserted.Subtract(this.UTCTimeGenerated));
                }
                catch (Exception)
                {

                }
                // An exception yields an empty string, and the setter below ignores assignments.
                return "";
            }
            set
            {

            }
        }

        /// <summary>
        /// Filled only when SetController receives a Controller instance.
        /// </summary>
        [IRDescription("The serial number of the controller that generated this 'Review' record."),
        IRCategory("Source Details"),
        IRDisplayName("ControllerSN"),
        ReadOnly(true),
        Column(FieldLength = 255)]
        public string ControllerSN { get; set; }

        /// <summary>
        /// An incremented record number for forgien controllers - this is another way of identifying the event
        /// </summary>
        [IRDisplayName( "Record" ), 
        IRCategory( "Other Details" ), 
        IRDescription( "The record number of the controller generated this 'Review' record. \r\n0 if no controller associated." ), 
        ReadOnly( true ),
        Column]
        public long Record { get; set; }

        public RecentCardBadgeCacheItem m_cardBadgeInfo;
        public int m_InsertAttempts;
        public int m_nForeignControllerID;
        public bool m_bNeedsShortNameExpansion;
        public bool m_containsUserStateChange;
        /// <summary>
        /// Written by SetController from the controller site's PartitionID, falling back to 0.
        /// </summary>
        public int m_partitionID;



        #endregion


        public static readonly Transitions[] DirectEntry_Transitions = new Transitions[]
        {
            // direct entry card holder transitions
            Transitions.CardInfoRaw,
            Transitions.CardInfoRawSimulated,
        };

        /// <summary>
        /// Relies on enum ordering: every Transitions value numerically between the two bounds,
        /// inclusive, counts as a card transition. Inserting a new member inside that range changes
        /// the result.
        /// </summary>
        public static bool IsCardTransition(Transitions transition) => transition >= Transitions.Card_FormattedCardAccred && transition <= Transitions.Card_RawDataCardUnaccred;

        public static readonly Transitions[] SiteCode_Transitions = new Transitions[]
        {
            // site code entry transition
            Transitions.CardInfoSiteCode,
            Transitions.CardInfoSiteCodeSimulated,
        };

        /// <summary>
        /// Single-factor granted outcomes for both directions, including the lift HLI grant.
        /// </summary>
        public static readonly Transitions[] GrantedTransitions = new Transitions[]
        {
            // single factor granted
            Transitions.UserGrantedIn, Transitions.UserGrantedOut, Transitions.UserGrantedPassbackIn, Transitions.UserGrantedPassbackOut, Transitions.LiftHLIAccessGranted
        };

        /// <summary>
        /// The denied counterparts of GrantedTransitions, in the same order.
        /// </summary>
        public static readonly Transitions[] DeniedTransitions = new Transitions[]
        {
            // single factor denied
            Transitions.UserDeniedIn, Transitions.UserDeniedOut, Transitions.UserDeniedPassbackIn, Transitions.UserDeniedPassbackOut, Transitions.LiftHLIAccessDenied
        };

        /// <summary>
        /// Contains both granted and denied inward transitions. The lift HLI outcomes are listed
        /// here only, not in ExitingTransitions.
        /// </summary>
        public static readonly Transitions[] EnteringTransitions = new Transitions[]
        {
            Transitions.UserGrantedIn, Transitions.UserGrantedPassbackIn, Transitions.UserDeniedIn, Transitions.UserDeniedPassbackIn, Transitions.LiftHLIAccessGranted, Transitions.LiftHLIAccessDenied
        };

        /// <summary>
        /// Outward transitions, granted and denied, with no lift entries.
        /// </summary>
        public static readonly Transitions[] ExitingTransitions = new Transitions[]
        {
            Transitions.UserGrantedOut, Transitions.UserGrantedPassbackOut, Transitions.UserDeniedOut, Transitions.UserDeniedPassbackOut,
        };

        /// <summary>
        /// In future releases, rather than have a duplicate set of review types, we will integrate.
        /// 
        /// For now this dictionary maps types that are a-symetrical the other way around (restoral to trigger). For a given restoral, this dictionary will produce the correct trigger.
        /// 
        ///  It is not complete however.
        /// </summary>
        public static Dictionary<Transitions, Transitions> IntegrationTriggerToRestoreTransitions =
            new Dictionary<Transitions, Transitions>()
            {
                [Transitions.Integration_MotionDetected] = Transitions.Integration_MotionStopped,
                [Transitions.Integration_RecordingStarted] = Transitions.Integration_RecordingStopped,
                [Transitions.Integration_AnnouncementStarted] = Transitions.Integration_AnnouncementEnded,
                [Transitions.Integration_PersistedConnectionLost] = Transitions.Integration_PersistedConnectionRestored,
                [Transitions.Integration_AnnouncementStarted] = Transitions.Integration_AnnouncementEnded,
                [Transitions.Integration_CameraOffline] = Transitions.Integration_CameraOnline,
                [Transitions.Integration_IntercomOffline] = Transitions.Integration_IntercomOnline,
                [Transitions.Integration_PersistedConnectionStarted] = Transitions.Integration_PersistedConnectionStopped,
                [Transitions.Integration_RelayOn] = Transitions.Integration_RelayOff,
                [Transitions.Integration_IntegratedSensorAlarm] = Transitions.Integration_IntegratedSensorAlarmRestore,
                [Transitions.Integration_IntegratedSensorFault] = Transitions.Integration_IntegratedSensorFaultRestore,
                [Transitions.Integration_IntegratedSensorOffline] = Transitions.Integration_IntegratedSensorOnline,
                [Transitions.Integration_IntegratedSensorTamper] = Transitions.Integration_IntegratedSensorTamperRestore,
            };
    }
}
