/*
 * Checks server health and security settings and records what it finds as warnings in the shared
 * WarningCache. Initialize builds the one shared instance around a DatabaseManager, and Start must
 * then be called to begin monitoring. Start registers the watched entity types, subscribes to the
 * SQL driver's messages, runs the one-off database checks, queues a forced security check and
 * starts a six-minute timer. Data-changed messages for Operator or User are gathered in a locked
 * set and trigger a throttled, unforced security check, while each timer tick rechecks the SQL
 * edition and forces both security checks. Most checks add a warning when their condition holds
 * and remove the matching warning otherwise.
 */
#pragma warning disable

using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM;
using IXLAVO.Logging;
using IXLAVO.ORM.Driver;

namespace Singletons
{
  public  class WarningMonitor : IDisposable
  {
    /// <summary>
    /// Set only by Initialize; Instance returns null until Initialize has run.
    /// </summary>
    private static WarningMonitor instance;

    /// <summary>
    /// Workstations and server instances whose Build is below this value get a "too old" warning
    /// from the public version checks.
    /// </summary>
    public const int MinimumBuild = 9600;
  
    /// <summary>
    /// CheckSqlVersion compares against version 11.0 built from this value.
    /// </summary>
    public const int RequiredMajorVersion = 11;
    private DatabaseManager serverConnection;

    /// <summary>
    /// Written at the end of each security check that opens a session.
    /// </summary>
    private long lastChangeVersion;

    private NonReEntrantTimer timer;

    /// <summary>
    /// Entity types whose data-changed messages trigger a security check. Start fills it before
    /// subscribing to messages, so the handler only reads it.
    /// </summary>
    private HashSet<Type> monitoredTypes = new HashSet<Type>();

    /// <summary>
    /// Types reported changed by OnMessageReceived. It is shared between the message handler and
    /// CheckSecurity, so its snapshot is taken under syncRoot.
    /// </summary>
    private HashSet<Type> changedTypes = new HashSet<Type>();

    private object syncRoot = new object();

    /// <summary>
    /// Every security check requested by Start or by incoming messages goes through this one
    /// action, built with a 30-second span.
    /// </summary>
    private  ThrottledAction throttledAction = new  ThrottledAction(System.TimeSpan.FromSeconds(30.0));

    /// <summary>
    /// The constructor only stores the connection, so nothing is checked or subscribed until Start
    /// is called.
    /// </summary>
    public WarningMonitor(DatabaseManager database)
    {
      this.serverConnection = database;
    }

    public static WarningMonitor Instance => instance;

    /// <summary>
    /// Replaces any earlier instance without disposing it or unsubscribing its handler.
    /// </summary>
    public static void Initialize(DatabaseManager database)
    {
      instance = new WarningMonitor(database);
    }

    /// <summary>
    /// The driver must be a SqlDriver. Otherwise the as-cast yields null and the subscription
    /// throws NullReferenceException.
    /// </summary>
    public void Start()
    {
      this.monitoredTypes.Add(typeof(global::IXLAVO.Integriti.DbObjects.Operator));
      this.monitoredTypes.Add(typeof(global::IXLAVO.Integriti.DbObjects.User));
      (this.serverConnection.Driver as SqlDriver).MessageReceived += new EventHandler<MessageReceivedEventArgs> (this.OnMessageReceived);
      // Version, controller, edition and row-limit checks run only here, apart from the edition
      // check, which the timer repeats.
      this.CheckDatabase();
      this.throttledAction.Perform(new Action(this.CheckAllSecurity), true);
      this.timer = new NonReEntrantTimer(new TimerCallback(this.OnTimer), ResourceStrings.FromMilliseconds(107422), null, -1);
      NonReEntrantTimer monitorTimer = this.timer;
      // Due time and period are both six minutes, which is 360000 ms. The first tick comes six
      // minutes after Start and repeats every six minutes after that.
      TimeSpan timeSpan = TimeSpan.FromMinutes(6.0);
      int dueTime = (int)timeSpan.TotalMilliseconds;
      timeSpan = TimeSpan.FromMinutes(6.0);
      monitorTimer.Start(dueTime, (int)timeSpan.TotalMilliseconds);
    }

    /// <summary>
    /// The server version is checked from ServerInfo before any session is opened. The other three
    /// checks share one session, which the finally block disposes even if a check throws.
    /// </summary>
    private void CheckDatabase()
    {
      ServerInfo serverInfo = this.serverConnection.Driver.ServerInfo;
      this.CheckSqlVersion(serverInfo);
      ISession session = this.serverConnection.GetSession();
      try
      {
        this.CheckControllers(session);
        this.CheckSqlEdition(session, serverInfo);
        this.CheckRowLimit(session, serverInfo);
      }
      finally
      {
        if (session != null)
        {
          session.Dispose();
        }
      }
    }

    /// <summary>
    /// A malformed SqlVersion string makes the Version constructor throw. That is caught and
    /// logged, so no warning is added or removed. For example, "10.50.1600" is less than 11.0 and
    /// adds the warning, while "11.0.2100" removes it.
    /// </summary>
    private void CheckSqlVersion(ServerInfo serverInfo)
    {
      try
      {
        Version version = new Version(serverInfo.SqlVersion);
        if (version < new Version(RequiredMajorVersion, 0))
        {
          WarningCache warningCache = WarningCache.Instance;
          SystemHealthWarning systemHealthWarning = new SystemHealthWarning(WarningType.SystemVersion);
          systemHealthWarning.Title = Localization.Translate("Server database too old!");
          systemHealthWarning.Description = Localization.Translate("Current SQL server version not compatible with Integriti.\nPlease upgrade from v{0} to at least v{1}.", new object[]
          {
            version,
            RequiredMajorVersion
          });
          systemHealthWarning.Category = "ServerHealth";
          warningCache.AddWarning(systemHealthWarning);
        }
        else
        {
          WarningCache warningCache = WarningCache.Instance;
          SystemHealthWarning systemHealthWarning2 = new SystemHealthWarning(WarningType.SystemVersion);
          systemHealthWarning2.Category = "ServerHealth";
          warningCache.RemoveWarning(systemHealthWarning2);
        }
      }
      catch (Exception exception)
      {
        Log.WriteException(LogLevel.ERROR, exception, "Failed to check SQL server version.", Array.Empty<object>());
      }
    }

    /// <summary>
    /// Only adds warnings, one ControllerFault per controller whose ConnectionMode and
    /// ConnectionStatus are both 0. It never removes warnings for controllers that have recovered.
    /// Any query failure is logged and does not stop the checks that follow.
    /// </summary>
    private void CheckControllers(ISession session)
    {
      try
      {
        global::IXLAVO.ORM.LinqProvider.QueryableORMData<global::IXLAVO.Integriti.DbObjects.Controller> queryableORMData = session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.Controller>();
        foreach (global::IXLAVO.Integriti.DbObjects.Controller controller in queryableORMData.Where(c => (int)c.ConnectionMode == 0 && (int)c.State.ConnectionStatus == 0).ToList())
        {
          WarningCache warningCache = WarningCache.Instance;
          HardwareWarning hardwareWarning = new HardwareWarning(controller, WarningType.ControllerFault, ErrorType.Default);
          hardwareWarning.Title = controller.Name;
          hardwareWarning.Description = Localization.Translate(ResourceStrings.FromMilliseconds(107812), new object[]
          {
            controller.Name,
            controller.State.ConnectionStatus
          });
          warningCache.AddWarning(hardwareWarning);
        }
      }
      catch (Exception exception)
      {
        Log.WriteException(LogLevel.ERROR, exception, "Failed to check Controller health.", Array.Empty<object>());
      }
    }

    /// <summary>
    /// A warning is raised only when the system is large and the edition is not in the accepted
    /// set. A small system on any edition, or a large one on an accepted edition, clears the
    /// SystemDatabaseHealth warning.
    /// </summary>
    private void CheckSqlEdition(ISession session, ServerInfo serverInfo)
    {
      try
      {
        if (this.IsLargeSystem(session) && !this.IsLicensedEdition(serverInfo.Edition))
        {
          WarningCache warningCache = WarningCache.Instance;
          SystemHealthWarning systemHealthWarning = new SystemHealthWarning(WarningType.SystemDatabaseHealth);
          systemHealthWarning.Title = Localization.Translate("Invalid database edition: {0}", new object[]
          {
            EnumHelper.GetDescription(serverInfo.Edition)
          });
          systemHealthWarning.Priority = WarningPriority.Critical;
          systemHealthWarning.Description = Localization.Translate("Integriti is not licensed to run with {0} edition.\nPlease check your SQL server setup.", new object[]
          {
            EnumHelper.GetDescription(serverInfo.Edition)
          });
          systemHealthWarning.Category = "ServerHealth";
          warningCache.AddWarning(systemHealthWarning);
          return;
        }
        WarningCache clearCache = WarningCache.Instance;
        SystemHealthWarning systemHealthWarning2 = new SystemHealthWarning(WarningType.SystemDatabaseHealth);
        systemHealthWarning2.Category = "ServerHealth";
        clearCache.RemoveWarning(systemHealthWarning2);
      }
      catch (Exception exception)
      {
        Log.WriteException(LogLevel.ERROR, exception, "Failed to check SQL server edition.", Array.Empty<object>());
      }
    }

    /// <summary>
    /// A rowLimit of int.MaxValue means the server is not the limited edition, and then nothing is
    /// added or removed. A databaseSize of int.MaxValue gets its own low-priority warning. A size
    /// above the limit gets a medium warning, and any other size clears the warning.
    /// </summary>
    private void CheckRowLimit(ISession session, ServerInfo serverInfo)
    {
      try
      {
        int rowLimit = this.GetRowLimit(serverInfo);
        if (rowLimit != int.MaxValue)
        {
          int databaseSize = ProviderExtensions.ToDialect(session).GetDatabaseSize(session);
          SystemHealthWarning systemHealthWarning;
          if (databaseSize == int.MaxValue)
          {
            WarningCache warningCache = WarningCache.Instance;
            systemHealthWarning = new SystemHealthWarning(WarningType.SystemDatabaseHealth);
            systemHealthWarning.Title = Localization.Translate("Invalid sql server row limit");
            systemHealthWarning.Description = Localization.Translate("Integriti event database is unable to hold the required event queue size.", new object[]
            {
              rowLimit
            });
            systemHealthWarning.Category = "ServerHealth";
            systemHealthWarning.Priority = WarningPriority.Low;
            warningCache.AddWarning(systemHealthWarning);
          }
          else if (databaseSize > rowLimit)
          {
            WarningCache warningCache = WarningCache.Instance;
            systemHealthWarning = new SystemHealthWarning(WarningType.SystemDatabaseHealth);
            systemHealthWarning.Title = Localization.Translate("Warning: Low sql server row limit");
            systemHealthWarning.Description = Localization.Translate("Integriti event database might fill the {0}mb sql express row limit.\nUsing {1}mb row limit.", new object[]
            {
              databaseSize,
              rowLimit
            });
            systemHealthWarning.Category = "ServerHealth";
            systemHealthWarning.Priority = WarningPriority.Medium;
            warningCache.AddWarning(systemHealthWarning);
          }
          else
          {
            WarningCache warningCache = WarningCache.Instance;
            systemHealthWarning = new SystemHealthWarning(WarningType.SystemDatabaseHealth);
            systemHealthWarning.Category = "ServerHealth";
            warningCache.RemoveWarning(systemHealthWarning);
          }
        }
      }
      catch (Exception exception)
      {
        Log.WriteException(LogLevel.ERROR, exception, "Failed to check SQL server edition.", Array.Empty<object>());
      }
    }

    /// <summary>
    /// More than 3 controllers counts as large on its own. Otherwise the events in the current
    /// dumpster's review databases with Status 0 are summed and divided by the days since the
    /// dumpster's start date. For example, 60000 events over 10 days gives 6000 per day, which is
    /// above 5000, so the result is true. With no matching review databases the result is false.
    /// </summary>
    private bool IsLargeSystem(ISession session)
    {
      if (session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.Controller>().Count<global::IXLAVO.Integriti.DbObjects.Controller>() > 3)
      {
        return true;
      }
      FiscalQuarter dumpster = DateKeyedCache.GetOrAddEntry(DateTime.Now);
      global::IXLAVO.ORM.LinqProvider.QueryableORMData<global::IXLAVO.Integriti.DbObjects.ReviewDB> reviewDbQuery = session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.ReviewDB>();

      List<global::IXLAVO.Integriti.DbObjects.ReviewDB> reviewDbs = reviewDbQuery.Where(r => r.DumpsterID == dumpster.ID && (int)r.Status == 0).ToList();

      if (reviewDbs.Any())
      {
        double ts = reviewDbs.Sum(r => r.EventCount);

        TimeSpan timeSpan = DateTime.Now - dumpster.GetStartDate();
        // The cast truncates toward zero, so 5000.9 per day becomes 5000 and does not count as
        // large.
        if ((int)(ts / timeSpan.TotalDays) > 5000)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// The edition enum is widened to long and matched against a fixed set of values. Any edition
    /// outside that set counts as unlicensed.
    /// </summary>
    private bool IsLicensedEdition(ServerInfo.ServerEdition edition)
    {
      long value = (long)edition;
      return value == -1534726760L || value == -2490076760L || value == -3684189023L || value == -2117995310L || value == -3001368983L || value == -978676123L || value == -1960233010L;
    }

    /// <summary>
    /// The name is compared case-insensitively. A different edition returns int.MaxValue, which
    /// CheckRowLimit treats as having no limit. For the matching edition the limit is the smaller
    /// of one fifth of MaxDatabaseSize and MaxDatabaseSize minus 12288. For example, a
    /// MaxDatabaseSize of 102400 gives Min(20480, 90112) = 20480.
    /// </summary>
    private int GetRowLimit(ServerInfo serverInfo)
    {
      if (!string.Equals(SqlExpressLimits.EditionName, serverInfo.EditionName, StringComparison.OrdinalIgnoreCase))
      {
        return int.MaxValue;
      }
      return Math.Min(SqlExpressLimits.MaxDatabaseSize / 5, SqlExpressLimits.MaxDatabaseSize - 4096 - 8192);
    }

    /// <summary>
    /// Runs on whatever thread the driver raises the event on. Messages that are not
    /// DataChangedMessage, or that are for unmonitored types, are dropped before the lock is taken.
    /// </summary>
    private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
      DataChangedMessage dataChangedMessage = e.Message as DataChangedMessage;
      if (dataChangedMessage == null || !this.monitoredTypes.Contains(dataChangedMessage.DataType))
      {
        return;
      }
      lock (this.syncRoot)
      {
        this.changedTypes.Add(dataChangedMessage.DataType);
      }
      this.throttledAction.Perform(new Action(this.CheckChangedSecurity), true);
    }

    /// <summary>
    /// When force is false and no change has been recorded, no session is opened at all. Operators
    /// are checked when forced or when Operator has been recorded as changed, and users likewise
    /// for User.
    /// </summary>
    private void CheckSecurity(bool force)
    {
      HashSet<Type> hashSet;
      lock (this.syncRoot)
      {
        // The copy is taken under the lock so the emptiness test does not race with the message
        // handler adding types.
        hashSet = this.changedTypes.ToHashSet<Type>();
      }

      if (force || hashSet.Any<Type>())
      {
        ISession session = this.serverConnection.GetSession();
        try
        {
          // The change version is read before the checks and stored in lastChangeVersion only
          // after both checks finish without throwing.
          long num = ProviderExtensions.ToDialect(session).GetChangeVersion(session, "");
          if (force || this.changedTypes.Contains(typeof(global::IXLAVO.Integriti.DbObjects.Operator)))
          {
            this.CheckOperators(session);
          }
          if (force || this.changedTypes.Contains(typeof(global::IXLAVO.Integriti.DbObjects.User)))
          {
            this.CheckUsers(session);
          }
          this.lastChangeVersion = num;
        }
        finally
        {
          if (session != null)
          {
            session.Dispose();
          }
        }
      }
    }

    /// <summary>
    /// The first part looks for an enabled operator named "User" whose stored hash equals "User"
    /// hashed with that operator's own salt. If one is found, a critical AdministratorSecurity
    /// warning naming it is added. If none is found, or the password differs, that warning is
    /// removed.
    /// </summary>
    private void CheckOperators(ISession session)
    {
      global::IXLAVO.Integriti.DbObjects.Operator defaultOperator = session.CreateQuery<global::IXLAVO.Integriti.DbObjects.Operator>().Where(Restrictions.And(new FilterExpression[]
      {
        Restrictions.Eq("Name", "User"),
        Restrictions.Eq("Disabled", false)
      })).FirstOrDefault();
      if (defaultOperator == null || !string.Equals(defaultOperator.PasswordHash, global::IXLAVO.Integriti.DbObjects.Operator.HashPassword(defaultOperator.PasswordSalt, "User")))
      {
        WarningCache warningCache = WarningCache.Instance;
        SystemSecurityWarning systemSecurityWarning = new SystemSecurityWarning(WarningType.AdministratorSecurity);
        systemSecurityWarning.Category = "Permissions";
        warningCache.RemoveWarning(systemSecurityWarning);
      }
      else
      {
        WarningCache warningCache = WarningCache.Instance;
        SystemSecurityWarning systemSecurityWarning2 = new SystemSecurityWarning(WarningType.AdministratorSecurity);
        systemSecurityWarning2.Operator = defaultOperator;
        systemSecurityWarning2.Title = Localization.Translate("Default administrator has not been modified.", Array.Empty<object>());
        systemSecurityWarning2.Priority = WarningPriority.Critical;
        systemSecurityWarning2.Category = "Permissions";
        warningCache.AddWarning(systemSecurityWarning2);
      }

      // Operators with AuthenticationMode 2 each get a medium SecurityStaffPinCode warning.
      List<global::IXLAVO.Integriti.DbObjects.Operator> operators = session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.Operator>().Where(o => (int)o.AuthenticationMode == 2).ToList();

      Guid value = WarningCache.Instance.CreateWarningGroup();
      List<Guid> list = new List<Guid>();
      // The IDs of existing SecurityStaffPinCode warnings are gathered into the new warning group
      // before the new warnings are added. The finally block hands them to ReleaseWarningGroup
      // even if adding throws. If the lookup itself throws, the empty list is passed instead.
      try
      {
        list = WarningCache.Instance.FindWarningIdsByFilter(session, value, WarningType.SecurityStaffPinCode, "Permissions").ToList();

        if (operators.Any())
        {
          foreach (global::IXLAVO.Integriti.DbObjects.Operator current in operators)
          {
            WarningCache warningCache = WarningCache.Instance;
            SystemSecurityWarning systemSecurityWarning3 = new SystemSecurityWarning(WarningType.SecurityStaffPinCode);
            systemSecurityWarning3.Operator = current;
            systemSecurityWarning3.Title = Localization.Translate(ResourceStrings.FromMilliseconds(110092), new object[]
            {
              current
            });
            systemSecurityWarning3.Priority = WarningPriority.Medium;
            systemSecurityWarning3.Category = "Permissions";
            warningCache.AddWarning(systemSecurityWarning3);
          }
        }
      }
      finally
      {
        WarningCache.Instance.ReleaseWarningGroup(value, list);
      }
    }

    /// <summary>
    /// Finds users that are not cancelled and whose encoded pin equals either of two fixed default
    /// pins. Each match gets a critical AdministratorSecurity warning, built inside the same
    /// warning-group pattern as CheckOperators.
    /// </summary>
    private void CheckUsers(ISession session)
    {
      global::IXLAVO.ORM.LinqProvider.QueryableORMData<global::IXLAVO.Integriti.DbObjects.User> userQuery = session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.User>();
      string firstDefaultPin = ResourceStrings.FromMilliseconds(33045);
      string secondDefaultPin = ResourceStrings.FromMilliseconds(33050);
      List<global::IXLAVO.Integriti.DbObjects.User> users = userQuery.Where(u => !u.UserCancelled && (u.SecurityPinData == global::IXLAVO.Integriti.DbObjects.User.EncodePin(firstDefaultPin) || u.SecurityPinData == global::IXLAVO.Integriti.DbObjects.User.EncodePin(secondDefaultPin))).ToList();
      Guid value = WarningCache.Instance.CreateWarningGroup();
      List<Guid> list = new List<Guid>();
      try
      {
        list = WarningCache.Instance.FindWarningIdsByFilter(session, value, WarningType.AdministratorSecurity, "Permissions").ToList();

        if (users.Any())
        {
          foreach (global::IXLAVO.Integriti.DbObjects.User current in users)
          {
            WarningCache warningCache = WarningCache.Instance;
            SystemSecurityWarning systemSecurityWarning = new SystemSecurityWarning(WarningType.AdministratorSecurity);
            systemSecurityWarning.User = current;
            systemSecurityWarning.Title = Localization.Translate("Default administrator security pin has not been modified.", new object[]
            {
              current
            });
            systemSecurityWarning.Priority = WarningPriority.Critical;
            systemSecurityWarning.Category = "Permissions";
            warningCache.AddWarning(systemSecurityWarning);
          }
        }
      }
      finally
      {
        WarningCache.Instance.ReleaseWarningGroup(value, list);
      }
    }

    /// <summary>
    /// The edition session is disposed before CheckSecurity runs, because CheckSecurity opens its
    /// own session. Every tick forces both operator and user checks, whether or not any change
    /// message has arrived.
    /// </summary>
    private void OnTimer(object state)
    {
      ISession session = this.serverConnection.GetSession();
      try
      {
        ServerInfo serverInfo = this.serverConnection.Driver.ServerInfo;
        this.CheckSqlEdition(session, serverInfo);
      }
      finally
      {
        if (session != null)
        {
          session.Dispose();
        }
      }
      this.CheckSecurity(true);
    }

    /// <summary>
    /// Only Major, Minor and Build are compared, so a difference in Revision alone raises no
    /// mismatch warning. For example, server 5.2.1 against workstation 5.2.0 is a mismatch. A
    /// workstation.Version string that cannot be parsed throws to the caller, because nothing here
    /// catches it.
    /// </summary>
    public void CheckWorkstationVersion(Workstation workstation)
    {
      Version version = VersionInfo.Current;
      Version version2 = new Version(workstation.Version);
      SystemHealthWarning systemHealthWarning;
      if (version.Major != version2.Major || version.Minor != version2.Minor || version.Build != version2.Build)
      {
        WarningCache warningCache = WarningCache.Instance;
        systemHealthWarning = new SystemHealthWarning(workstation, WarningType.SystemVersion);
        systemHealthWarning.Title = Localization.Translate("Workstation is not the current client version.", new object[]
        {
          workstation.Name
        });
        systemHealthWarning.Description = Localization.Translate("Workstation version {0} is not the same as Servers version {1}.", new object[]
        {
          version2,
          version
        });
        systemHealthWarning.Category = "ServerHealth";
        warningCache.AddWarning(systemHealthWarning);
      }
      else
      {
        WarningCache warningCache = WarningCache.Instance;
        SystemHealthWarning systemHealthWarning2 = new SystemHealthWarning(workstation, WarningType.SystemVersion);
        systemHealthWarning2.Category = "ServerHealth";
        warningCache.RemoveWarning(systemHealthWarning2);
      }
      // Workstation.Build is compared separately from the parsed Version. A Build of 9599 gets the
      // "too old" warning, while 9600 or above removes that SystemVersion warning for the
      // workstation.
      if (workstation.Build < MinimumBuild)
      {
        WarningCache warningCache = WarningCache.Instance;
        systemHealthWarning = new SystemHealthWarning(workstation, WarningType.SystemVersion);
        systemHealthWarning.Title = Localization.Translate("Workstation is too old.", new object[]
        {
          workstation.Name
        });
        systemHealthWarning.Description = Localization.Translate("Workstation {0} does not meet the minimum supported version {1}.", new object[]
        {
          workstation.BuildVersion,
          MinimumBuild
        });
        systemHealthWarning.Category = "ServerHealth";
        warningCache.AddWarning(systemHealthWarning);
        return;
      }
      WarningCache clearCache = WarningCache.Instance;
      SystemHealthWarning systemHealthWarning4 = new SystemHealthWarning(workstation, WarningType.SystemVersion);
      systemHealthWarning4.Category = "ServerHealth";
      clearCache.RemoveWarning(systemHealthWarning4);
    }

    /// <summary>
    /// Uses the same MinimumBuild rule as workstations, keyed on the server instance. A Build below
    /// 9600 adds the warning and anything else removes it.
    /// </summary>
    public void CheckServerInstanceVersion(ServerInstance serverInstance)
    {
      if (serverInstance.Build < MinimumBuild)
      {
        WarningCache warningCache = WarningCache.Instance;
        SystemHealthWarning systemHealthWarning = new SystemHealthWarning(serverInstance, WarningType.SystemVersion);
        systemHealthWarning.Title = Localization.Translate("Server {0} is too old.", new object[]
        {
          serverInstance.Name
        });
        systemHealthWarning.Description = Localization.Translate("Server {0} does not meet the minimum supported version {1}.", new object[]
        {
          serverInstance.BuildVersion,
          MinimumBuild
        });
        systemHealthWarning.Category = "ServerHealth";
        warningCache.AddWarning(systemHealthWarning);
        return;
      }
      WarningCache clearCache = WarningCache.Instance;
      SystemHealthWarning systemHealthWarning2 = new SystemHealthWarning(serverInstance, WarningType.SystemVersion);
      systemHealthWarning2.Category = "ServerHealth";
      clearCache.RemoveWarning(systemHealthWarning2);
    }

    /// <summary>
    /// A new delegate for the same method on this instance compares equal to the one added in
    /// Start, so it removes that subscription. The timer is null if Start was never called, which
    /// is why it is checked.
    /// </summary>
    public void Dispose()
    {
      (this.serverConnection.Driver as SqlDriver).MessageReceived -= new EventHandler<MessageReceivedEventArgs>(this.OnMessageReceived);
      if (this.timer != null)
      {
        this.timer.Dispose();
      }
    }

    /// <summary>
    /// Wraps the forced check as a parameterless Action for the throttled action.
    /// </summary>
    private void CheckAllSecurity()
    {
      this.CheckSecurity(true);
    }

    /// <summary>
    /// The unforced variant queued by the message handler, which does nothing unless a monitored
    /// type has been recorded as changed.
    /// </summary>
    private void CheckChangedSecurity()
    {
      this.CheckSecurity(false);
    }
  }
}
#pragma warning restore
