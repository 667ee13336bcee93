using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects.Contexts
{
    /// <summary>
    /// Holds the user receiving the message and the sending operator. Both PIN properties give an
    /// empty string when no user is set, so templates never see null.
    /// </summary>
    [IRDisplayName("Message Context")]
    public class UserPinMessageContext
    {

        /// <summary>
        /// Gets and sets the User who will receive this message
        /// </summary>
        [IRDescription("The User who will receive this message")]
        [IRDisplayName("User")]
        public User User { get; set; }

        /// <summary>
        /// Gets and sets the Operator that is sending the message
        /// </summary>
        [IRDisplayName("Operator")]
        [IRDescription("The Operator who is sending this message")]
        public Operator Operator { get; set; }

        /// <summary>
        /// Gets the Security PIN of the User
        /// </summary>
        [IRDisplayName("Security PIN")]
        public string SecurityPIN => User == null ? "" : User.SecurityPin;

        /// <summary>
        /// Gets the Qualify PIN of the User
        /// </summary>
        [IRDisplayName("Qualify PIN")]
        public string QualifyPIN => User == null ? "" : User.QualifyPin;
    }
}
