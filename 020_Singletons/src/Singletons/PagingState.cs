using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// One long-polled REST query (EntityController.QueryEntitiesLongPollAsync): a change notice for the
    /// queried type sets Handled, under the State lock, so the next pass queries again.
    /// </summary>
    internal sealed class PagingState
    {
        public PagedQueryRequest Request;

        public object State;

        public bool Handled;

        public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (e.Message is DataChangedMessage change && change.EntityType != null && Request.TypeInfo.Type.IsAssignableFrom(change.EntityType))
            {
                lock (State)
                {
                    Handled = true;
                }
            }
        }
    }
}
