/*
 * Keeps a toolbar button and the main form's taskbar entry in step with the number of system
 * warnings that are not suppressed. After StartMonitoring, warning-change events and timer ticks
 * both go through one throttle into RequestUpdatedSystemWarningCount, which queries the warnings
 * and hands them to CheckWarningSeverity. That method runs on the UI thread to set the overlay
 * badge, flash the window when a change asked for it, and rebuild the caption and hint.
 * alertPending is shared between the event thread and the UI thread under locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using DevExpress.Utils.Taskbar;
using IXLAVO.Logging;
using System.Threading;
using System.Drawing;

namespace App.Schematics
{
  public class TaskbarWarningBadge
  {
    bool AlertUser;
    bool alertPending;
    bool systemWarningsChangedShutDown = false;
    /// <summary>
    /// Shared by change events and timer ticks so bursts of either collapse into fewer queries;
    /// change events pass true and ticks pass false.
    /// </summary>
    private readonly ThrottledAction systemWarningsChangedThrottle = new ThrottledAction(TimeSpan.FromSeconds(5));

    BarButtonItem SystemWarningCount;

    object locker = new object();
    private System.Threading.Timer timer;


    private TaskbarAssistant taskProvider = new TaskbarAssistant();
    public TaskbarWarningBadge(BarButtonItem systemWarningCount, bool alertUser = true)
    {
      // Created without a schedule; it only fires once StartMonitoring or CheckWarningSeverity
      // calls Change.
      timer = new System.Threading.Timer(ThreadEvent);
      taskProvider.ParentControl = ClientMetadataHolder.Instance.MainForm;
      SystemWarningCount = systemWarningCount;
      AlertUser = alertUser;
    }


    public void StartMonitoring()
    {
      systemWarningsChangedShutDown = false;
      ClientContext.ClientSession.Services.NotificationServices.SystemWarningChanged += SystemWarningsChanged;
      // Polls every 30 minutes alongside the change events; the first query runs straight away
      // below.
      timer.Change(TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(30));

      RequestUpdatedSystemWarningCount();
    }

    public void StopMonitoring()
    {
      systemWarningsChangedShutDown = true;
      ClientContext.ClientSession.Services.NotificationServices.SystemWarningChanged -= SystemWarningsChanged;
      systemWarningsChangedThrottle.Dispose();
    }

    private void SystemWarningsChanged(object sender, IXLAVO.Util.EventArgs<bool> systemWarningsChanged)
    {
      lock (locker)
      {
        alertPending |= systemWarningsChanged.Data;//dont overwrite true value if multiple sys warnings fire, history views etc
      }
      systemWarningsChangedThrottle.Debounce(RequestUpdatedSystemWarningCount, true);
    }

    private void RequestUpdatedSystemWarningCount()
    {
      // StopMonitoring leaves the timer running, so ticks can still arrive afterwards; this flag
      // turns them into no-ops.
      if (systemWarningsChangedShutDown)
      {
        Log.Write(LogLevel.Information, "skipping RequestUpdatedSystemWarningCount() because shutting down");
        return;
      }

      var sysWarnigsList = ClientContext.ClientSession.DataServices.Query<SystemWarningSlim>().ToList();

      CheckWarningSeverity(sysWarnigsList);
    }

    private void CheckWarningSeverity(List<SystemWarningSlim> sysWarnigsList)
    {
      // The list is fetched on the calling thread, but the badge, flash and button belong to the
      // UI thread, so the work is queued there without waiting.
      ClientMetadataHolder.Instance.MainForm.BeginInvoke((MethodInvoker)(() =>
      {
        // A warning counts as active once its SuppressedUntil is now or earlier.
        var unsupressedCount = sysWarnigsList.Where(c => c.SuppressedUntil <= DateTimeOffset.Now).Count();
        if (AlertUser)
        {
          taskProvider.OverlayIcon = unsupressedCount > 0 ? ActionHelpers.CreateCircleBadgeImage("" + unsupressedCount, "", Color.Black, Color.Gold, 3) : null;
        }

        bool alertUserTemp;
        lock (locker)
        {
          // Read and cleared together under the lock so a change arriving meanwhile is kept for
          // the next pass instead of lost.
          alertUserTemp = alertPending;
          alertPending = false;
        }

        if (alertUserTemp && AlertUser)
        {
          taskProvider.FlashWindow(FlashFlags.TaskbarAndCaption, 0, 0);
        }
        SystemWarningCount.Caption = $"{(unsupressedCount > 0 ? "<backcolor=gold>" + "<color=black>" : "")}<b> {TS.Translate("System Warnings")}: {unsupressedCount} </b>{(unsupressedCount > 0 ? "</color></backcolor>" : "")}";
        SystemWarningCount.Hint = "";
        foreach (var group in sysWarnigsList.Where(c => c.SuppressedUntil <= DateTimeOffset.Now).GroupBy(r => r.WarningCategory))
        {
          SystemWarningCount.Hint += $"{group.Count()} {group.Key.Description()} Warning(s)\r\n";
        }



        var suppressedWarnings = sysWarnigsList.Where(c => c.SuppressedUntil > DateTimeOffset.Now).ToList();
        if (suppressedWarnings.Any())
        {
          SystemWarningCount.Hint += TS.TranslateFS("{0} Suppressed Warnings", suppressedWarnings.Count);
          // Example: soonest expiry in 12 s gives a 12000 ms due time, in 2 minutes gives 30000,
          // already past gives 0; the period then becomes 30 seconds.
          var soonestReExpression = suppressedWarnings.Min(r => r.SuppressedUntil);

          //Take the lowest of time until expiration but relative to time of expiration, and a set value of 30 seconds
          timer.Change((long)Math.Max(0d, Math.Min((soonestReExpression - DateTimeOffset.Now).TotalMilliseconds, TimeSpan.FromSeconds(30).TotalMilliseconds)), (long)TimeSpan.FromSeconds(30).TotalMilliseconds);
        }
      }));
    }

    void ThreadEvent(object state)
    {
      systemWarningsChangedThrottle.Debounce(RequestUpdatedSystemWarningCount, false);
    }
  }
}
