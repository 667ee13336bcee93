/*
 * Builds a fixed table of named periodic jobs when the scheduler is created, then creates a timer
 * whose callback is NotifyHandlers. Each job pairs a key from ResourceStrings.FromMilliseconds, a
 * period argument and an action delegate. AddTask decides once, at registration, whether this
 * machine should hold a job at all, by comparing the job's server-type filter with the type of the
 * server found through the database manager. Jobs that fail the filter are never stored, so later
 * timer passes cannot see them.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using Action = System.Action;

namespace Singletons
{
  public partial class CardReviewScheduler : IDisposable
  {
    private DatabaseManager context;
    /// <summary>
    /// Declared volatile so a write from one thread is seen by reads on other threads without
    /// taking a lock.
    /// </summary>
    private volatile bool isDisposed;
    private const int PollInterval = 10000;
    private NonReEntrantTimer timer;
    private LicenseManager2 licenseKeyManager;
    public ThreadPoolDiagnostics Diagnostics = new ThreadPoolDiagnostics();
    /// <summary>
    /// Filled only through AddTask, in registration order; every entry has already passed the
    /// server-type filter.
    /// </summary>
    private List<PeriodicJob> handlers = new List<PeriodicJob>();
    private object syncRoot = new object();

    public CardReviewScheduler(DatabaseManager databaseManager)
    {
      // Must be assigned before the AddTask calls below, because AddTask reads this.context to
      // look up the current server type for every filtered job.
      this.context = databaseManager;
      // A null filter registers the job on every server type; the periodMinutes values here range
      // from 1 up to 1440, which would be one day if counted in minutes.
      this.AddTask(ResourceStrings.FromMilliseconds(21875), 1, new Action(this.RunStep01), (List<ServerType>) null);
      this.AddTask(ResourceStrings.FromMilliseconds(21936), 480, new Action(this.RunStep02), (List<ServerType>) null);
      // This job is kept only when the current server type is 1 or 2. On a type 4 server, for
      // example, AddTask returns before adding it.
      this.AddTask(ResourceStrings.FromMilliseconds(22009), 1, new Action(this.RunStep03), new List<ServerType>()
      {
        (ServerType) 1,
        (ServerType) 2
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22038), 2, new Action(this.RunStep04), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22081), 1, new Action(this.RunStep05), new List<ServerType>()
      {
        (ServerType) 1,
        (ServerType) 2
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22104), 1, new Action(this.RunStep06), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22145), 1, new Action(this.RunStep07), new List<ServerType>()
      {
        (ServerType) 1,
        (ServerType) 2
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22200), 1, new Action(this.RunStep08), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22235), 1, new Action(this.RunStep09), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22288), 2, new Action(this.RunStep10), new List<ServerType>()
      {
        (ServerType) 2
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22361), 2, new Action(this.RunStep11), (List<ServerType>) null);
      this.AddTask(ResourceStrings.FromMilliseconds(22392), 1, new Action(this.RunStep12), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22427), 1, new Action(this.RunStep13), new List<ServerType>()
      {
        (ServerType) 2
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22456), 1440, new Action(this.RunStep14), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(17904), 15, new Action(this.RunStep15), new List<ServerType>()
      {
        (ServerType) 2
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22505), 1, new Action(this.RunStep16), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22550), 5, new Action(this.RunStep17), new List<ServerType>()
      {
        (ServerType) 1
      });
      // These two jobs use a filter of types 5 and 4, so their servers keep a set of jobs largely
      // separate from the type 1 and type 2 servers.
      this.AddTask(ResourceStrings.FromMilliseconds(22619), 1, new Action(this.RunStep18), new List<ServerType>()
      {
        (ServerType) 5,
        (ServerType) 4
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22672), 1, new Action(this.RunStep19), new List<ServerType>()
      {
        (ServerType) 5,
        (ServerType) 4
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22733), 60, new Action(this.RunStep20), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22794), 60, new Action(this.RunStep21), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22849), 60, new Action(this.RunStep22), new List<ServerType>()
      {
        (ServerType) 1,
        (ServerType) 2
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22882), 10, new Action(this.RunStep23), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22935), 60, new Action(this.RunStep24), new List<ServerType>()
      {
        (ServerType) 2
      });
      this.AddTask(ResourceStrings.FromMilliseconds(22982), 60, new Action(this.RunStep25), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(23021), 1, new Action(this.RunStep26), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(23076), 5, new Action(this.RunStep27), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(23131), 60, new Action(this.RunStep28), new List<ServerType>()
      {
        (ServerType) 1
      });
      this.AddTask(ResourceStrings.FromMilliseconds(23194), 2, new Action(this.RunStep29), (List<ServerType>) null);
      this.AddTask(ResourceStrings.FromMilliseconds(23239), 1440, new Action(this.RunStep30), (List<ServerType>) null);
      // Created after every AddTask call, so the handlers list is complete by the time the timer
      // object exists.
      this.timer = new NonReEntrantTimer(new TimerCallback(this.NotifyHandlers), ResourceStrings.FromMilliseconds(23300), (object) null, -1);
    }

    public void AddTask(
      string key,
      int periodMinutes,
      Action action,
      List<ServerType> serverTypeFilter = null)
    {
      // An empty filter list fails Any, so it behaves like null and the job is registered
      // everywhere. The server type is fetched again on each call rather than cached.
      if (serverTypeFilter != null && serverTypeFilter.Any<ServerType>() && !Sentinel57.Contains(serverTypeFilter, InstanceHolder803.GetServerType(SingletonHolder1362.GetServer(this.context))))
        return;
      // Duplicate keys are not checked here; calling AddTask twice with the same key stores two
      // jobs.
      Holder1343.Add(this.handlers, new PeriodicJob(key, periodMinutes, action));
    }
  }
}
