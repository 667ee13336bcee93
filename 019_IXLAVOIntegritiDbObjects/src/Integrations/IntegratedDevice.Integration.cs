/*
 * Declares an abstract integration-module base over IntegratedDevice, plus a plain holder that
 * bundles a user, a card and an image credential module. The holder's constructor fills all three
 * properties, and its getters and setters only store and return the backing fields, with no
 * checks.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    [Union]
    [EntityDisplayName("Integration Module", "Integration Modules")]
    public abstract class IntegrationModule : IntegratedDevice
    {
        protected IntegrationModule() : base()
        {
        }
    }

    [IRDisplayName("Send Image Credential Context")]
    public class SendImageCredentialContext
    {
        User _associatedUser;
        [IRDescription("")]
        [IRDisplayName("Associated User")]
        public User AssociatedUser
        { set { _associatedUser = value; } get { return _associatedUser; } }

        Card _associatedCard;
        [IRDescription("")]
        [IRDisplayName("Associated Card")]
        public Card AssociatedCard
        { set { _associatedCard = value; } get { return _associatedCard; } }

        ImageCredentialModule _credentialModule;
        [IRDescription("")]
        [IRDisplayName("Image Credential Module")]
        public ImageCredentialModule CredentialModule
        { set { _credentialModule = value; } get { return _credentialModule; } }

        public SendImageCredentialContext(User associatedUser, Card associatedCard, IntegratedDevice device)
        {
            AssociatedUser = associatedUser;
            AssociatedCard = associatedCard;
            // The as cast does not throw: it leaves CredentialModule null when the passed device
            // is null or is not an ImageCredentialModule, so code reading it must handle null.
            CredentialModule = device as ImageCredentialModule;
        }
    }
}
