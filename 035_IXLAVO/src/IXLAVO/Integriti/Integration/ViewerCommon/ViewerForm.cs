using System;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    /// <summary>
    /// Base of every viewer window in the viewer process: a borderless form created inside the
    /// client's window, with a status label, and the notifications a plugin viewer raises passed
    /// to the client over IPC.
    /// </summary>
    public abstract class ViewerForm : Form, IViewerNotification
    {
        protected int m_viewerId;
        protected Label m_statusText;
        protected IViewerNotification m_viewerNotification;
        private IntPtr m_parentWindowHandle;
        private DateTimeOffset m_mouseDownTime;

        protected ViewerForm(int viewerId, IntPtr parentWindowHandle)
        {
            m_viewerId = viewerId;
            m_parentWindowHandle = parentWindowHandle;
            m_viewerNotification = this;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            m_statusText = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(m_statusText);
            MouseDown += (s, e) => m_mouseDownTime = DateTimeOffset.Now;
            MouseMove += (s, e) => HandleMouseMove(m_mouseDownTime);
        }

        /// <summary>
        /// The object the plugin created for this viewer (video viewer, scanner connection ...).
        /// </summary>
        public object ViewerInterface { get; protected set; }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                if (m_parentWindowHandle != IntPtr.Zero)
                {
                    // WS_CHILD inside the client's panel.
                    cp.Style |= 0x40000000;
                    cp.Parent = m_parentWindowHandle;
                }

                return cp;
            }
        }

        public virtual void Initialize(Guid pluginId, DeviceInfo cameraInfo)
        {
        }

        public virtual void HandleMouseMove(DateTimeOffset mouseDownTime)
        {
        }

        protected abstract void DestroyViewer();

        public void Destroy()
        {
            Execute(vf =>
            {
                DestroyViewer();
                Close();
            });
        }

        /// <summary>
        /// Runs the action on the thread that owns this form.
        /// </summary>
        public void Execute(Action<ViewerForm> action)
        {
            if (InvokeRequired)
            {
                Invoke(action, this);
            }
            else
            {
                action(this);
            }
        }

        protected void UpdateStatusText(string text)
        {
            m_statusText.Text = text ?? string.Empty;
            if (text != null)
            {
                m_statusText.BringToFront();
            }
        }

        void IViewerNotification.NotifyReceivedFrame(DateTime frameTime)
        {
            ViewerServer.Instance.BroadcastMessage(new NotifyReceivedFrameIPCMessage { ViewerId = m_viewerId, FrameTime = frameTime });
        }

        void IViewerNotification.NotifyPlaybackModeChange()
        {
            ViewerServer.Instance.BroadcastMessage(new NotifyPlaybackChangeIPCMessage { ViewerId = m_viewerId });
        }

        void IViewerNotification.NotifyClick()
        {
            ViewerServer.Instance.BroadcastMessage(new NotifyClickIPCMessage { ViewerId = m_viewerId, MouseButton = MouseButtons });
        }

        void IViewerNotification.NotifyDoubleClick()
        {
            ViewerServer.Instance.BroadcastMessage(new NotifyDoubleClickIPCMessage { ViewerId = m_viewerId });
        }
    }
}
