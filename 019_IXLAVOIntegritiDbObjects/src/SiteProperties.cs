/*
 * Holds one site's settings as an ORM-mapped, audited row, with attributes on each property giving
 * its column, editor category, display name and description. Name is not stored here but projected
 * from the NavigationGroup row with the same ID, so a site's properties and its navigation entry
 * are joined by primary key. Two flags, OverrideParentReviewPlaybackBuffer and
 * OverrideParentSiteTimes, drive IsPropertyVisible, which hides the matching value properties
 * while their flag is false. The playback buffer is exposed as a TimeSpan but persisted as a tick
 * count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Audit(Enabled = true)]
    [Table]
    public partial class SiteProperties : IXLAVO.ORM.DBObject, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Leaves ID at zero and every property at its type default.
        /// </summary>
        public SiteProperties()
        {
        }

        /// <summary>
        /// Sets only the key, so new SiteProperties(7) names row 7 while every other property keeps
        /// its default until filled.
        /// </summary>
        public SiteProperties(int id)
        {
            ID = id;
        }

        /// <summary>
        /// Unique identity for database object of SiteProperties.
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }

        /// <summary>
        /// Read-only outside the class; both dialects select the Name of the NavigationGroup whose
        /// ID equals this row's ID, the PostgreSQL form qualifying the table with the dbo schema.
        /// With no matching row the subquery yields NULL.
        /// </summary>
        [ProjectedColumn(RawSQL = "(SELECT Name FROM NavigationGroup ng WHERE ng.ID = SiteProperties.ID)",
            RawSQLPostgresql = "(SELECT Name FROM dbo.NavigationGroup ng WHERE ng.ID = SiteProperties.ID)")]
        public string Name { get; private set; }

        /// <summary>
        /// Many-to-one reference to a CardTemplate row; the description asks for it to be left
        /// blank to inherit, but this class stores the reference as set and resolves no parent
        /// value itself.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Defaults"), IRDisplayName("Card Template"), IRDescription("New Cards created under this site will use cards of this type by default.  Leave blank to inherit the parent sites settings"), ManyToOne]
        public CardTemplate CardTemplate { get; set; }

        /// <summary>
        /// Mapped like CardTemplate but without its Visibility attribute.
        /// </summary>
        [IRCategory("Defaults"), IRDisplayName("Card Format"), IRDescription("New Cards created under this site will use cards of this type by default.  Leave blank to inherit the parent sites settings"), ManyToOne]
        public CardFormat CardFormat { get; set; }

        /// <summary>
        /// FieldLength of int.MaxValue asks for unbounded text, unlike the plain Column strings
        /// below.
        /// </summary>
        [IRCategory("Details"), IRDisplayName("Notes"), Column(FieldLength = int.MaxValue)]
        public string Notes { get; set; }

        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Details"), IRDisplayName("Contact Name"), Column, IRDescription("A contact name to be associated with this site")]
        public string ContactName { get; set; }

        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Details"), IRDisplayName("Contact Phone"), Column, IRDescription("A contact phone number to be associated with this site")]
        public string ContactPhone { get; set; }

        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Details"), IRDisplayName("Contact Email"), Column, IRDescription("A contact email address to be associated with this site")]
        public string ContactEmail { get; set; }

        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Details"), IRDisplayName("Address"), Column, IRDescription("A contact address to be associated with this site")]
        public string Address { get; set; }

        /// <summary>
        /// Stored as a plain int with no range check; the unit of days comes only from the
        /// description, and a new instance holds 0.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Details"), IRDisplayName("Automatic Card Expiry"), Column, IRDescription("Select an amount of time (in days) to determine how long after they were last used to automatically expire")]
        public int AutomaticCardExpiry { get; set; }


        #region CCTV

        /// <summary>
        /// Gates visibility of ReviewPlaybackBuffer only; clearing it leaves
        /// ReviewPlaybackBufferTicks unchanged.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("CCTV"), IRDisplayName("Override Parent CCTV Pre-Event Playback Buffer"), IRDescription("Set to true to override the CCTV Pre-Event Playback Buffer set by the parent Site and use the one set for this Site")]
        [Column]
        public bool OverrideParentReviewPlaybackBuffer { get; set; }

        /// <summary>
        /// Persisted backing value for ReviewPlaybackBuffer; one tick is 100 nanoseconds, so a
        /// 5-second buffer is stored as 50,000,000.
        /// </summary>
        [Column]
        public Int64 ReviewPlaybackBufferTicks { get; set; }

        /// <summary>
        /// Returns false only for a gated property whose override flag is off; cases use nameof so
        /// renaming a property keeps the switch in step. A null or unknown name matches no case and
        /// falls to default.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(ReviewPlaybackBuffer):
                    // The buffer is shown only while this site overrides its parent's value.
                    return OverrideParentReviewPlaybackBuffer;

                // Both site times share one flag, so they appear or hide together.
                case nameof(SiteStartTime):
                case nameof(SiteEndTime):
                    return OverrideParentSiteTimes;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Has no Column attribute: it is computed from ReviewPlaybackBufferTicks, so a value set
        /// here round-trips exactly through the stored ticks.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("CCTV"), IRDisplayName("CCTV Pre-Event Playback Buffer"), IRDescription("Select an amount of time before an event occurs to start video playback. This applies to video playback started from an event anywhere in Integriti, such as from Review, Control Workstation Task Action, Alerts, etc.")]
        public TimeSpan ReviewPlaybackBuffer
        {
            get { return TimeSpan.FromTicks(ReviewPlaybackBufferTicks); }
            set { ReviewPlaybackBufferTicks = value.Ticks; }
        }
        #endregion CCTV


        #region PIN Requirements

        /// <summary>
        /// Stored as entered; this class adds no parent fallback, which the description leaves to
        /// whatever generates PINs.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("PIN Requirements"), IRDisplayName("Security PIN Prefix"), IRDescription("Generated PINs will always start with this prefix.  If blank, a the value from a parent site will be used."), Column]
        public string SecurityPinPrefix { get; set; }

        /// <summary>
        /// Like the three length fields below, a plain int defaulting to 0; the inherit-on-zero and
        /// default-length rules in the descriptions are not applied here, and nothing here keeps a
        /// minimum at or below its maximum.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("PIN Requirements"), IRDisplayName("Security PIN Minimum Length"), IRDescription("If 0, a the value from a parent site will be used, otherwise if no setting is found in an site ancestor, the default is 4"), Column]
        public int SecurityMinLength { get; set; }

        [IRCategory("PIN Requirements"), IRDisplayName("Security PIN Maximum Length"), IRDescription("If 0, a the value from a parent site will be used, otherwise if no setting is found in an site ancestor, the default is 8"), Column]
        public int SecurityMaxLength { get; set; }

        [IRCategory("PIN Requirements"), IRDisplayName("Qualify PIN Minimum Length"), IRDescription("If 0, a the value from a parent site will be used, otherwise if no setting is found in an site ancestor, the default is 4"), Column]
        public int QualifyMinLength { get; set; }

        [IRCategory("PIN Requirements"), IRDisplayName("Qualify PIN Maximum Length"), IRDescription("If 0, a the value from a parent site will be used, otherwise if no setting is found in an site ancestor, the default is 8"), Column]
        public int QualifyMaxLength { get; set; }

        #endregion PIN Requirements


        #region Site Time

        /// <summary>
        /// Read by IsPropertyVisible to show or hide SiteStartTime and SiteEndTime; their stored
        /// values persist while hidden.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Site Time"), IRDisplayName("Override Parent Site Times"), IRDescription("Set to true to override the Site Times set by the parent Site and use the ones set for this Site"), Column]
        public bool OverrideParentSiteTimes { get; set; }

        /// <summary>
        /// Stored as a full DateTime though edited through a time editor; hidden while
        /// OverrideParentSiteTimes is false.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Site Time"), IRDisplayName("Site Start Time"), IRDescription("Select the start time for this site."), Column, TimeEditor]
        public DateTime SiteStartTime { get; set; }

        /// <summary>
        /// Paired with SiteStartTime under the same override flag; no ordering between the two is
        /// enforced by this class.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Site Time"), IRDisplayName("Site End Time"), IRDescription("Select the end time for this site."), Column, TimeEditor]
        public DateTime SiteEndTime { get; set; }

        #endregion Site Time


        #region Cloud Credential

        /// <summary>
        /// The Default Cloud Credential Comms Service.
        /// </summary>
        [IRCategory("Cloud Credential"), IRDisplayName("Default Cloud Credential Communication Handler"), IRDescription("The default Cloud Credential Communication Handler to use for Users in this site.\r\n The Default Cloud Credential Pool will be loaded from this communication handler and will be shown automatically when assigning Cloud Credentials to Users in this Site."), ManyToOne(ColumnName = "CommunicationService_ID", CascadeDelete = CascadeType.SetNull)]
        public CommunicationService DefaultCloudCredentialCommsService { get; set; }

        /// <summary>
        /// The Default Cloud Credential Pool ID.
        /// </summary>
        [IRCategory("Cloud Credential"), IRDisplayName("Default Cloud Credential Pool Id"), IRDescription("The ID of the default Cloud Credential Pool to use for Users in this Site.\r\nThis Cloud Credential Pool will be automatically loaded when assigning Cloud Credentials to Users in the Site."), Column]
        public string DefaultCloudCredentialPoolId { get; set; }

        #endregion Cloud Credential

        
        #region IXLAVO Connect
        
        /// <summary>
        /// Hides this site from being selected as a default site in the IXLAVO Connect App. However, entitites under this
        /// site might be visible from a parent site.
        /// </summary>
        [IRCategory("IXLAVO Connect"), IRDisplayName("Hide from IXLAVO Connect"), IRDescription("This site will be not selectable as a default subsite in the IXLAVO Connect App. However, entitites under this site might be visible from a parent site."), Column]
        public bool HideFromSkyCommand { get; set; }

        #endregion IXLAVO Connect
    }
}
