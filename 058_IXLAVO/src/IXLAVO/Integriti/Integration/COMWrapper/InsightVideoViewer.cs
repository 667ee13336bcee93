/*
 * Adapts a video viewer wrapper and the camera connection it supplies to the application's viewer,
 * connection, playback and PTZ interfaces. InitialiseUI has to run before the other calls, because
 * it stores the parent control that later calls use to marshal onto the UI thread, and it creates
 * the hosted ActiveX control. Events from that hosted control are forwarded to the notifier given
 * at initialisation. Playback and resize calls swallow exceptions and fall back to defaults, while
 * connection and PTZ calls let them propagate. DestroyConnection tears the viewer down on the UI
 * thread and unhooks the same events.
 */
using System;
using System.Runtime.ExceptionServices;
using App.Holders;
using AxInsightCCTVWrapperLib;
using IXLAVO.Integriti.Integration.Interface;
using InsightCCTVWrapperLib;
using IXLAVO.Logging;
using IXLAVO.Util;
using Microsoft.Win32;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.COMWrapper
{
    public class InsightVideoViewer : ICCTVVideoViewer, IDeviceViewer, IDeviceConnection, ICCTVPlaybackControl, ICCTVPtzControl
    {
        #region Declaration

        /// <summary>
        /// May be null; playback calls then return early, and ccwCamera is never set.
        /// </summary>
        VideoViewerWrapper vvwWrapper;
        CameraConnectionWrapper ccwCamera;
        /// <summary>
        /// Set in InitialiseUI and null until then, which is why every forwarding handler checks
        /// it.
        /// </summary>
        IViewerNotification vnNotification;

        /// <summary>
        /// Besides hosting the viewer, this is the Invoke target for later calls, so those calls
        /// throw if InitialiseUI has not run.
        /// </summary>
        System.Windows.Forms.Control cntrParentControl;
        AxViewerHostWrapper avhwControl;

        #endregion

        #region Constructors

        public InsightVideoViewer(VideoViewerWrapper wrapper)
        {
            vvwWrapper = wrapper;
            if (wrapper != null)
                ccwCamera = wrapper.GetConnection();
        }

        #endregion

        #region ICCTVVideoViewer

        public bool InitialiseUI(System.Windows.Forms.Control parentPanel, IViewerNotification notifier)
        {
            // Off the UI thread the method re-enters itself through Invoke and blocks until that
            // finishes, but the caller receives true whatever the marshalled call returned.
            if (parentPanel.InvokeRequired)
            {
                parentPanel.Invoke((System.Windows.Forms.MethodInvoker)delegate
                {
                    InitialiseUI(parentPanel, notifier);
                });
                return true;
            }

            this.cntrParentControl = parentPanel;
            this.vnNotification = notifier;

            // Passed by ref to Initialise; its contents are not examined afterwards.
            DvrVideoErrorWrap dverr = new DvrVideoErrorWrap();

            try
            {
                this.avhwControl = new AxViewerHostWrapper();

                // BeginInit and EndInit bracket the property setup, so OcxState is applied as the
                // ActiveX control is created.
                this.avhwControl.BeginInit();
                this.avhwControl.Enabled = true;
                this.avhwControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.avhwControl.Name = "avhwControl";
                this.avhwControl.OcxState = (System.Windows.Forms.AxHost.State)ResourceStrings.ActiveXOxcState;

                // Only an initial size; Dock Fill sizes the control to the parent once it is
                // added.
                this.avhwControl.Size = new System.Drawing.Size(192, 192);
                this.avhwControl.TabIndex = 0;

                parentPanel.Controls.Add(this.avhwControl);

                this.avhwControl.EndInit();

                ConnectionStyleWrap csw = new ConnectionStyleWrap();

                // The underlying host object is handed to the viewer wrapper, which renders into
                // it.
                ViewerHostWrapper xx = this.avhwControl.fetchThisObject();
                this.vvwWrapper.Initialise(xx, csw, ref dverr);

                // Handlers are attached only after Initialise succeeds, so a failure earlier in
                // the try leaves none attached. DestroyConnection removes these same five.
                this.avhwControl.Resize += OnViewerResize;
                this.avhwControl.NotifyPlaybackModeChange += OnPlaybackModeChange;
                this.avhwControl.NotifyReceivedFrame += OnReceivedFrame;
                this.avhwControl.OnClick += OnViewerClick;
                this.avhwControl.OnDoubleClick += OnViewerDoubleClick;
            }            
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, "Caught an exception initializing Insight Media Viewer");
                return false;
            }

            // Outside the try, but Resize discards its own exceptions.
            Resize();

            return true;
        }

        private void OnViewerResize(object o, EventArgs e)
        {
            Resize();
        }

        private void OnPlaybackModeChange(object o, EventArgs e)
        {
            if (this.vnNotification != null)
                this.vnNotification.NotifyPlaybackModeChange();
        }

        private void OnReceivedFrame(object o, _IViewerHostWrapperEvents_NotifyReceivedFrameEvent e)
        {
            if (this.vnNotification != null)
                this.vnNotification.NotifyReceivedFrame(e.frameTime);
        }

        private void OnViewerClick(object o, EventArgs e)
        {
            if (this.vnNotification != null)
                this.vnNotification.NotifyClick();
        }

        private void OnViewerDoubleClick(object o, EventArgs e)
        {
            if (this.vnNotification != null)
                this.vnNotification.NotifyDoubleClick();
        }

        /// <summary>
        /// Called once after initialisation and again on every resize of the hosted control; any
        /// exception from the wrapper is discarded.
        /// </summary>
        public void Resize()
        {
            try
            {
                if (vvwWrapper != null)
                    vvwWrapper.Resize();
            }
            catch { }
        }

        public void GotoPlaybackTime(DateTime time, bool startPlayback)
        {
            if (vvwWrapper == null)
                return;

            // Invoke is synchronous, so this call blocks until the wrapper has finished on the UI
            // thread.
            this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
            {
                try
                {
                    vvwWrapper.GotoPlaybackTime(time, startPlayback);
                }
                catch { }
            });
        }

        public void SendPlaybackCommand(InterfaceTypes.PlaybackCommand command)
        {
            if (vvwWrapper == null)
                return;

            this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
            {
                try
                {
                    vvwWrapper.SendPlaybackCommand(COMConverter.ConvertPlaybackCommand(command));
                }
                catch { }
            });
        }

        /// <summary>
        /// Returns Play when there is no wrapper, and also when the query throws, because active
        /// keeps its default.
        /// </summary>
        public InterfaceTypes.PlaybackCommand GetPlaybackMode()
        {
            if (vvwWrapper == null)
                return InterfaceTypes.PlaybackCommand.Play;

            InterfaceTypes.PlaybackCommand active = InterfaceTypes.PlaybackCommand.Play;
            // The delegate writes the captured local; Invoke completes before the return, so the
            // value is set by then.
            this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
            {
                try
                {
                    active = COMConverter.ConvertPlaybackCommand(vvwWrapper.GetActivePlaybackMode());
                }
                catch { }
            });

            return active;
        }

        public void SendLiveCommand()
        {
            if (vvwWrapper == null)
                return;

            this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
            {
                try
                {
                    // Live mode goes through the playback command channel using the wrapper's live
                    // constant directly, without COMConverter.
                    vvwWrapper.SendPlaybackCommand(PlaybackCommandWrap.PLAYBACKCOMMAND_LIVE);
                }
                catch { }
            });
        }

        /// <summary>
        /// The attribute lets the catch below handle corrupted-state exceptions, such as access
        /// violations, thrown by the native viewer during teardown.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void DestroyConnection()
        {
            
            // If the parent is null, InitialiseUI never ran, so avhwControl is also null and the
            // method does nothing.
            if (this.cntrParentControl != null && this.cntrParentControl.InvokeRequired)
            {
                this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
                {
                    DestroyConnection();
                });
                return;
            }
            

            if (this.avhwControl != null)
            {
                if (this.vvwWrapper != null)
                    try
                    {
                        vvwWrapper.DestroyViewer();
                    }
                    catch
                    {
                    }

                this.avhwControl.Resize -= OnViewerResize;
                this.avhwControl.NotifyPlaybackModeChange -= OnPlaybackModeChange;
                this.avhwControl.NotifyReceivedFrame -= OnReceivedFrame;
                this.avhwControl.OnClick -= OnViewerClick;
                this.avhwControl.OnDoubleClick -= OnViewerDoubleClick;

                this.avhwControl.Dispose();
            }
        }

        #endregion

        #region IDeviceConnection

        /// <summary>
        /// Runs the connect on the UI thread; exceptions are not caught, and the error value filled
        /// by the call is discarded.
        /// </summary>
        public bool Connect(bool wait)
        {
            if (ccwCamera == null)
                return false;

            bool result = false;

            DvrVideoErrorWrap res = new DvrVideoErrorWrap();
            this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
            {
                result = ccwCamera.Connect(wait, ref res);
            });

            return result;
        }

        /// <summary>
        /// Queried on the UI thread; returns false without a camera connection.
        /// </summary>
        public bool IsConnected()
        {
            if (ccwCamera == null)
                return false;

            bool result = false;

            this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
            {
                result = ccwCamera.IsConnected();
            });

            return result;
        }

        #endregion

        #region ICCTVPtzControl

        /// <summary>
        /// The command is converted to the wrapper's type and the argument is passed through
        /// unchanged; exceptions propagate to the caller.
        /// </summary>
        public void SendPtzCommand(InterfaceTypes.PtzCommand command, int argument)
        {
            if (ccwCamera == null)
                return;

            this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
            {
                ccwCamera.SendPtzCommand(COMConverter.ConvertPtzCommand(command), argument);
            });
        }

        /// <summary>
        /// The preset number is passed through as given, on the UI thread.
        /// </summary>
        public void GotoPtzPreset(int preset)
        {
            if (ccwCamera == null)
                return;

            this.cntrParentControl.Invoke((System.Windows.Forms.MethodInvoker)delegate
            {
                ccwCamera.GotoPtzPreset(preset);
            });
        }

        #endregion
    }
}
