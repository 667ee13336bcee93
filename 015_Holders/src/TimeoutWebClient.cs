/*
 * Adds a per-request timeout to WebClient: each request it creates arms a one-shot timer that
 * aborts that request when it fires, and a finished string download or a call to CancelRequest
 * disarms it.
 */
using System;
using System.Net;
using System.Threading;

namespace Holders
{
    public sealed class TimeoutWebClient : WebClient
    {
        private Timer timer;
        private int timeout;
        private WebRequest request;

        public TimeoutWebClient()
        {
            Timeout = -1;
            // Created without a due time, the timer stays idle until GetWebRequest arms it.
            timer = new Timer(new TimerCallback(OnTimerElapsed));
        }

        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        private void OnTimerElapsed(object state)
        {
            request.Abort();
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            request = base.GetWebRequest(address);

            // A negative Timeout, such as the default -1, leaves the timer idle, so the request
            // never times out.
            if (Timeout >= 0)
            {
                timer.Change(Timeout, System.Threading.Timeout.Infinite);
            }

            request.Credentials = null;
            request.Proxy = null;

            return request;
        }

        protected override void OnDownloadStringCompleted(DownloadStringCompletedEventArgs e)
        {
            timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

            base.OnDownloadStringCompleted(e);
        }

        protected override void Dispose(bool disposing)
        {
            timer.Dispose();
            base.Dispose(disposing);
        }

        internal void CancelRequest()
        {
            timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

            // The field is read once, so the null check and Abort act on the same request.
            WebRequest current = request;
            if (current != null)
            {
                current.Abort();
            }
        }
    }
}
