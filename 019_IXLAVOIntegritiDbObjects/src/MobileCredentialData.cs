using System;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The mobile is implemented as a "Onetime Code" to the API.
    /// </summary>
    [Union]
    [TypeId( ExternalCredentialType.Mobile )]
    public class MobileCredentialData : ExternalCredentialData
    {
        #region Properties

        protected override ExternalCredentialType Type => ExternalCredentialType.Mobile;
        /// <summary>
        /// Always reports true and ignores assignments, so a mobile credential stays tied to a user
        /// whatever a caller or mapper sets.
        /// </summary>
        public override bool BoundToUser { get => true; set { } }

        [Column( FieldLength = 128 )]
        public string ThirdPartyInvitationId { get; set; } = null;
        [Column] public  bool IssuedToDevice { get; set; }
        [Column] public  bool Revoked { get; set; }
        [Column] public  string CredentialLink { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Beyond the base check, a mobile credential duplicates another only when both share the
        /// same GeneratedBy_ID.
        /// </summary>
        public override bool WouldBeDuplicate( ExternalCredentialData other )
        {
            // Rule is different for mobile credentials that are akin to one-time passwords
            return base.WouldBeDuplicate( other ) && GeneratedBy_ID == other.GeneratedBy_ID;
        }

        #endregion
    }

}
