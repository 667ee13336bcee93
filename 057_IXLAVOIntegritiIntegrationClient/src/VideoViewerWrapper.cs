/*
 * Shows a device's video in a viewer hosted in a separate viewer process and passes that viewer's
 * events back to the control that embeds it. VideoViewerWrapper builds the create and initialize
 * messages for a CCTV viewer through its base-class overrides. It subscribes to the IPC channel of
 * its target process when constructed and unsubscribes in DestroyViewer. Incoming notifications
 * carrying its viewer id are handed to a ViewerNotification, which forwards each one to an
 * ICCTVViewerControl. PTZ commands take their speeds from the device, its parent or a default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.LegacyData;

namespace IXLAVO.Integriti.Integration.Client
{
    public class VideoViewerWrapper : ViewerWrapperBase
    {
        private const string VideoViewerIPCMessagePrefix = nameof(VideoViewerWrapper);

        private Guid m_layoutId;

        private ViewerNotification m_notifier;


        public VideoViewerWrapper(IntegratedDeviceEndpoint device, Control parentPanel, ViewerNotification notifier, ProcessorType targetProcessorType) :
            base(parentPanel, targetProcessorType)
        {
            // IntegrationManager.Instance must be set before any wrapper is built. No handler is
            // attached when the 64-bit IPC is requested on a system without a 64-bit process,
            // because RetrieveViewerIPC then returns null.
            if (IntegrationManager.Instance.ViewerManager.RetrieveViewerIPC(targetProcessorType) != null)
            {
                IntegrationManager.Instance.ViewerManager.RetrieveViewerIPC(targetProcessorType).MessageReceived += ViewerIpc_MessageReceived;
            }

            m_device = device;
            this.CameraInfo = device.ConvertDeviceInfo();
            // The device's PluginGuid serves as the layout id sent in both the create and the
            // initialize messages.
            this.m_layoutId = m_device.PluginGuid;
            this.m_notifier = notifier;
        }

        protected override CreateViewerIPCMessage CreateCreateViewerIPCMessage(IntPtr parentHandle)
        {
            var message = new CreateViewerIPCMessage(this.CameraInfo, this.m_layoutId, parentHandle, this.m_targetProcessorType);
            message.Message = VideoViewerIPCMessagePrefix;
            message.ViewerType = IntegrationViewerType.CCTV;

            return message;
        }

        protected override InitializeViewerIPCMessage CreateInitializeViewerIPCMessage(IntPtr parentHandle)
        {
            var message = new InitializeViewerIPCMessage(this.CameraInfo, this.m_layoutId, parentHandle, this.m_targetProcessorType);
            // The viewer id lets notifications coming back from the viewer process be matched to
            // this wrapper in ViewerIpc_MessageReceived.
            message.ViewerId = this.m_viewerId;
            message.ViewerType = IntegrationViewerType.CCTV;

            return message;
        }


        private void ViewerIpc_MessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            // The handler receives whatever the channel raises. It drops, in this order, anything
            // that is not a notification, every message when there is no notifier, and
            // notifications for another viewer id.
            var msg = e.Message as NotificationIPCMessage;
            if (msg == null) { return; }

            if (this.m_notifier == null) { return; }

            if (msg.ViewerId != m_viewerId) { return; }

            // Frame notifications are checked before the switch and end the handler once passed
            // on.
            var receivedFrame = msg as NotifyReceivedFrameIPCMessage;
            if (receivedFrame != null)
            {
                if (m_notifier != null)
                {
                    m_notifier?.OnReceivedFrame(receivedFrame.FrameTime);
                }

                return;
            }

            // Notification types not listed here are ignored.
            switch (msg)
            {
                case NotifyPlaybackChangeIPCMessage notifyPlaybackChange:
                    m_notifier.OnPlaybackChange();
                    break;

                case NotifyClickIPCMessage notifyClick:
                    m_notifier.OnClick(notifyClick.MouseButton);
                    break;

                case NotifyDoubleClickIPCMessage notifyDoubleClick:
                    m_notifier.OnDoubleClick();
                    break;

                case NotifyDroppedItemIPCMessage notifyDroppedItem:
                    // The handle of the window the items were dropped on arrives as an integer and
                    // is rebuilt as an IntPtr.
                    m_notifier?.OnItemDropped(notifyDroppedItem.DroppedItems, new IntPtr(notifyDroppedItem.DroppedWindowHandleInt));
                    break;

                case NotifyMouseEnterIPCMessage notifyMouseEnter:
                    m_notifier.OnMouseEnter();
                    break;

                case NotifyMouseLeaveIPCMessage notifyMouseLeave:
                    m_notifier.OnMouseLeave();
                    break;

                case NotifyMouseWheelIPCMessage notifyMouseWheel:
                    // The pointer position arrives as separate X and Y values and is combined into
                    // a Point.
                    m_notifier.OnMouseWheel(notifyMouseWheel.Delta, new System.Drawing.Point(notifyMouseWheel.MousePosX, notifyMouseWheel.MousePosY));
                    break;
            }
        }

        public void SendPtzCommand(PtzCommand command, bool startMovement)
        {
            // Each speed is the device's own value unless that value is zero and the device has a
            // parent, in which case the parent's value is used; a speed that is still zero becomes
            // 100. For example, pan 0 on a device whose parent has 40 gives 40, and pan 0 with a
            // parent at 0, or with no parent, gives 100.
            var panSpeed = m_device.Parent != null && m_device.DefaultPanSpeed == 0 ? m_device.Parent.DefaultPanSpeed : m_device.DefaultPanSpeed;
            var tiltSpeed = m_device.Parent != null && m_device.DefaultTiltSpeed == 0 ? m_device.Parent.DefaultTiltSpeed : m_device.DefaultTiltSpeed;
            var zoomSpeed = m_device.Parent != null && m_device.DefaultZoomSpeed == 0 ? m_device.Parent.DefaultZoomSpeed : m_device.DefaultZoomSpeed;

            if (panSpeed == 0) panSpeed = 100;
            if (tiltSpeed == 0) tiltSpeed = 100;
            if (zoomSpeed == 0) zoomSpeed = 100;

            this.SendPtzCommand(command, startMovement, panSpeed, tiltSpeed, zoomSpeed);
        }

        public override void DestroyViewer()
        {
            base.DestroyViewer();

            // Removes the handler added in the constructor, so the channel stops calling this
            // wrapper once it is destroyed. The same null case applies as at subscription.
            if (IntegrationManager.Instance.ViewerManager.RetrieveViewerIPC(m_targetProcessorType) != null)
            {
                IntegrationManager.Instance.ViewerManager.RetrieveViewerIPC(m_targetProcessorType).MessageReceived -= ViewerIpc_MessageReceived;
            }
        }
    }

    /// <summary>
    /// Passes the notifications of an embedded video viewer on to the viewer control that shows it.
    /// </summary>
    public class ViewerNotification
    {
        private readonly ICCTVViewerControl m_control;

        public ViewerNotification(ICCTVViewerControl control)
        {
            m_control = control;
        }

        public void OnReceivedFrame(DateTime frameTime) => m_control.NotifyFrameReceived(frameTime);

        // The notification carries no mode, so the control is given the one the viewer now reports.
        public void OnPlaybackChange() => m_control.NotifyPlaybackModeChange(m_control.GetCurrentPlaybackCommand());

        public void OnClick(MouseButtons button) => m_control.OnClick(button);

        // The viewer control takes no double-click.
        public void OnDoubleClick() { }

        public void OnItemDropped(List<IXLAVO.ORM.TypedIdentifier> items, IntPtr windowHandle) => m_control.NotifyDroppedItem(items, windowHandle);

        public void OnMouseEnter() => m_control.OnMouseEnter();

        public void OnMouseLeave() => m_control.OnMouseLeave();

        public void OnMouseWheel(int delta, System.Drawing.Point position) => m_control.OnMouseWheel(delta, position);
    }
}
