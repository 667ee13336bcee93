using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Base class for credentials
    /// </summary>
    [EntityDisplayName("Credential", "Credentials")]
    public abstract partial class CredentialBase : IntegritiObject, IProvideDisplayHint
    {
        /// <summary>
        /// The credential states that mean the credential is still usable
        /// </summary>
        public static readonly CredentialState[] ActiveCredentialStates = { CredentialState.Active, CredentialState.ActiveExpiring, CredentialState.ActiveReplacement, CredentialState.ActiveIssueInitiated, CredentialState.ActiveIssuing, CredentialState.ActiveIssued };


        /// <summary>
        /// The credential states that mean the credential is usable but with a replacement
        /// </summary>
        public static readonly CredentialState[] TemporaryCredentialStates = { CredentialState.ActiveReplacement, CredentialState.NotStartedReplacement, CredentialState.ExpiredReplacement };


        /// <summary>
        /// The credential states that mean the credential has not become active
        /// </summary>
        public static readonly CredentialState[] NotStartedCredentialStates = { CredentialState.NotStarted, CredentialState.NotStartedReplacement };

        /// <summary>
        /// The credential states that mean the credential has expired
        /// </summary>
        public static readonly CredentialState[] ExpiredCredentialStates = { CredentialState.Expired, CredentialState.ExpiredReplacement };

        /// <summary>
        /// The credential states that are used to determine status based on the validity dates
        /// </summary>
        public static readonly CredentialState[] ExpiryCredentialStates = { CredentialState.NotStarted, CredentialState.NotStartedReplacement, CredentialState.Expired, CredentialState.ExpiredReplacement, CredentialState.TemporarilyReplaced };

        /// <summary>
        /// Constuctor
        /// </summary>
        public CredentialBase()
        {
            // A new Guid is assigned at construction, so every instance has a primary key before
            // it is saved.
            ID = Guid.NewGuid(); 
        }

        /// <summary>
        /// DateTimeOffset.MinValue in StartDateTime or ExpiryDateTime means that date is unset.
        /// UpdateStateFromExpiry relies on this.
        /// </summary>
        [IRDescription("The ID of this object in the database.")]
        [ReadOnly(true)]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [IRDisplayName("Database ID")]
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// Deleting or rekeying the user sets this reference to null instead of removing the
        /// credential.
        /// </summary>
        [IRCategory("Association")]
        [ManyToOne(ColumnName = "TUser_ID", NotEnforced = true, CascadeDelete = CascadeType.SetNull, CascadeUpdate = CascadeType.SetNull)]
        [IRDisplayName("Associated User")]
        [Audit(Enabled = true)]
        [IRDescription("Select the User to whom this Credential will be issued.")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.AutoExpand | VisLevel.InMultiSelect | VisLevel.Filter)] public User User { get; set; }

        /// <summary>
        /// Last time this card was presented at a door reader 
        /// </summary>
        [IRDescription("The last time this card was presented at a reader in the system.\r\n Ensure all readers in your system do not have the 'Skip Known Review' option turned on.")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        [IRDisplayName("Last Used")]
        [Audit(Enabled = false)][ReadOnly(true)] [Column] public DateTimeOffset LastUsed { get; set; }

        /// <summary>
        /// Status of the card
        /// </summary>
        [IRDescription("Set the status for this Credential.")]
        [IRCategory("Credential")]
        [Column]
        [IRDisplayName("Status")]
        public CredentialState State { get; set; }

        /// <summary>
        /// Update the state of the card based on its expiry dates
        /// </summary>
        public void UpdateStateFromExpiry()
        {
            // Local time is read once so that both the expiry check and the start check compare
            // against the same instant.
            var now = DateTimeOffset.Now;

            // Check for expiry
            if (ExpiryDateTime > DateTimeOffset.MinValue && now >= ExpiryDateTime)
            {
                // Expiry is checked before the start date, so a credential whose window has
                // already closed reads as expired even if its start date is still in the future.
                // Replacement credentials keep their replacement flavour; for example,
                // ActiveReplacement becomes ExpiredReplacement rather than Expired.
                State = TemporaryCredentialStates.Contains(State) ? CredentialState.ExpiredReplacement : CredentialState.Expired;
                return;
            }


            // Check for start date
            if (StartDateTime > DateTimeOffset.MinValue && now < StartDateTime)
            {
                // The start date is only reached when the credential has not expired. A MinValue
                // start date means no start date, so it never reports NotStarted.
                State = TemporaryCredentialStates.Contains(State) ? CredentialState.NotStartedReplacement : CredentialState.NotStarted;
                return;
            }

            // Only states in the expiry or active sets are moved back to an active state. Any
            // other state set by hand is left as it is. TemporarilyReplaced is in the expiry set
            // but not in the temporary set, so it falls through to Active or ActiveExpiring.
            if (ExpiryCredentialStates.Contains(State) || ActiveCredentialStates.Contains(State))
            {
                // If the card is actually a temporary state then just set it to active replacement
                if (TemporaryCredentialStates.Contains(State))
                {
                    // A replacement that is inside its window always becomes ActiveReplacement,
                    // even if it has an expiry date, so it never shows as ActiveExpiring.
                    State = CredentialState.ActiveReplacement;
                    return;
                }

                // If the expiry datetime is set then we want to set to active expiring
                if (ExpiryDateTime > DateTimeOffset.MinValue)
                    State = CredentialState.ActiveExpiring;
                // Otherwise this card will never expire
                else
                    State = CredentialState.Active;
            }
        }

        /// <summary>
        /// Display hint for the status
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public StatusDisplayHint DisplayHint(string property)
        {
            // Only the State property gets a hint; every other property returns null. The property
            // name must not be null, because Equals is called on it.
            if (!property.Equals("State")) return null;
            
            // Every state in the active set shows green, including the issuing and replacement
            // states. All other states, such as not started or expired, show yellow.
            if (ActiveCredentialStates.Contains(State))
                return new StatusDisplayHint { Intensity = StatusIntensity.Green };

            return new StatusDisplayHint { Intensity = StatusIntensity.Yellow };
        }

        /// <summary>
        /// Results for the search in CredentialsIssuing
        /// </summary>
        public enum FindResult
        {
            /// <summary>
            /// An available card was found and returned
            /// </summary>
            FoundAndAvailable,

            /// <summary>
            /// A card was found but was already allocated
            /// </summary>
            FoundAllocated,

            /// <summary>
            /// A new card was created
            /// </summary>
            CreatedNew,

            /// <summary>
            /// There were no card types that matched the criteria
            /// </summary>
            NoMatchingTemplates,

            // Names the server's support data service uses.
            ExistingCardByRawDataCardType = FoundAllocated,
            UnattributedCardByRawDataCardType = FoundAndAvailable,
            NewCard = CreatedNew,
            CouldNotManufacture = NoMatchingTemplates
        }

        /// <summary>
        /// Start datetime for the credential to start working
        /// </summary>
        [IRCategory("Expiry")]
        [IRDescription("Select the Date/Time that this Credential becomes active")]
        [Column]
        [IRDisplayName("Start Date/Time")]
        public DateTimeOffset StartDateTime { get; set; }

        /// <summary>
        /// Datetime in which the card should expire
        /// </summary>
        [IRDescription("Select the Date/Time that this Credential expires")]
        [IRCategory("Expiry")]
        [IRDisplayName("Expiry Date/Time")]
        [Column]
        public DateTimeOffset ExpiryDateTime { get; set; }

        /// <summary>
        /// If the credential is an active directory credential this will cause it to be deleted if the credential is not in active directory
        /// </summary>
        [Column]
        [IRDescription("NOTE: Only relevant for sites with Active Directory Integration.\r\nSet this property to true to have this card managed by the Active Directory integration.\r\nThis will result in this card being removed from an associated user if they do not have it in Active Directory")]
        [IRCategory("Advanced")]
        [IRDisplayName("Managed By Active Directory")]
        public bool ManagedByActiveDirectory { get; set; }
    }
}
