/*
 * Turns pointer drags into scrolling of a ScrollHost and, when a fast drag is released, keeps
 * scrolling with a slowing fling. Callers use BeginDrag, TrackDrag and EndDrag in that order, and
 * each of them does nothing unless the host's ActiveChanged event has made the scroller active.
 * TrackDrag scrolls at once and records the last delta, speed and sign for each axis. EndDrag
 * turns that speed into a deceleration and starts a timer whose ticks move the host along a
 * quadratic curve.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesignTools
{
    public class KineticScroller
    {

        /// <summary>
        /// Deceleration is velocity/800 for each axis, so the offset v·t − (v/800)·t² peaks at t =
        /// 400 ms for any speed and covers 200·v pixels; for example, v = 2 px/ms gives a 400 px
        /// fling.
        /// </summary>
        private const int DecelerationDivisor = 800;
        private ScrollHost scrollHost;
        /// <summary>
        /// Number of upcoming TrackDrag calls to ignore; each scroll raises it, and SetActive
        /// clears it.
        /// </summary>
        private int skipMoves = 0;
        private System.Drawing.Point lastDragPoint;
        private bool isDragging = false;
        private bool isActive = false;

        private System.DateTime lastMoveTime;
        private System.Windows.Forms.Timer animationTimer;
        /// <summary>
        /// Delta of the last tracked move; if it is empty at EndDrag, no fling starts.
        /// </summary>
        private System.Drawing.Size lastDelta = Size.Empty;
        private System.DateTime animationStartTime;

        private bool enableKineticScrolling;

        /// <summary>
        /// Speed for each axis in pixels per millisecond, never negative; the sign is kept
        /// separately in direction as +1 or −1.
        /// </summary>
        private KineticScroller.Vector velocity = new KineticScroller.Vector();
        private KineticScroller.Vector step = new KineticScroller.Vector();
        /// <summary>
        /// Offset already applied during the current fling, so each tick scrolls only by the gap to
        /// the curve.
        /// </summary>
        private KineticScroller.Vector travelled = new KineticScroller.Vector();
        private KineticScroller.Vector deceleration = new KineticScroller.Vector();
        private KineticScroller.Vector direction = new KineticScroller.Vector();

        public KineticScroller(ScrollHost host)
        {
            this.scrollHost = host;
            this.scrollHost.ActiveChanged += new EventHandler(this.OnHostActiveChanged);
            this.lastMoveTime = DateTime.Now;
            // EndDrag always recomputes deceleration before a fling runs.
            this.deceleration.X = 0.001f;
            this.deceleration.Y = 0.001f;
            this.direction.X = 1f;
            this.direction.Y = 1f;
            this.animationTimer = new System.Windows.Forms.Timer();
            // Runs only during a fling: EndDrag starts it, and StopAnimation or a tick stops it.
            this.animationTimer.Interval = 5;
            this.animationTimer.Tick += new EventHandler(this.OnAnimationTimerTick);
            this.EnableKineticScrolling = true;
        }

        /// <summary>
        /// Read only on animation ticks, so turning it off ends a running fling at its next tick;
        /// dragging still scrolls.
        /// </summary>
        public bool EnableKineticScrolling
        {
            get
            {
                return this.enableKineticScrolling;
            }
            set
            {
                this.enableKineticScrolling = value;
            }
        }

        private void OnHostActiveChanged(object sender, EventArgs e)
        {
            this.SetActive(this.scrollHost.IsActive);
        }

        /// <summary>
        /// A real change of state drops pending skips and ends any drag, but it does not stop a
        /// running fling.
        /// </summary>
        public void SetActive(bool active)
        {
            if (this.isActive == active)
            {
                return;
            }
            this.isActive = active;
            this.skipMoves = 0;
            this.isDragging = false;
        }

        public void StopAnimation()
        {
            this.animationTimer.Stop();
            this.lastDelta = Size.Empty;
        }

        /// <summary>
        /// Stops a running fling so that the drag takes over from the current position.
        /// </summary>
        public void BeginDrag(System.Drawing.Point point)
        {
            if (!this.isActive)
            {
                return;
            }
            this.StopAnimation();
            this.lastDragPoint = point;
            this.isDragging = true;
        }

        /// <summary>
        /// A fling starts only if the last move had a non-zero delta and came less than 100 ms
        /// before release. step and travelled are reset because each tick measures from
        /// animationStartTime.
        /// </summary>
        public void EndDrag(System.Drawing.Point point)
        {
            this.isDragging = false;
            if (!this.isActive)
            {
                return;
            }
            TimeSpan elapsed = DateTime.Now - this.lastMoveTime;
            if ((this.lastDelta.Width == 0 && this.lastDelta.Height == 0) || elapsed.TotalMilliseconds >= 100.0)
            {
                this.StopAnimation();
                return;
            }
            this.deceleration.X = this.velocity.X / DecelerationDivisor;
            this.deceleration.Y = this.velocity.Y / DecelerationDivisor;
            this.animationTimer.Start();
            this.animationStartTime = DateTime.Now;
            this.step = new KineticScroller.Vector();
            this.travelled = new KineticScroller.Vector();
        }

        public void TrackDrag(System.Drawing.Point point)
        {
            if (!this.isActive)
            {
                return;
            }
            if (this.skipMoves > 0)
            {
                this.skipMoves--;
                return;
            }
            if (this.isDragging)
            {
                // For example, reference (10,10) and pointer (15,12) give a delta of (5,2), and
                // the host's ScrollPosition drops by (5,2).
                this.lastDelta = new Size(point.X - this.lastDragPoint.X, point.Y - this.lastDragPoint.Y);
                if (this.lastDelta.Width != 0 || this.lastDelta.Height != 0)
                {
                    this.ScrollBy(this.lastDelta);
                    this.skipMoves++;
                    // Subtracting the delta leaves lastDragPoint at its earlier value: (15,12) −
                    // (5,2) = (10,10).
                    this.lastDragPoint = point;
                    this.lastDragPoint.X -= this.lastDelta.Width;
                    this.lastDragPoint.Y -= this.lastDelta.Height;
                }
                DateTime now = DateTime.Now;
                TimeSpan elapsed = now - this.lastMoveTime;
                // Speed uses the time since the previous recorded move, so 5 px over 10 ms is 0.5
                // px/ms; a zero interval keeps the old speed.
                if (elapsed.TotalMilliseconds > 0.0)
                {
                    this.velocity.X = Math.Abs(this.lastDelta.Width) / (float)elapsed.TotalMilliseconds;
                    this.velocity.Y = Math.Abs(this.lastDelta.Height) / (float)elapsed.TotalMilliseconds;
                }
                if (this.lastDelta.Width != 0)
                {
                    // abs(d)/d yields +1 or −1, the sign of this axis's delta.
                    this.direction.X = (float)Math.Abs(this.lastDelta.Width) / (float)this.lastDelta.Width;
                }
                if (this.lastDelta.Height != 0)
                {
                    this.direction.Y = (float)Math.Abs(this.lastDelta.Height) / (float)this.lastDelta.Height;
                }
                if ((now - this.lastMoveTime).TotalMilliseconds > 0.0)
                {
                    this.lastMoveTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Moves the host against the delta and reports whether ScrollPosition changed; it returns
        /// false if the host keeps the old position.
        /// </summary>
        private bool ScrollBy(System.Drawing.Size delta)
        {
            PointF oldPosition = this.scrollHost.ScrollPosition;
            PointF newPosition = new PointF(oldPosition.X - delta.Width, oldPosition.Y - delta.Height);
            this.scrollHost.ScrollPosition = newPosition;
            return oldPosition != this.scrollHost.ScrollPosition;
        }

        private bool ScrollBy(System.Drawing.SizeF delta)
        {
            PointF oldPosition = this.scrollHost.ScrollPosition;
            PointF newPosition = new PointF(oldPosition.X - delta.Width, oldPosition.Y - delta.Height);
            this.scrollHost.ScrollPosition = newPosition;
            return oldPosition != this.scrollHost.ScrollPosition;
        }

        private void OnAnimationTimerTick(object sender, EventArgs e)
        {
            if (!this.EnableKineticScrolling)
            {
                this.animationTimer.Stop();
                this.lastDelta = Size.Empty;
                return;
            }
            TimeSpan elapsed = DateTime.Now - this.animationStartTime;
            float ms = (float)elapsed.TotalMilliseconds;
            float offsetX = (this.velocity.X * ms - this.deceleration.X * ms * ms) * this.direction.X;
            float offsetY = (this.velocity.Y * ms - this.deceleration.Y * ms * ms) * this.direction.Y;
            this.step.X = offsetX - this.travelled.X;
            this.step.Y = offsetY - this.travelled.Y;
            // Past the peak, the curve turns back and yields steps against direction. Such steps,
            // and zero steps, are dropped, so the fling stops at the peak instead of reversing.
            if (Math.Sign(this.step.X) != Math.Sign(this.direction.X))
            {
                this.step.X = 0f;
            }
            if (Math.Sign(this.step.Y) != Math.Sign(this.direction.Y))
            {
                this.step.Y = 0f;
            }
            if (this.step.IsZero())
            {
                this.StopAnimation();
                return;
            }
            // If the host did not move, the timer stops, but travelled is still updated below.
            if (!this.ScrollBy(new SizeF(this.step.X, this.step.Y)))
            {
                this.StopAnimation();
            }
            this.travelled.X = offsetX;
            this.travelled.Y = offsetY;
            this.step.X = 0f;
            this.step.Y = 0f;
        }

        /// <summary>
        /// Mutable float pair used for velocity, deceleration, direction, step and offset.
        /// </summary>
        private class Vector
        {
            private float x;
            private float y;

            public Vector()
            {
                this.X = 0f;
                this.Y = 0f;
            }

            public Vector(float x, float y)
            {
                this.X = x;
                this.Y = y;
            }

            public float X
            {
                get
                {
                    return this.x;
                }
                set
                {
                    this.x = value;
                }
            }

            public float Y
            {
                get
                {
                    return this.y;
                }
                set
                {
                    this.y = value;
                }
            }

            public bool IsZero()
            {
                return this.X == 0f && this.Y == 0f;
            }
        }
    }
}
