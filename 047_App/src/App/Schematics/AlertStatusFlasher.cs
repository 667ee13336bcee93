/*
 * Shows unclaimed and claimed alert counts on two bar buttons and the taskbar, and blinks them
 * while alerts exist. Alert-change events from the attached query raise a flash request when the
 * new state is Started, and schedule a throttled summary fetch. The fetch stores both counts,
 * starts or stops the one-second toggle timer and queues a UI refresh. Timer ticks flip the blink
 * state and queue the same refresh, which runs on the main form's thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Taskbar;
using DevExpress.Utils.Taskbar.Core;
using DevExpress.XtraBars;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.RPC;
using IXLAVO.Util;
using EventArgs=System.EventArgs;

namespace App.Schematics
{
	public class AlertStatusFlasher
	{
		private BarButtonItem unclaimedButton;
		private BarButtonItem claimedButton;
		/// <summary>
		/// Set by alert events and cleared by SetDisplayValues, so each request gives one taskbar
		/// flash; doFlashLocker guards it because it is written by event handlers and consumed on
		/// the UI thread.
		/// </summary>
		private bool doFlash;
		private NonReEntrantTimer doFlashDebounceTimer;
		private bool disposed;
		private long unclaimedAlertCount;
		private long claimedAlertCount;
		/// <summary>
		/// Flipped on each timer tick; while true, a nonzero unclaimed count is drawn red, which
		/// makes that caption blink.
		/// </summary>
		private bool doFlashState;
		private IAlertChangedQuery alertChangedQuery;
		private object doFlashLocker = new object();
		private TaskbarAssistant taskbarAssistant = new TaskbarAssistant();
		private ThrottledAction throttledAlertCountQuery = new ThrottledAction(TimeSpan.FromMilliseconds(500));

		public AlertStatusFlasher(BarButtonItem unclaimedButton, BarButtonItem claimedButton)
		{
			taskbarAssistant.ParentControl           = ClientMetadataHolder.Instance.MainForm;
			this.unclaimedButton                     = unclaimedButton;
			this.claimedButton                       = claimedButton;
			doFlashDebounceTimer                     = new NonReEntrantTimer(DoFlashTimerFired, "Alert Status Flasher", null, -1);
		}

		private void TaskbarAssistant_ItemFlipping(object sender, EventArgs e)
		{
			var form = ClientMetadataHolder.Instance.MainForm;
			if (form == null) return;

			if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;

			form.Activate();
			ClientMetadataHolder.Instance.OpenAlertViewPanel(null, true, false);
		}

		public void Shutdown()
		{
			disposed = true;
			IXLAVO.RPC.Util.ReleaseRemoteObject(alertChangedQuery);
			doFlashDebounceTimer.ChangePeriod(-1);
			throttledAlertCountQuery.Dispose();
		}

		public void AttachQuery(IAlertChangedQuery query)
		{
			// Shutdown disposed the throttle, so re-attaching after shutdown needs a fresh one
			// before events arrive.
			if (disposed) throttledAlertCountQuery = new ThrottledAction(TimeSpan.FromMilliseconds(500));
			disposed = false;
			IXLAVO.RPC.Util.ReleaseRemoteObject(alertChangedQuery);
			alertChangedQuery = query;
			alertChangedQuery.AlertChanged += AlertChangedQueryOnAlertChanged;
			RequestUpdatedAlertSummary();
		}

		private void AlertChangedQueryOnAlertChanged(object sender, EventArgs<Alert.AlertStates> e)
		{
			// The |= keeps an earlier request that has not been consumed yet; a later event with
			// another state does not cancel it.
			lock (doFlashLocker) doFlash |= e.Data == Alert.AlertStates.Started;

			throttledAlertCountQuery.Debounce(ThrottledAlertCountQueryOnCall, true);
		}

		private void RequestUpdatedAlertSummary()
		{
			if (alertChangedQuery == null || disposed)
			{
				Log.Write(LogLevel.DEBUG, "skipping RequestUpdatedAlertSummary() because {0} {1}", alertChangedQuery == null ? "no query object" : "", disposed ? "shutting down" : "");
				return;
			}
			var alertSummaryData = alertChangedQuery.GetSummaryData();
			unclaimedAlertCount  = alertSummaryData.UnclaimedCount;
			claimedAlertCount    = alertSummaryData.ClaimedCount;
			// Example: 0 unclaimed and 2 claimed still start the 1000 ms timer; only both counts
			// at zero set period -1, the value Shutdown also uses.
			if (claimedAlertCount > 0 || unclaimedAlertCount > 0)
			{
				doFlashDebounceTimer.ChangePeriod(1000);
			}
			else
			{
				doFlashDebounceTimer.ChangePeriod(-1);
			}
			UpdateUIAsync();

		}

		private void DoFlashTimerFired(object state)
		{
			doFlashState = !doFlashState;

			UpdateUIAsync();
		}

		private void UpdateUIAsync()
		{
			// BeginInvoke runs SetDisplayValues on the form's thread, since this is reached from
			// timer and event callbacks.
			ClientMetadataHolder.Instance.MainForm.BeginInvoke(new MethodInvoker(SetDisplayValues));
		}

		private void ThrottledAlertCountQueryOnCall()
		{
			this.RequestUpdatedAlertSummary();
		}

		private void SetDisplayValues()
		{
			// A null overlay removes the badge when no alert is unclaimed.
			taskbarAssistant.OverlayIcon = unclaimedAlertCount > 0 ? ActionHelpers.CreateCircleBadgeImage(unclaimedAlertCount.ToString(), "", Color.White, Color.Red, 3) 
			                                                       : null;

			bool flash;
			lock (doFlashLocker)
			{
				flash = doFlash;
				doFlash = false;
			}

			if (flash) taskbarAssistant.FlashWindow(FlashFlags.All, 0, 0);

			// Unclaimed caption alternates between red and plain with doFlashState; the claimed
			// caption stays orange whenever its count is above zero.
			unclaimedButton.Caption = $@"{(unclaimedAlertCount > 0 && doFlashState ? "<backcolor=red><color=white>" : "")}<b> {TS.Translate("Unclaimed")}: {unclaimedAlertCount} </b>{(unclaimedAlertCount > 0 && doFlashState ? "</color></backcolor>" : "")}";
			claimedButton.Caption   = $@"{(claimedAlertCount   > 0                         ? "<backcolor=orange><color=white>" :  "")}<b> {TS.Translate("Claimed")}: {claimedAlertCount} </b>{(claimedAlertCount > 0 ? "</color></backcolor>" : "")}";
		}
	}
}
