/*
 * Exposes an IListServer to the grid as an asynchronous list source. The constructor stores the
 * server, builds a ListServerProxy over this source and wires the base class's ListServerGet,
 * GetTypeInfo and GetPropertyDescriptors events so that requests get the same server, its element
 * type and its item properties. GetList hands that proxy to binding consumers. The base class
 * calls CreateCommandQueue to get the nested queue, which is also kept in a field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Async;
using DevExpress.Data.Async.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;

namespace App.Grid
{
    public class AsyncListSource : AsyncListServerCore, IListSource
    {
        private readonly IListServer listServer;
        private ListServerCommandQueue commandQueue;
        private readonly IList list;

        public AsyncListSource(SynchronizationContext context, IListServer listServer)
            : base(context)
        {
            this.listServer = listServer;
            list = new ListServerProxy(this, listServer);

            // Every ListServerGet request receives the server passed to this constructor.
            ListServerGet += (sender, e) => e.ListServerSource = listServer;
            // TypeInfo becomes a tuple of the server's ElementType and its item property
            // descriptors; the cast throws InvalidCastException if the server does not derive from
            // ServerListBase.
            GetTypeInfo += (sender, e) => e.TypeInfo =
                new Tuple<Type, PropertyDescriptorCollection>(((ServerListBase)e.ListServerSource).ElementType, ListBindingHelper.GetListItemProperties(e.ListServerSource));
            // Reads Item2 of the tuple built by the GetTypeInfo handler, so it relies on TypeInfo
            // holding that tuple.
            GetPropertyDescriptors += (sender, e) => e.PropertyDescriptors = ((Tuple<Type, PropertyDescriptorCollection>)e.TypeInfo).Item2;
        }

        /// <summary>
        /// No handlers are wired and no proxy is built here, so GetList returns null and ListServer
        /// is null for a source made this way.
        /// </summary>
        public AsyncListSource(SynchronizationContext context)
            : base(context)
        {
        }

        public ServerListBase ListServer => (ServerListBase)listServer;

        /// <summary>
        /// Factory override called by the base class; the created queue is kept in commandQueue as
        /// well as returned.
        /// </summary>
        protected override CommandQueue CreateCommandQueue(SynchronizationContext context, SendOrPostCallback somethingInTheOutputQueueCallback,
            EventHandler<ListServerGetOrFreeEventArgs> listServerGet,
            EventHandler<ListServerGetOrFreeEventArgs> listServerFree, 
            EventHandler<GetTypeInfoEventArgs> getTypeInfo,
            EventHandler<GetWorkerThreadRowInfoEventArgs> getWorkerThreadRowInfo)
        {
            commandQueue = new ListServerCommandQueue(this, context, somethingInTheOutputQueueCallback, listServerGet, listServerFree, getTypeInfo, getWorkerThreadRowInfo);
            return commandQueue;
        }

        public bool ContainsListCollection => true;

        public IList GetList()
        {
            return list;
        }


        private class ListServerCommandQueue : CommandQueue
        {
            private readonly AsyncListSource listServer;

            public ListServerCommandQueue(AsyncListSource listServer, SynchronizationContext context,
                SendOrPostCallback somethingInTheOutputQueueCallback,
                EventHandler<ListServerGetOrFreeEventArgs> listServerGet,
                EventHandler<ListServerGetOrFreeEventArgs> listServerFree,
                EventHandler<GetTypeInfoEventArgs> getTypeInfo,
                EventHandler<GetWorkerThreadRowInfoEventArgs> getWorkerThreadRowInfo)
                : base(context, somethingInTheOutputQueueCallback, listServerGet, listServerFree, getTypeInfo, getWorkerThreadRowInfo)
            {
                this.listServer = listServer;
            }

            protected override void Visit(CommandRefresh result)
            {
                base.Visit(result);
            }
        }
    }
}
