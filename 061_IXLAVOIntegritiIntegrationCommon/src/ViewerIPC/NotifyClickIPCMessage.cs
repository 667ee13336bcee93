/*
 * Reports a click on a viewer, carrying the Windows Forms mouse button value alongside the
 * inherited viewer id.
 */
using IXLAVO.ORM;
using System;
using System.Windows.Forms;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    public class NotifyClickIPCMessage : NotificationIPCMessage
    {
        private MouseButtons mouseButton;

        public NotifyClickIPCMessage()
        {
        }

        public MouseButtons MouseButton { get => mouseButton; set => mouseButton = value; }

        public override RequestType Type => RequestType.NotifyClick;
    }
}
