/*
 * Wraps an asynchronous list server as a data-controller proxy. The second constructor also
 * records the synchronous IListServer in BaseListServer, which the first constructor leaves null.
 */
using DevExpress.Data;
using DevExpress.Data.Async;
using DevExpress.Data.Async.Helpers;

namespace App.Grid
{
    public class ListServerProxy : AsyncListServer2DatacontrollerProxy
    {
        public ListServerProxy(IAsyncListServer asyncListServer)
            : base(asyncListServer)
        {
        }

        public ListServerProxy(AsyncListSource asyncListSource, IListServer listServer)
            : base(asyncListSource)
        {
            BaseListServer = listServer;
        }

        public IListServer BaseListServer { get; private set; }
    }
}
