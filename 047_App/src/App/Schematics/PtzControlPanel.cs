/*
 * Lets a user pan and zoom a control that fills its parent, driven by pan-tilt-zoom style
 * commands. RequestCommand passes each command through a throttle to ApplyCommand. ApplyCommand
 * records the active command under a lock and wakes a background thread, which adds one pixel of
 * pan or a small zoom step every few milliseconds while the command stays enabled. Each step
 * accumulates into pending deltas and asks a second throttle for UpdateView. UpdateView runs on
 * the UI thread, folds the deltas into the control's size and location, and clears them.
 */
namespace App.Schematics
{
  using IXLAVO.Util;
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using PtzCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand;

  public class PtzControlPanel : DevExpress.XtraEditors.XtraUserControl
  {
    /// <summary>
    /// Zoom change accumulated since the last UpdateView, added to zoomFactor there and then reset
    /// to zero.
    /// </summary>
    private float zoomDelta;
    /// <summary>
    /// Current scale of this control relative to its parent, kept between MinZoom and MaxZoom by
    /// UpdateView.
    /// </summary>
    private float zoomFactor = 1f;
    private const float MinZoom = 1f;
    private const float MaxZoom = 10f;
    private const float ZoomStep = 0.005f;
    /// <summary>
    /// Pending pixel shifts of the control's position, accumulated by AdjustView and consumed by
    /// UpdateView; guarded by viewLock together with zoomDelta.
    /// </summary>
    private int panX;
    private int panY;
    private object viewLock = new object();
    private const int PanStep = 1;
    private const int WorkerInterval = 5;
    /// <summary>
    /// Guards writes of activeCommand and commandActive in ApplyCommand and the worker's switch on
    /// activeCommand.
    /// </summary>
    private readonly object commandLock = new object();
    /// <summary>
    /// Auto-reset, so each Set releases a single WaitOne in WorkerLoop.
    /// </summary>
    private readonly System.Threading.AutoResetEvent commandSignal = new System.Threading.AutoResetEvent(false);
    private PtzCommand activeCommand;
    private global::System.Threading.Thread workerThread;
    private bool commandActive;
    private bool workerRunning;
    private ThrottledAction commandThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(100.0));
    private ThrottledAction viewThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(5.0));
    private System.ComponentModel.IContainer components;

    public PtzControlPanel()
    {
        this.InitializeComponent();
        // Double-buffered user painting; ResizeRedraw is off so the frequent resizes in UpdateView
        // do not each invalidate the whole control.
        this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        this.SetStyle(ControlStyles.ResizeRedraw, false);
    }

    private void PtzControlPanel_ParentChanged(
      object sender,
      EventArgs e)
    {
      if (this.Parent == null)
        return;
      // Resizing the parent reruns UpdateView so the control's size keeps tracking the parent size
      // times zoomFactor.
      this.Parent.SizeChanged += new EventHandler(this.Parent_SizeChanged);
      this.workerRunning = true;
      // A background thread, so it does not keep the process alive on exit.
      this.workerThread = new global::System.Threading.Thread(new global::System.Threading.ThreadStart(this.WorkerLoop));
      this.workerThread.IsBackground = true;
      this.workerThread.Start();
    }

    private void Parent_SizeChanged(
      object sender,
      EventArgs e)
    {
      this.RequestViewUpdate();
    }

    /// <summary>
    /// True for eleven commands: eight directions, two zooms and Reset. ApplyCommand handles Reset
    /// at once, and WorkerLoop repeats the others.
    /// </summary>
    public static bool IsSupportedCommand(PtzCommand command)
    {
      switch (command)
      {
        case PtzCommand.UpLeft:
        case PtzCommand.Up:
        case PtzCommand.UpRight:
        case PtzCommand.Left:
        case PtzCommand.Right:
        case PtzCommand.DownLeft:
        case PtzCommand.Down:
        case PtzCommand.DownRight:
        case PtzCommand.ZoomIn:
        case PtzCommand.ZoomOut:
        case PtzCommand.Reset:
          return true;
        default:
          return false;
      }
    }

    public void RequestCommand(
      PtzCommand command,
      bool enabled)
    {
      PtzControlPanel.CommandContext context = new PtzControlPanel.CommandContext();
      context.Owner = this;
      context.Command = command;
      context.Enabled = enabled;
      // The arguments are captured in a CommandContext, and ApplyCommand runs only when
      // commandThrottle invokes it. After ShutdownWorker the throttle is null, so this does
      // nothing.
      this.commandThrottle?.Debounce(new Action(context.Execute), true);
    }

    private void ApplyCommand(
      PtzCommand command,
      bool enabled)
    {
      if (command == PtzCommand.Reset)
      {
        this.ResetView();
      }
      else
      {
        lock (this.commandLock)
        {
          // Clearing commandActive makes the worker's inner loop end on its next check.
          if (!enabled)
          {
            this.commandActive = false;
            this.activeCommand = default(PtzCommand);
          }
          else
          {
            this.commandActive = true;
            this.activeCommand = command;
            // Wakes the worker if it is waiting. If it is already looping, the new activeCommand
            // takes effect on the next tick.
            this.commandSignal.Set();
          }
        }
      }
    }

    private void WorkerLoop()
    {
      while (this.workerRunning)
      {
        try
        {
          // Blocks until a command is enabled, then repeats it every WorkerInterval milliseconds
          // until commandActive turns false.
          this.commandSignal.WaitOne();
          while (this.commandActive)
          {
            try
            {
              lock (this.commandLock)
              {
                // Up and Left add +1 to panY and panX, moving the control down and right. Zoom
                // steps are 0.005, so going from 1 to 10 takes 1800 ticks.
                switch (this.activeCommand)
                {
                  case PtzCommand.Up:
                    this.AdjustView(0, 1, 0.0f);
                    break;
                  case PtzCommand.Down:
                    this.AdjustView(0, -1, 0.0f);
                    break;
                  case PtzCommand.Left:
                    this.AdjustView(1, 0, 0.0f);
                    break;
                  case PtzCommand.Right:
                    this.AdjustView(-1, 0, 0.0f);
                    break;
                  case PtzCommand.DownLeft:
                    this.AdjustView(1, -1, 0.0f);
                    break;
                  case PtzCommand.DownRight:
                    this.AdjustView(-1, -1, 0.0f);
                    break;
                  case PtzCommand.UpLeft:
                    this.AdjustView(1, 1, 0.0f);
                    break;
                  case PtzCommand.UpRight:
                    this.AdjustView(-1, 1, 0.0f);
                    break;
                  case PtzCommand.ZoomIn:
                    this.AdjustView(0, 0, 0.005f);
                    break;
                  case PtzCommand.ZoomOut:
                    this.AdjustView(0, 0, -0.005f);
                    break;
                }
              }
            }
            catch (Exception ex)
            {
            }
            global::System.Threading.Thread.Sleep(5);
          }
        }
        catch (Exception ex1)
        {
        }
      }
    }

    private void AdjustView(
      int deltaX,
      int deltaY,
      float deltaZoom)
    {
      // Several ticks may accumulate here before the throttled UpdateView folds them in.
      lock (this.viewLock)
      {
        this.panX += deltaX;
        this.panY += deltaY;
        this.zoomDelta += deltaZoom;
      }
      this.RequestViewUpdate();
    }

    public void ResetView()
    {
      lock (this.viewLock)
      {
        this.panX = 0;
        this.panY = 0;
        this.zoomDelta = 0.0f;
        this.zoomFactor = 1f;
      }
      // Stops any repeating command so the worker does not immediately move the view off the reset
      // state.
      this.commandActive = false;
      this.RequestViewUpdate();
    }

    private void RequestViewUpdate()
    {
      this.viewThrottle?.Debounce(new Action(this.UpdateView), false);
    }

    private void UpdateView()
    {
      // Calls arrive from the worker and throttle threads; Invoke reruns this method synchronously
      // on the UI thread.
      if (this.InvokeRequired)
      {
        this.Invoke((Delegate) new MethodInvoker(this.UpdateView));
      }
      else
      {
        if (this.Parent == null)
          return;
        Point point = this.PointToClient(Cursor.Position);
        this.Parent.PointToClient(Cursor.Position);
        // The zoom anchor is the cursor, unless a mouse button is held, in which case it is the
        // parent's center converted to this control's coordinates.
        if (Control.MouseButtons != MouseButtons.None)
          point = this.PointToClient(this.Parent.PointToScreen(new Point((int) ((double) this.Parent.Width / 2.0), (int) ((double) this.Parent.Height / 2.0))));
        point = new Point(Math.Max(Math.Min(point.X, this.Width), 0), Math.Max(Math.Min(point.Y, this.Height), 0));
        float zoom = this.zoomFactor;
        int offsetX;
        int offsetY = 0;
        float ratio = 0.0f;
        lock (this.viewLock)
        {
          zoom = Math.Max(Math.Min(this.zoomFactor + this.zoomDelta, MaxZoom), MinZoom);
          ratio = zoom / this.zoomFactor;
          this.zoomFactor = zoom;
          // When the zoom changes, the offset keeps the anchor point fixed. For example,
          // zoomFactor 2 with zoomDelta 1 gives zoom 3 and ratio 1.5, so anchor X 100 yields
          // offsetX -(150 - 100) = -50. When ratio is 1 (no change, or clamped at a limit), the
          // pending pan is used instead.
          offsetX = ratio != 1f ? -(int) ((float) point.X * ratio - (float) point.X) : this.panX;
          offsetY = ratio != 1f ? -(int) ((float) point.Y * ratio - (float) point.Y) : this.panY;
          this.panX = this.panY = 0;
          this.zoomDelta = 0.0f;
        }
        this.Size = new Size((int) ((float) this.Parent.Width * zoom), (int) ((float) this.Parent.Height * zoom));
        // Left and Top stay between -(size difference) and 0, so the control always covers the
        // parent. For example, a 400-wide parent at zoom 2 gives Width 800 and Left within
        // -400..0.
        this.Location = new Point(Math.Min(Math.Max(this.Left + offsetX, -Math.Abs(this.Width - this.Parent.Width)), 0), Math.Min(Math.Max(this.Top + offsetY, -Math.Abs(this.Height - this.Parent.Height)), 0));
      }
    }

    public void ShutdownWorker()
    {
      // After the throttles are disposed and nulled, later RequestCommand and RequestViewUpdate
      // calls find null throttles and do nothing.
      this.commandActive = false;
      this.workerRunning = false;
      this.viewThrottle?.Dispose();
      this.viewThrottle = (ThrottledAction) null;
      this.commandThrottle?.Dispose();
      this.commandThrottle = (ThrottledAction) null;
      this.workerThread = (global::System.Threading.Thread) null;
    }

    protected override void Dispose(bool disposing)
    {
      this.ShutdownWorker();
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.ParentChanged += new EventHandler(this.PtzControlPanel_ParentChanged);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Holds one request's arguments so the throttled callback applies exactly the values passed to
    /// RequestCommand.
    /// </summary>
    private sealed class CommandContext
    {
      public PtzControlPanel Owner;
      public PtzCommand Command;
      public bool Enabled;

      internal void Execute()
      {
        this.Owner.ApplyCommand(this.Command, this.Enabled);
      }
    }
  }
}
