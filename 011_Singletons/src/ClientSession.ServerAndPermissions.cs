using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public partial class ClientSession
    {
        /// <summary>
        /// The server instance this client is connected through: the Server of the ClientConnection
        /// record that carries this session's ClientConnectionId (null when none is found).
        /// </summary>
        public ServerInstance CurrentServer
        {
            get { return DataServices.GetObjectById<ClientConnection>(ClientConnectionId)?.Server; }
        }
    }

    public partial class OperatorPermissions
    {
        /// <summary>
        /// Whether Unibus modules and nodes may be listed for this operator: true when the
        /// operator type may view Unibus modules (no summary yet means no restriction).
        /// </summary>
        public bool UnibusEnabled
        {
            get { return TypePermissionsSummary == null || TypePermissionsSummary.ForType(typeof(UnibusModule)).View; }
        }
    }
}
