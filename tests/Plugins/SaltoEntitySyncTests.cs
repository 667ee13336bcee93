using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using SaltoPlugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The lock plug-in's (056) entity sync: the host hands a change to the description (ConvertToDTO), then the
    /// pending sync (SyncEntityChanges), and the entity manager sends the SHIP table requests to a lock server on
    /// 127.0.0.1 and reports each result.
    /// </summary>
    public class SaltoEntitySyncTests
    {
        /// <summary>A device started as the host starts it, with the records the test gives already linked to lock ids.</summary>
        private sealed class Sync : IDisposable
        {
            public readonly ReviewHost Host = new ReviewHost();
            public readonly SaltoTestSupport.TestApi Api = new SaltoTestSupport.TestApi();
            public readonly SaltoTestSupport.LockServer Server;
            public readonly SaltoPluginDescription Description;
            public readonly IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo Device;
            public readonly SaltoPersistedConnection.SaltoInstance Instance;

            /// <summary>Table requests are answered as the server's answer says; anything else (the event manager's) with an error.</summary>
            public Sync(Func<string, string> tableAnswer, params (Entity entity, string lockId)[] linked)
            {
                Server = new SaltoTestSupport.LockServer(request => request.Contains("table")
                    ? tableAnswer(request)
                    : "<RequestResponse><Exception><Code>1</Code><Message>No</Message></Exception></RequestResponse>");
                Description = SaltoTestSupport.Load(Host);
                (Device, Instance) = SaltoTestSupport.Connect(Description, Server.Port, Api);
                foreach (var (entity, lockId) in linked)
                {
                    Api.Store.Add(entity);
                    Api.Store.Add(new ThirdPartyEntityId { Entity_ID = entity.ID, IntegratedDevice_ID = Device.ID, ThirdPartyId = lockId });
                }
                Assert.True(Instance.Start());
                Instance.EntityManager.HasPerformedFullImport();
            }

            public List<EntitySyncResult> Push(EntityChange change)
            {
                var dto = Description.ConvertToDTO(Device, change, new Dictionary<long, string>());
                return Description.SyncEntityChanges(Device, new[] { PendingEntitySync.Create(change, dto) }, new Dictionary<long, string>()).ToList();
            }

            public List<XElement> Tables()
            {
                lock (Server.Requests) return Server.Requests.Where(r => r.Contains("table")).Select(r => XElement.Parse(r.Substring(r.IndexOf("?>") + 2))).ToList();
            }

            public void Dispose()
            {
                SaltoPersistedConnection.StopPersistedConnection(Device.ID);
                Server.Dispose();
            }
        }

        /// <summary>The host, keeping the reviews the plug-in writes.</summary>
        private sealed class ReviewHost : SaltoTestSupport.Host, IXLAVO.Integriti.Integration.Interface.IHostInterface
        {
            public readonly List<IXLAVO.Integriti.Integration.Interface.EventData> Reviews = new List<IXLAVO.Integriti.Integration.Interface.EventData>();
            public new void RaiseEvent(IXLAVO.Integriti.Integration.Interface.EventData data) { lock (Reviews) Reviews.Add(data); }
        }

        private const string Ok = "<RequestResponse><RequestName>Table</RequestName></RequestResponse>";

        private static TimePeriod Period(int number, string name) => new TimePeriod(number) { Name = name, Periods = new List<TimePeriodElement>() };

        /// <summary>A period Monday 08:00-17:00, held in the lock as timezone table 7 and timed period table 8.</summary>
        private static TimePeriod OfficeHours()
        {
            var period = Period(3, "Office hours");
            period.Periods.Add(new TimePeriodElement { StartTime = new TimeSpan(8, 0, 0), EndTime = new TimeSpan(17, 0, 0), Monday = true });
            return period;
        }

        [Fact]
        public void TimePeriodChangeUpdatesItsTimezoneAndTimedPeriodTablesInTheLock()
        {
            var period = OfficeHours();
            using (var sync = new Sync(request => Ok, (period, "7|8")))
            {
                // The period's own change follows the table updates its change deferred (one result each).
                var results = sync.Push(EntityChange.Create(period));

                Assert.All(results, r => Assert.True(r.Success));
                Assert.Equal(period.ID, results.Last().EntityId);
                var tables = sync.Tables().Skip(2).ToList();
                Assert.Equal(new[] { "TableTimezoneTable", "TableTimedPeriodTable" }, tables.Select(t => t.Elements().First().Value));
                var timezone = tables[0].Descendants("NIGHTPERIOD").Single();
                Assert.Equal("7", tables[0].Descendants("PO_TimezoneNo").Single().Value);
                Assert.Equal(("1", "08:00:00", "17:00:00", "1", "0"), (timezone.Element("PerNo").Value, timezone.Element("StartTime").Value, timezone.Element("EndTime").Value, timezone.Element("Mon").Value, timezone.Element("Tue").Value));
                Assert.Equal("8", tables[1].Descendants("PO_TimedPeriodNo").Single().Value);
                Assert.Single(tables[1].Descendants("TIMEDPERIOD"));
            }
        }

        [Fact]
        public void RefusedSyncIsReportedFailedAndCountedInTheNextStartsPendingReview()
        {
            var period = OfficeHours();
            using (var sync = new Sync(request => "<RequestResponse><Exception><Code>5</Code><Message>Table locked</Message></Exception></RequestResponse>", (period, "7|8")))
            {
                var result = sync.Push(EntityChange.Create(period)).Last();

                Assert.False(result.Success);
                Assert.Equal(ErrorType.Failed, result.WarningDetails.Type);
                Assert.Contains("returned 5 : Table locked", result.WarningDetails.Details);

                var manager = sync.Instance.EntityManager;
                manager.Stop();
                manager.Start();
                var review = Assert.Single(sync.Host.Reviews, r => r.Message.Contains("pending"));
                Assert.Contains("0 of 4 items pending", review.Message);
                Assert.Contains("0 of 4 time periods", review.Message);
            }
        }
    }
}
