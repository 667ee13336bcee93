using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects.Contexts
{
    /// <summary>
    /// Plain holder for a user and their card. It has no base class or descriptor list; each field
    /// is described by the attributes on its property.
    /// </summary>
    [IRDisplayName("Muster Point Context")]
    public class MobileReaderMessageContext
    {
        
        /// <summary>
        /// Gets and sets the User the card belongs to
        /// </summary>
        [IRDisplayName("User")]
        [IRDescription("The User the card belongs to")]
        public User User { get; set; }

        /// <summary>
        /// Gets and sets the User's Card
        /// </summary>
        [IRDescription("The Users card")]
        [IRDisplayName("Card")]
        public Card UserCard { get; set; }

    }
}
