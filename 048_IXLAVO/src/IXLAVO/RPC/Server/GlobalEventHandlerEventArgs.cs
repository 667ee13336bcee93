/*
 * Carries one event raised on a remote instance: its instance id, event name and arguments, all
 * fixed at construction.
 */
using System;
using System.Linq.Expressions;

namespace IXLAVO.RPC.Server
{
    public class GlobalEventHandlerEventArgs : EventArgs
    {
        private Guid _instanceId;
        private readonly string _strEventName;
        private readonly object[] _args;
        private string _instanceName;

        public GlobalEventHandlerEventArgs(Guid instanceId, string strEventName, object[] args)
        {
            _instanceId = instanceId;
            _strEventName = strEventName;
            _args = args;
        }

        public Guid InstanceId { get { return _instanceId; } }
        public string EventName { get { return _strEventName; } }
        public object[] Args { get { return _args; } }
        /// <summary>
        /// Left null by the constructor; only code in the same assembly can fill it in after the
        /// object is created.
        /// </summary>
        public string InstanceName
        {
            get
            {
                return _instanceName;
            }

            internal set
            {
                _instanceName = value;
            }
        }
    }
}
