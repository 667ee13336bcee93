/*
 * Message types exchanged by the RPC protocol. Every message derives from NetObject, gets a fresh
 * Guid when constructed, and is dispatched by Accept calling the matching method on an
 * IMessageHandler, so receiving code can handle a message without checking its type. All are
 * marked Serializable, so their fields, including the ID, travel with them.
 */
using App.Networking;
using System;

using System.Timers;

namespace IXLAVO.RPC.Protocol {
    [Serializable]
    public abstract class NetObject {

        /// <summary>
        /// This is assigned once in the constructor and exposed read-only. Every derived
        /// constructor reaches the base constructor, so every message has an ID.
        /// </summary>
        protected Guid m_ID;

        public NetObject() {
            m_ID = Guid.NewGuid();
        }

        /// <summary>
        /// Each subclass picks the handler method for its own type; being internal, only this
        /// assembly can dispatch a message.
        /// </summary>
        abstract internal void Accept(IMessageHandler handler);

        public Guid ID {
            get { return m_ID; }
        }

        public override string ToString() {
            return this.GetType().Name;
        }

    }

    [Serializable]
    public class NetConnectionKeepalive : NetObject {
        public NetConnectionKeepalive() : base() { }

        internal override void Accept(IMessageHandler handler) {
            // does not do anything
        }
    }

    [Serializable]
    public class NetDefaultHandlerRequest : NetObject {
        /// <summary>
        /// Chains to the two-argument constructor with null create parameters, so CreateParams may
        /// be null.
        /// </summary>
        public NetDefaultHandlerRequest(string strInterfaceName)
            : this(strInterfaceName, null) {
            m_strInterfaceName = strInterfaceName;
        }

        public NetDefaultHandlerRequest(string strInterfaceName, object[] oCreateParams)
            : base() {
            m_strInterfaceName = strInterfaceName;
            m_oCreateParams = oCreateParams;
        }

        private string m_strInterfaceName;
        private object[] m_oCreateParams;

        public string InterfaceTypeName {
            get { return m_strInterfaceName; }
            set { m_strInterfaceName = value; }
        }

        public object[] CreateParams {
            get { return m_oCreateParams; }
            set { m_oCreateParams = value; }
        }

        internal override void Accept(IMessageHandler handler) {
            // client-only message
            handler.HandleDefaultHandlerRequest(this);
        }
    }

    [Serializable]
    public class NetReleaseSharedObject : NetObject {

        private Guid m_instanceHandle;

        public NetReleaseSharedObject(Guid instanceHandle)
            : base() {
            m_instanceHandle = instanceHandle;
        }

        public Guid InstanceHandle {
            get { return m_instanceHandle; }
            set { m_instanceHandle = value; }
        }

        internal override void Accept(IMessageHandler handler) {
            // server-only message
            handler.HandleReleaseSharedObject(this);
        }
    }


    [Serializable]
    public abstract class NetReflectEventBase : NetObject {
        /// <summary>
        /// Pairs an instance Guid with an event name for the raise and subscribe messages; the
        /// implicit base() call still assigns a new message ID.
        /// </summary>
        public NetReflectEventBase(Guid instanceId, string strEventName) {
            m_instanceId = instanceId;
            m_strEventName = strEventName;
        }

        private Guid m_instanceId;
        private String m_strEventName;

        public Guid InstanceId {
            get { return m_instanceId; }
            set { m_instanceId = value; }
        }

        public string EventName {
            get { return m_strEventName; }
            set { m_strEventName = value; }
        }

        /// <summary>
        /// Appends the event name, for example "NetEventSubscribe - Changed".
        /// </summary>
        public override string ToString() {
            return GetType().Name + " - " + m_strEventName;
        }
    }

    [Serializable]
    public class NetEventRaise : NetReflectEventBase {
        public NetEventRaise(Guid instanceId, string strEventName, Object[] rgArgs)
            : base(instanceId, strEventName) {
            m_args = rgArgs;
        }

        private Object[] m_args;

        public Object[] Args {
            get { return m_args; }
        }

        internal override void Accept(IMessageHandler handler) {
            handler.HandleEventRaise(this);
        }

        public override String ToString() {
            // Only the second argument is shown, and only when there are at least two. For
            // example, args {s, e} print e's text, while null or a single argument prints
            // args[null], and a null second argument prints empty brackets.
            if (m_args == null || m_args.Length < 2)
                return "[EventRaise]: " + this.EventName + " - args[null]";
            else
                return "[EventRaise]: " + this.EventName + " - args[" + m_args[1]?.ToString() + "]";
        }
    }

    [Serializable]
    public class NetEventSubscribe : NetReflectEventBase {
        public NetEventSubscribe(Guid instanceId, string strEventName)
            : base(instanceId, strEventName) {
        }

        internal override void Accept(IMessageHandler handler) {
            handler.HandleEventSubscribe(this);
        }
    }
}
