using System;
using System.Collections.Generic;
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Saving a generator's tab of the credential acquire window (no server session open) puts a
    /// credential generated on the client onto the user's card of the same number, and reports
    /// that card for saving together with the user.
    /// </summary>
    public class ExternalCredentialAcquireTests
    {
        private sealed class GeneratedOnClient : UserControl, IAcquireControl
        {
            private readonly ExternalCredentialData m_generated;
            public GeneratedOnClient(ExternalCredentialData generated) { m_generated = generated; }
            public Type ModuleType => typeof(ExternalEncoderDevice);
            public List<ExternalCredentialType> SupportedCredentialTypes => new List<ExternalCredentialType> { ExternalCredentialType.ExternalEncoder };
            public bool SupportsImageCredentials => false;
            public void Initialize(User user, IExternalCredentialGenerator generator, ExternalCredentialAcquireControl acquireControl = null) { }
            public void ResetState() { }
            public List<ExternalCredentialData> GetCredentialData() => new List<ExternalCredentialData> { m_generated };
            public List<Guid> GetSessionIds() => new List<Guid>();
            public Guid EmptySessionId() => Guid.Empty;
            public DeviceInfo DeviceInfo { get; set; }
            public IntegratedDevice Device { get; set; }
            public ThirdPartyEntityId ExistingThirdPartyUserId { get; set; }
            public Guid UpdateExternalCredentialSessionId { get; set; }
        }

        [Fact]
        public void ClientGeneratedCredentialIsPutOnTheUsersCardOfThatNumber()
        {
            var user = new User(1) { FirstName = "Ann", SecondName = "Lee" };
            var other = new Card { CardNumber = "100", User = user };
            var card = new Card { CardNumber = "4711", User = user };
            user.Cards = new List<Card> { other, card };
            var generated = new ExternalEncoderCardData { ExternalCardNumber = "4711" };

            using (var host = new ExternalCredentialAcquireControl(null, user, new GeneratedOnClient(generated)))
            {
                CardNotificationArgs saved = null;
                host.CredentialsSaved += (s, e) => saved = e;
                host.SaveCredentials(true, "Card encoded", "Encoder");

                Assert.Same(card, Assert.Single(saved.Cards));
                Assert.Contains(generated, card.ExternalCredentials);
                Assert.Empty(other.ExternalCredentials);
                Assert.Same(card, generated.Card);
                Assert.True(saved.ShouldSaveUser);
                Assert.Equal("Encoder", saved.Heading);
            }
        }
    }
}
