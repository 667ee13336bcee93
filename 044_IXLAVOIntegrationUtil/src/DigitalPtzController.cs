/*
 * Emulates pan, tilt and zoom for a video control by making it larger than its parent and shifting
 * it, so only part of it shows. DigitalPtzCommand records the current command and starts an async
 * loop. Every 60 ms the loop applies one step of that command through Update_Position, which
 * clamps the offsets and zoom and calls UpdateControl to resize and move the control. Callers and
 * the loop share the command, offsets and loop flags under one lock. A zero argument or Stop ends
 * the loop after its current step, and ResetDigitalPTZ makes the control fill its parent again.
 */
using IXLAVO.Integriti.Integration.Interface;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integration.Util
{
    public class DigitalPtzController
    {
        readonly Control control;
        /// <summary>
        /// Ratio of requested to actual width, measured the first time the control is sized. It is
        /// null until then and is never cleared, so it keeps scaling every later size and position.
        /// </summary>
        double? zoomFactor;
        /// <summary>
        /// Zoom is kept in thousandths: 1000 shows the control at the parent's size and 10000 at
        /// ten times that size.
        /// </summary>
        const int max_zoom = 10000;
        const int min_zoom = 1000;
        /// <summary>
        /// Zoom change per tick, in thousandths. Going from 1000 to 10000 takes 1500 ticks, about
        /// 90 seconds at the 60 ms refresh.
        /// </summary>
        const int pan_rate = 6;
        /// <summary>
        /// Pixel offsets of the control from the centred position; each is kept within half the
        /// size difference between control and parent.
        /// </summary>
        int x;
        int y;
        int zoom = min_zoom;
        const int speed = 3;
        const int refreshRate = 60;
        /// <summary>
        /// Command the loop repeats on every tick; it stays set until a new command replaces it or
        /// a zero argument clears it.
        /// </summary>
        InterfaceTypes.PtzCommand cmd;
        Task runningTask;
        /// <summary>
        /// Cleared to make the loop exit after its current tick; it is set again only when a new
        /// loop task starts.
        /// </summary>
        bool running;
        /// <summary>
        /// Set once UpdateControl has laid out the control, so parent resizes reapply the digital
        /// layout only while it is in effect.
        /// </summary>
        bool sizeChanged;
        /// <summary>
        /// Guards cmd, the offsets and the loop start between callers and the running loop.
        /// </summary>
        readonly object locker = new object();

        /// <summary>
        /// Provides an abstraction of Digital PTZ, to be used when a camera does not support PTZ natively.
        /// </summary>
        /// <param name="control">The control to apply the transformation to.</param>
        public DigitalPtzController(Control control)
        {
            this.control = control;
            // Requires the control to already have a parent; resizing that parent reruns the
            // layout while digital PTZ is active.
            this.control.Parent.SizeChanged += Parent_SizeChanged;
        }

        /// <summary>
        /// Stops the task after finishing the last command.
        /// </summary>
        public void Stop()
        {
            // The loop checks this only after each step and its delay, so the step in progress
            // still completes.
            running = false;
        }

        private void Parent_SizeChanged(object sender, EventArgs e)
        {
            if (sizeChanged)
            {
                UpdateControl();
            }
        }

        /// <summary>
        /// Checks if the command is supported
        /// </summary>
        /// <param name="command">The command to check.</param>
        /// <returns>Returns true if supported</returns>
        public bool IsSupportedCommand(InterfaceTypes.PtzCommand command)
        {
            switch (command)
            {
                case InterfaceTypes.PtzCommand.Up:
                case InterfaceTypes.PtzCommand.Down:
                case InterfaceTypes.PtzCommand.Left:
                case InterfaceTypes.PtzCommand.Right:
                case InterfaceTypes.PtzCommand.UpRight:
                case InterfaceTypes.PtzCommand.UpLeft:
                case InterfaceTypes.PtzCommand.DownRight:
                case InterfaceTypes.PtzCommand.DownLeft:
                case InterfaceTypes.PtzCommand.ZoomIn:
                case InterfaceTypes.PtzCommand.ZoomOut:
                case InterfaceTypes.PtzCommand.Home:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Executes a PTZ command
        /// </summary>
        /// <param name="command">The command to execute.</param>
        /// <param name="argument">Additional argument for the command.</param>
        public void DigitalPtzCommand(InterfaceTypes.PtzCommand command, int argument)
        {
            lock (locker)
            {
                // A zero argument means release: clearing cmd stops further movement, and the loop
                // exits at its next check.
                if (argument == 0)
                {
                    this.cmd = 0;
                    this.running = false;
                    return;
                }
                // Only one loop runs at a time; a command that arrives while a loop is alive only
                // replaces cmd.
                if (runningTask == null || runningTask.IsCompleted)
                {
                    running = true;
                    // LoopThread runs synchronously up to its first await, so its first step runs
                    // here with the previous cmd, before the next line sets the new one. The lock
                    // is re-entrant, so the loop taking the same lock does not block.
                    runningTask = LoopThread();
                }
                cmd = command;
            }
            
        }

        /// <summary>
        /// Because the loop awaits Task.Delay, when it is started from the UI thread its
        /// continuations resume there through the WinForms synchronization context, so the control
        /// is changed on that thread.
        /// </summary>
        async Task LoopThread()
        {
            while (!control.IsDisposed)
            {
                try
                {
                    lock (locker)
                    {
                        // handle commands that last until the end of the task
                        switch (cmd)
                        {
                            case InterfaceTypes.PtzCommand.Right:
                                Update_Position(0, speed, 0);
                                break;
                            case InterfaceTypes.PtzCommand.Left:
                                Update_Position(0, -speed, 0);
                                break;
                            case InterfaceTypes.PtzCommand.Up:
                                Update_Position(speed, 0, 0);
                                break;
                            case InterfaceTypes.PtzCommand.Down:
                                Update_Position(-speed, 0, 0);
                                break;
                            case InterfaceTypes.PtzCommand.UpRight:
                                Update_Position(speed, speed, 0);
                                break;
                            case InterfaceTypes.PtzCommand.UpLeft:
                                Update_Position(speed, -speed, 0);
                                break;
                            case InterfaceTypes.PtzCommand.DownRight:
                                Update_Position(-speed, speed, 0);
                                break;
                            case InterfaceTypes.PtzCommand.DownLeft:
                                Update_Position(-speed, -speed, 0);
                                break;
                            case InterfaceTypes.PtzCommand.ZoomIn:
                                Update_Position(0, 0, pan_rate);
                                break;
                            case InterfaceTypes.PtzCommand.ZoomOut:
                                Update_Position(0, 0, -pan_rate);
                                break;
                            case InterfaceTypes.PtzCommand.Home:
                                // On the first Home step zoom drops to 1000 while the clamp still
                                // uses the old size. On the next step maxX and maxY are zero, so
                                // the offsets are pulled to 0 as well.
                                Update_Position(0, 0, min_zoom - zoom);
                                break;
                        }

                    }
                    // The lock is released before the delay, so callers can change cmd while the
                    // loop waits.
                    await Task.Delay(refreshRate);
                }
                catch { }
                // Exceptions from a step are swallowed above and the loop continues; only this
                // flag or disposal of the control ends it.
                if (!running)
                {
                    break;
                }
            }
        }

        // updates the relative x and y position of the camera
        void Update_Position(int dx, int dy, int dZoom)
        {
            // update the x and y position
            int newX = x + dx;
            int newY = y + dy;
            int newZoom = zoom + dZoom;

            // find the current max x and y position of the video
            int maxX = Math.Abs(control.Width - control.Parent.Width) / 2;
            // Limits use the control's size from before this step's zoom change. Example: parent
            // 800 wide and control 1600 wide at 2x give maxX 400, so x stays between -400 and 400;
            // at zoom 1000 maxX is 0, which pins the view to the centre.
            int maxY = Math.Abs(control.Height - control.Parent.Height) / 2;

            // clamp the absolute position
            if (newX < -maxX)
            {
                newX = -maxX;
            }
            else if (newX > maxX)
            {
                newX = maxX;
            }
            if (newY < -maxY)
            {
                newY = -maxY;
            }
            else if (newY > maxY)
            {
                newY = maxY;
            }

            // clamp the zoom value
            if (newZoom < min_zoom)
            {
                newZoom = min_zoom;
            }
            else if (newZoom > max_zoom)
            {
                newZoom = max_zoom;
            }

            // if we are the same as before then do nothing
            if (x == newX && y == newY && zoom == newZoom)
            {
                // Returning early skips resizing while a command is held at a limit, such as
                // ZoomIn at 10000.
                return;
            }
            x = newX;
            y = newY;
            zoom = newZoom;

            UpdateControl();
        }

        /// <summary>
        /// Resets digital PTZ to its default position.
        /// </summary>
        public void ResetDigitalPTZ()
        {
            // Clears zoom and offsets so the next command starts from the centred, unzoomed view;
            // zoomFactor is kept.
            this.zoom = min_zoom;
            this.x = 0;
            this.y = 0;
            // With sizeChanged false, parent resizes no longer reapply the digital layout.
            this.sizeChanged = false;
            // Fill docking hands size and position back to the parent's layout.
            this.control.Dock = DockStyle.Fill;
        }

        void UpdateControl()
        {
            // Docking must be off, or the parent's layout would override the Size and Location set
            // below.
            control.Dock = DockStyle.None;
            // we need to update the size first
            sizeChanged = true;
            int x_new, y_new, controlWidth, controlHeight;
            if (zoomFactor.HasValue)
            {
                // Size is the parent's size times zoom/1000 times the measured factor: a parent of
                // 800x600 at zoom 2000 with factor 1.0 gives 1600x1200.
                controlWidth = (int)(control.Parent.Width * ((double)zoom / (double)min_zoom * zoomFactor.Value));
                controlHeight = (int)(control.Parent.Height * ((double)zoom / (double)min_zoom * zoomFactor.Value));
                control.Size = new Size(controlWidth, controlHeight);
            }
            else
            {
                // try to clamp the aspect ratio
                controlWidth = (int)(control.Parent.Width * ((double)zoom / ((double)min_zoom)));
                controlHeight = (int)(control.Parent.Height * ((double)zoom / ((double)min_zoom)));

                control.Size = new Size(controlWidth, controlHeight);

                // If the control did not take the requested size, the ratio of requested to actual
                // width becomes zoomFactor and the method runs again through the branch above.
                // Example: asking for 1600 and getting 1280 gives 1.25, so the retry requests
                // 2000.
                if (control.Width != controlWidth || control.Height != controlHeight)
                {
                    zoomFactor = controlWidth / (double)control.Width;
                    UpdateControl();
                    return;
                }
                // can't clamp the aspect ratio so no zoom is needed
                zoomFactor = 1.0;
            }            // center the control

            // Centres the control on the parent, adds the pan offset, then scales by zoomFactor.
            // Example: parent 800, control 1600, x 100 and factor 1.0 give -400 + 100 = -300.
            x_new = (int)((((control.Parent.Width - control.Width) / 2d) + x) * zoomFactor);
            y_new = (int)((((control.Parent.Height - control.Height) / 2d) + y) * zoomFactor);

            control.Location = new Point(x_new, y_new);
        }
    }
}
