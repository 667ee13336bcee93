using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The integration server's queue of device states waiting to be saved (PluginHost reads a
    /// pending state before the stored one and queues it again after each change; the plug-ins'
    /// Api saves through it as a WriteBehindCache). A state already pending is changed in place,
    /// so it is queued only once.
    /// </summary>
    public class StateUpdateTransaction : WriteBehindCache
    {
        public StateUpdateTransaction(DatabaseManager serverConnection) : base(serverConnection)
        {
        }

        public void Update(DBObject state)
        {
            if (TryGetPending(state.GetIdentity(), out DBObject pending) && ReferenceEquals(pending, state))
                return;
            Enqueue(state);
        }
    }

    public partial class IntegrationServerContext
    {
        /// <summary>The device states waiting to be saved (PluginHost, the plug-ins' Api).</summary>
        public StateUpdateTransaction StateUpdates { get; set; }
    }
}
