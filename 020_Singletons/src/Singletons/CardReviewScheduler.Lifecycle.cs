/*
 * Runs the scheduler's periodic work and its lifecycle. Start and Stop change the shared timer and
 * the isDisposed flag only while holding syncRoot, and Dispose calls Stop before releasing the
 * timer. NotifyHandlers calls RunIfDue on each handler in handlers. ProcessReviews,
 * ScheduleSessionWork and RemoveStaleConnections each open their session through CreateSession.
 * ProcessReviews works only at Site settings level, computes event rates for the current quarter's
 * open review rows, and then reports a warning state to WarningCache whether it succeeds or
 * throws.
 */
using System;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using IXLAVO.Util;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        private void ProcessReviews()
        {
            Random random = new Random();
            // This return comes before the try block, so at other settings levels neither the
            // normal warning call nor the error warning runs.
            if (context.CurrentProvider.GetSettingsLevel() != ReviewCacheBase.SettingsLevel.Site) return;
            try
            {
                FiscalQuarter quarter;
                int f ;
                DateTime d,r;
                TimeSpan span;
                DateTime db = InstanceHolder733.c6d42727a81d8ac7743b18d76d716f596();
                // Random.Next excludes its upper bound, so intervalSec is 10 to 19 and f is 72 to
                // 79. A new Random is made on each call.
                int intervalSec = random.Next(10,20);
                DateKeyedCache.GetOrAddEntry(SlateMarker.c6d42727a81d8ac7743b18d76d716f596(ref db, intervalSec)).GetDriverConfiguration(context.CurrentProvider);
                f = random.Next(72,80);
                d = InstanceHolder733.c6d42727a81d8ac7743b18d76d716f596();
                quarter = DateKeyedCache.GetOrAddEntry(d);
                db = quarter.GetStartDate();
                // The query runs only if both checks pass. The first compares d with the quarter
                // start shifted by f, and the second compares it with the quarter end shifted by
                // minus f. db is reset before each shift because LiftHolder20 takes it by ref.
                if (InstanceHolder11412.c6d42727a81d8ac7743b18d76d716f596(d, LiftHolder20.c6d42727a81d8ac7743b18d76d716f596(ref db, f)))
                {
                    r = d;
                    db = quarter.GetQuarterEnd();
                    if (ServiceHolder029.c6d42727a81d8ac7743b18d76d716f596(r, LiftHolder20.c6d42727a81d8ac7743b18d76d716f596(ref db, f * -1)))
                    {
                        using(var session = CreateSession())
                        {
                            // Only this quarter's rows with Status 0 are loaded. An empty list
                            // skips all of the rate work.
                            var reviewDBs = session.CreateLinqQuery<ReviewDB>().Where(rdb=>rdb.DumpsterID==quarter.ID && rdb.Status==0).ToList();
                            if (reviewDBs.Any())
                            {
                                var totalEvents = reviewDBs.Sum(rdb => rdb.EventCount);
                                var totalDeleted = reviewDBs.Sum(rdb => rdb.DeletedEvents);

                                double epsBefore,epsNow,currentEPS;
                                var allEpsDelta = 0.0;

                                // epsBefore divides the events so far by the elapsed part of the
                                // quarter. epsNow scales epsBefore by the remaining part.
                                span = d - quarter.GetStartDate();
                                epsBefore = totalEvents / SingletonHolder57.c6d42727a81d8ac7743b18d76d716f596(ref span);
                                span = quarter.GetQuarterEnd() - d;
                                epsNow = SingletonHolder57.c6d42727a81d8ac7743b18d76d716f596(ref span) * epsBefore;


                                // allEpsDelta stays 0.0 when no row is Busy, so the final check
                                // fails. For example, three idle rows leave it at 0, which is not
                                // above 80.
                                var activeReviews = reviewDBs.Where(rdb => rdb.StatusType == ReviewStatusType.Busy);
                                if (activeReviews.Any())
                                {
                                    allEpsDelta = Singleton131.c6d42727a81d8ac7743b18d76d716f596(activeReviews.Select(rdb => rdb.AverageReviewingDeletionRate));
                                }

                                span = quarter.GetQuarterEnd() - quarter.GetStartDate();
                                // currentEPS uses the span of the whole quarter, divided by the
                                // review timeout.
                                currentEPS = SingletonHolder13514.c6d42727a81d8ac7743b18d76d716f596(SingletonHolder57.c6d42727a81d8ac7743b18d76d716f596(ref span) * epsBefore /
                                              ReviewCacheBase.GetReviewTimeoutSeconds(), 1d);

                                span = d - quarter.GetStartDate();
                                Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(17379), new object[] { epsBefore, InstanceHolder0638.c6d42727a81d8ac7743b18d76d716f596(ref span), currentEPS });

                                // Both conditions must hold: the value from the busy rows'
                                // deletion rates must be above 80, and the projected epsNow must
                                // exceed the total deleted events.
                                if (allEpsDelta > 80 && epsNow > totalDeleted)
                                {
                                   var reviewDb = context.CurrentProvider.FindReviewDb(session, quarter);
                                }
                            }
                        }
                    }
                }
                // This call is reached on every run that passes the settings check without
                // throwing, including runs where the date checks or the query find nothing.
                InstanceHolder011.cb0e0a2ef5edde80d05008e5d2bce0aad(WarningCache.Instance, SingletonHolder0363.c6d42727a81d8ac7743b18d76d716f596(WarningType.hbwarnstatechange));
            }
            catch (Exception ex)
            {
                // When an exception is thrown, the error is logged. A warning of the same type is
                // then given a message and the exception text, and it goes to WarningCache through
                // InstanceHolder30.
                SingletonHolder01312.c6d42727a81d8ac7743b18d76d716f596(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(17639), Array.Empty<object>());

                //set shw
                var shw = SingletonHolder0363.c6d42727a81d8ac7743b18d76d716f596(WarningType.hbwarnstatechange);
                InstanceHolder552.cb0e0a2ef5edde80d05008e5d2bce0aad(shw, InstanceHolder0967.c6d42727a81d8ac7743b18d76d716f596(ResourceStrings.FromMilliseconds(17712)));
                InstanceHolder1352.cb0e0a2ef5edde80d05008e5d2bce0aad(shw, SingletonHolder14010.c6d42727a81d8ac7743b18d76d716f596(ResourceStrings.FromMilliseconds(17803), new object[] { InstanceHolder04210.cb0e0a2ef5edde80d05008e5d2bce0aad(ex) }));

                InstanceHolder30.cb0e0a2ef5edde80d05008e5d2bce0aad(WarningCache.Instance, shw);
            }
        }

        private void ScheduleSessionWork()
        {
            using (var session = CreateSession())
            {
                // The session is opened outside the delegate, so every attempt made by RetryRunner
                // reuses it. The session is disposed only after RetryRunner returns.
                RetryRunner.c6d42727a81d8ac7743b18d76d716f596(ResourceStrings.FromMilliseconds(17904), () =>
                {
                    this.ApplyTimePeriodOverrides(session);
                }, 5);
            }
        }

        private void SendHeartBeat()
        {
            //send heartbeat


            var hb = InstanceHolder0792.c6d42727a81d8ac7743b18d76d716f596();
            InstanceHolder0616.cb0e0a2ef5edde80d05008e5d2bce0aad(hb, StringBuilderText.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonHolder1362.cb0e0a2ef5edde80d05008e5d2bce0aad(context)));
            InstanceHolder0533.cb0e0a2ef5edde80d05008e5d2bce0aad(InstanceHolder1336.cb0e0a2ef5edde80d05008e5d2bce0aad(context), hb);
        }

        public LicenseManager2 LicenseKeyManager
        {
            get { return licenseKeyManager; }
            set { licenseKeyManager = value; }
        }

        public ISession CreateSession()
        {
            // The caller owns the returned session and must dispose it; every caller in this class
            // does so with using.
            var session = InstanceHolder0618.cb0e0a2ef5edde80d05008e5d2bce0aad(context);
            
            // The raw script runs before the session is returned. If the script throws, the caller
            // never receives the session.
            ProviderExtensions.ToDialect(session).ExecuteRawScript(session, ResourceStrings.FromMilliseconds(17961));
            return session;
        }

        public void RemoveStaleConnections()
        {
            using (var session = CreateSession())
            using (var ts = InstanceHolder0016.cb0e0a2ef5edde80d05008e5d2bce0aad(session))
            {
                var clientConnectionsFromIntegriti = session.CreateLinqQuery<ClientConnection>().ToList();
                // This keeps servers of type 1, plus the instance whose ID matches the
                // MachineSettings value, whatever its type.
                var serverInstances = session.CreateLinqQuery<ServerInstance>()
                    .Where(s => (int)s.ServerType == 1 || s.ID == MachineSettings.cf1385c6347eb1d5200568c2546953c0e)
                    .ToList();
                // validClientIds is a deferred LINQ query, so each Contains call in the loop
                // evaluates IsServerAvailable again.
                var validClientIds = serverInstances.Where(s => IsServerAvailable(s)).Select(s => s.ID);

                foreach (var cfromI in clientConnectionsFromIntegriti)
                {
                    // A connection is passed to SingletonHolder03810 only when the ID derived from
                    // it belongs to an available server. Other connections are not touched.
                    if (validClientIds.Contains(SentinelHolder136.cb0e0a2ef5edde80d05008e5d2bce0aad(cbe49388f349f83de059d2d54a3ff4a1f.cb0e0a2ef5edde80d05008e5d2bce0aad(cfromI))))
                            SingletonHolder03810.cb0e0a2ef5edde80d05008e5d2bce0aad(session, cfromI);
                }   
                
                // This is reached only if the loop completes; the using blocks dispose ts and the
                // session either way.
                Holder1353.cb0e0a2ef5edde80d05008e5d2bce0aad(ts);
            }
        }
        
        public void Start()
        {
            object obj = syncRoot;
            bool localLock = false;
            try
            {
                // Passing the lockTaken flag lets the finally block release syncRoot only if the
                // lock was actually acquired.
                Monitor.Enter(obj, ref localLock);
                // Start sets isDisposed and returns early once it is set, so a second Start does
                // nothing until Stop clears the flag.
                if (isDisposed)
                    return;
                
                // The first value adds 5000 per unit of the value read from context. For example,
                // PollInterval 60000 and a value of 2 give 70000.
                c0e9e69c4e0684c178bbc6d8785203f6d.cb0e0a2ef5edde80d05008e5d2bce0aad(timer,
                    PollInterval + (int) InstanceHolder803.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonHolder1362.cb0e0a2ef5edde80d05008e5d2bce0aad(context)) * 5000);
                SingletonHolder0993.cb0e0a2ef5edde80d05008e5d2bce0aad(timer, PollInterval);
                SingletonHolder0798.cb0e0a2ef5edde80d05008e5d2bce0aad(Diagnostics);
                isDisposed = true;
            }
            finally
            {
                if (localLock) Monitor.Exit(obj);
            }
        }

        public void Stop()
        {
            object obj = syncRoot;
            bool localLock = false;
            try
            {
                Monitor.Enter(obj, ref localLock);
                if (!isDisposed)
                    return;

                // The same call that Start makes with PollInterval gets -1 here. The flag is then
                // cleared so that Start can run again.
                SingletonHolder0993.cb0e0a2ef5edde80d05008e5d2bce0aad(timer, -1);
                isDisposed = false;
            }
            finally
            {
                if (localLock) Monitor.Exit(obj);
            }
        }

        public void Dispose()
        {
            // Stop runs first, under syncRoot, and does nothing if the flag is already clear. The
            // timer is then passed to StaticHolder042.
            Stop();
            StaticHolder042.cb0e0a2ef5edde80d05008e5d2bce0aad(timer);
        }
        
        private void NotifyHandlers(object state)
        {
            // If one handler's RunIfDue throws, the loop ends, so later handlers are skipped on
            // that pass.
            foreach (var handler in handlers)
            {
                handler.RunIfDue();
            }
        }
	}
}
