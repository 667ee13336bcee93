/*
 * Wraps a web host as a status-reporting service. Configure builds the host's service root and a
 * review sender, and must run before a failing Refresh, which uses that sender. Refresh tries to
 * start the host whenever status is not One: success moves it to One, and an error moves it to
 * Three and counts the failure. Reset stops the host and returns to Zero. StatusChanged is raised
 * only from SignalServiceStatusChanged, when the level actually changes.
 */
using System;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server;
using IXLAVO.Logging;

namespace Singletons
{
    public class SkycommandServiceMonitor : IStatusProvider, IDisposable
    {
        private ReviewTransitionSender mReviewSender;

		private Level mStatus = Level.Zero;

		private string mStatusText;

        private int mRetryFailureCount;

        private readonly WebHost mWebServerService = new WebHost();

		public Level Status
		{
			get { return mStatus; }
			private set { mStatus = value; }
		}

		public string StatusText
		{
			get { return mStatusText; }
			private set { mStatusText = value; }
		}

		public int RetryFailureCount
		{
			get { return mRetryFailureCount; }
			set { mRetryFailureCount = value; }
		}

        /// <summary>
        /// A call with the current level is ignored, so StatusText changes only on a real
        /// transition.
        /// </summary>
        private void SignalServiceStatusChanged(Level pStateChange, string pStateDetails = "")
        {
			if (Status == pStateChange)
				return;

			Status = pStateChange;

			StatusText = pStateDetails;

			OnServiceStatusChanged();
        }

		public event EventHandler StatusChanged;

		private void OnServiceStatusChanged()
		{
            // The local copy keeps a handler that unsubscribes between the null check and the call
            // from causing a null invocation.
            var evt = StatusChanged;
            
			if (evt == null)
			    return;
			
			evt(this, EventArgs.Empty);
		}

		public void Configure(SkycommandshipServiceSettings pSrvSettings, SkycommandshipServiceData pServiceData, DatabaseManager pDatabaseManager, IServiceStatusReflector pServiceStatusReflector)
		{
			var serviceRootProvider = new ServiceRootProvider(pSrvSettings, pServiceData, pDatabaseManager, PermissionCache.Instance, pServiceStatusReflector);
            mWebServerService.SettingsConfiguration(serviceRootProvider);
            mReviewSender = new ReviewTransitionSender(pDatabaseManager, pSrvSettings);
		}

        public void Refresh()
        {
            // Repeated calls act as retries until the start succeeds; once at One, nothing
            // happens.
            if (Status != Level.One)
            {
                try
                {
                    mWebServerService.Start();
                    SignalServiceStatusChanged(Level.One);
                    RetryFailureCount = 0;
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Debug, e, ResourceStrings.FromMilliseconds(183214));
                    mReviewSender.SendReviewTransition(ResourceStrings.FromMilliseconds(183249), ReviewBase.Transitions.ServiceStatusUpdate, ReviewBase.Levels.ThresholdWarning);

                    // Each failed start adds one, and a success clears it. For example, three
                    // failed calls leave it at 3 while the status stays Three.
                    var cRetryCount = RetryFailureCount;

                    RetryFailureCount = cRetryCount + 1;

                    SignalServiceStatusChanged(Level.Three, ResourceStrings.FromMilliseconds(183214));                    
                }
            }
        }

        public void Reset()
        {
            // From Three, after a failed start, Stop is still called before returning to Zero.
            if (Status != Level.Zero)
            {
                mWebServerService.Stop();
                SignalServiceStatusChanged(Level.Zero);
            }
        }

        public void Dispose()
        {
            // The status is left unchanged and no event is raised.
            mWebServerService.Dispose();
        }
    }
}
