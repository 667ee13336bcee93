/*
 * Event data that hands one ClientControlMessage, fixed at construction, to event handlers through
 * the read-only Message property.
 */
using System;
using IXLAVO.Integriti.DbObjects.Messages;

namespace ActionCommands
{
    public class ControlMessageEventArgs : EventArgs
    {
        private readonly ClientControlMessage m_message;

        public ControlMessageEventArgs(ClientControlMessage message)
        {
            m_message = message;
        }

        public ClientControlMessage Message
        {
            get { return m_message; }
        }
    }
}
