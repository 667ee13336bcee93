using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The VELDADEX 1000 lift service's jobs that run without the lift system: the access log's
    /// session bookkeeping and the credential value the profile sync sends for a card.
    /// </summary>
    public class Veldadex1KLiftSyncTests
    {
        [Fact]
        public void AccessLog_OpenSessionIsKeptUntilItsCloseEntry_DuplicateOpenKeepsTheFirst()
        {
            var service = new VeldadexElevatorService2();
            var open = new SessionOpenLogEntry { SessionId = 5, UserId = 42, AreaId = 3 };

            service.HandleLogEntry(open);
            service.HandleLogEntry(new SessionOpenLogEntry { SessionId = 5, UserId = 7 });
            service.HandleLogEntry(new UnknownMediaLogEntry { AreaId = 3 });

            Assert.Single(service.SessionIdToLogEntry);
            Assert.Same(open, service.SessionIdToLogEntry[5]);

            service.HandleLogEntry(new SessionCloseLogEntry { AccessSessionId = 6 });
            Assert.Single(service.SessionIdToLogEntry);

            service.HandleLogEntry(new SessionCloseLogEntry { AccessSessionId = 5 });
            Assert.Empty(service.SessionIdToLogEntry);
        }

        [Fact]
        public void AccessLog_BatchOfTheFirstStreamIsReadAsSessionOpenEntries()
        {
            var service = new VeldadexElevatorService2 { VeldadexServiceStatusData = new Veldadex1KServiceData() };
            var poller = new VeldadexAccessLogPoller(null, null, null, service);
            var received = new List<AccessLogEntryBase>();
            poller.AccessLogReceived += (s, e) => received.AddRange(e.LogMaterials);

            // A batch as the stream's watcher hands it over: its header type is the watched path "deck/clientId/eventType".
            var pending = (List<LogBatch>)typeof(VeldadexAccessLogPoller).GetField("m_PendingBatches", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(poller);
            pending.Add(new LogBatch { Header = new LogBatchHeader { Type = "3/client/" + poller.EventTypes[0] }, Json = "{\"access_session\":5,\"time\":\"2024-01-02T03:04:05Z\"}" });
            typeof(VeldadexAccessLogPoller).GetMethod("ProcessPendingBatches", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(poller, null);

            Assert.Equal(5, Assert.IsType<SessionOpenLogEntry>(Assert.Single(received)).SessionId);
            Assert.Equal(new DateTimeOffset(2024, 1, 2, 3, 4, 5, TimeSpan.Zero), service.VeldadexServiceStatusData.LastKnownLogEntryTimeStamp);
        }

        [Fact]
        public void CardValue_PinGoesFirst_LongValuesKeepTheirTrailingBits()
        {
            Assert.Equal("1200012345", AccessProfileSync.GetCardValue(new Card { CardNumber = "00012345" }, "12", null));

            // A value with a hex length prefix: 0x1A = 26 bits, so the last 7 characters are kept.
            Assert.Equal("ABCDEF1", AccessProfileSync.ExtractCardValue("1A0000000000000000ABCDEF1"));
        }

        [Fact]
        public void MediaList_ExpiredMobilePassIsSentWithItsExpiry()
        {
            // A card kind that is a mobile pass, made at run time so that this assembly's model
            // (the schema tests') gains no mapped type.
            var phoneCard = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PhoneCards"), AssemblyBuilderAccess.Run)
                .DefineDynamicModule("PhoneCards").DefineType("PhoneCard", TypeAttributes.Public, typeof(Card), new[] { typeof(MobilePass) });
            phoneCard.DefineDefaultConstructor(MethodAttributes.Public);
            var card = (Card)Activator.CreateInstance(phoneCard.CreateType());
            var template = new CardTemplate();
            template.CustomFieldAccessor.SetValue(7, "mobile");
            var expiry = new DateTimeOffset(2020, 1, 2, 3, 4, 5, TimeSpan.Zero);
            card.CardNumber = "12";
            card.CardType = template;
            card.ExpiryDateTime = expiry;
            var user = new User { Cards = new List<Card> { card } };
            var sync = (AccessProfileSync)FormatterServices.GetUninitializedObject(typeof(AccessProfileSync));
            typeof(AccessProfileSync).GetField("veldadexClient", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(sync, new Veldadex1KClient(new Veldadex1KElevatorIntegrationServiceSettings { VeldadexCF_VeldadexMediaType = "7" }, null));

            var media = (List<Media>)typeof(AccessProfileSync).GetMethod("BuildMediaList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sync, new object[] { user });

            Assert.Equal(expiry, Assert.Single(media).ExpirationIntegrityToken);
        }
    }
}
