using System;
using System.ComponentModel;
using System.Threading;

namespace App.Schematics
{
    /// <summary>
    /// An acquire control whose credential session on the server expires when left idle. After
    /// SetExpiry it warns (SessionExpiring) two minutes before the expiry and reports the expiry
    /// itself (SessionExpired); both come from a timer thread.
    /// </summary>
    public class ExpiringControlBase : DevExpress.XtraEditors.XtraUserControl
    {
        private static readonly TimeSpan WarningBeforeExpiry = TimeSpan.FromMinutes(2);

        private Timer m_warningTimer;
        private Timer m_expiryTimer;

        public event EventHandler SessionExpiring;
        public event EventHandler SessionExpired;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsExpiryEnabled => false;

        /// <summary>Keeps the session alive (and sets the new expiry).</summary>
        public virtual void ResetState2()
        {
        }

        /// <summary>True when the session holds changes that its expiry would lose.</summary>
        public virtual bool CanRefresh()
        {
            return false;
        }

        protected void SetExpiry(DateTimeOffset expiry)
        {
            StopTimers();
            var left = expiry - DateTimeOffset.Now;
            m_warningTimer = new Timer(_ => SessionExpiring?.Invoke(this, EventArgs.Empty), null, Due(left - WarningBeforeExpiry), Timeout.InfiniteTimeSpan);
            m_expiryTimer = new Timer(_ => SessionExpired?.Invoke(this, EventArgs.Empty), null, Due(left), Timeout.InfiniteTimeSpan);
        }

        /// <summary>Stops the warning; the expiry is still reported.</summary>
        public void StopTimer()
        {
            m_warningTimer?.Dispose();
            m_warningTimer = null;
        }

        private void StopTimers()
        {
            StopTimer();
            m_expiryTimer?.Dispose();
            m_expiryTimer = null;
        }

        private static TimeSpan Due(TimeSpan span)
        {
            return span < TimeSpan.Zero ? TimeSpan.Zero : span;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                StopTimers();
            base.Dispose(disposing);
        }
    }
}
