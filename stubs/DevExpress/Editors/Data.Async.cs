// Stand-in for the DevExpress library (DevExpress.Data.Async): a list server run through a command
// queue, and the proxy that shows such a server as a plain server-mode list. The real queue runs its
// commands on a worker thread; this one runs each command at once on the calling thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using DevExpress.Data.Async.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;

namespace DevExpress.Data.Async
{
    /// <summary>A list server whose work goes through a command queue.</summary>
    public interface IAsyncListServer
    {
        CommandQueue Queue { get; }
        PropertyDescriptorCollection GetItemProperties();
    }

    /// <summary>
    /// Gets its list server, the server's type information and its columns from its owner's
    /// handlers, and hands them to the queue it makes on first use.
    /// </summary>
    public abstract class AsyncListServerCore : IAsyncListServer, IDisposable
    {
        private readonly SynchronizationContext context;
        private CommandQueue queue;

        protected AsyncListServerCore(SynchronizationContext context)
        {
            this.context = context;
        }

        public event EventHandler<ListServerGetOrFreeEventArgs> ListServerGet;
        public event EventHandler<ListServerGetOrFreeEventArgs> ListServerFree;
        public event EventHandler<GetTypeInfoEventArgs> GetTypeInfo;
        public event EventHandler<GetPropertyDescriptorsEventArgs> GetPropertyDescriptors;
        public event EventHandler<GetWorkerThreadRowInfoEventArgs> GetWorkerThreadRowInfo;

        public CommandQueue Queue => queue ?? (queue = CreateCommandQueue(context, state => { },
            (s, e) => ListServerGet?.Invoke(this, e), (s, e) => ListServerFree?.Invoke(this, e),
            (s, e) => GetTypeInfo?.Invoke(this, e), (s, e) => GetWorkerThreadRowInfo?.Invoke(this, e)));

        protected virtual CommandQueue CreateCommandQueue(SynchronizationContext context, SendOrPostCallback somethingInTheOutputQueueCallback,
            EventHandler<ListServerGetOrFreeEventArgs> listServerGet, EventHandler<ListServerGetOrFreeEventArgs> listServerFree,
            EventHandler<GetTypeInfoEventArgs> getTypeInfo, EventHandler<GetWorkerThreadRowInfoEventArgs> getWorkerThreadRowInfo)
        {
            return new CommandQueue(context, somethingInTheOutputQueueCallback, listServerGet, listServerFree, getTypeInfo, getWorkerThreadRowInfo);
        }

        public PropertyDescriptorCollection GetItemProperties()
        {
            var e = new GetPropertyDescriptorsEventArgs { TypeInfo = Queue.TypeInfo };
            GetPropertyDescriptors?.Invoke(this, e);
            return e.PropertyDescriptors;
        }

        public void Dispose()
        {
            queue?.Dispose();
            queue = null;
        }
    }
}

namespace DevExpress.Data.Async.Helpers
{
    public class GetTypeInfoEventArgs : EventArgs
    {
        public object ListServerSource { get; set; }
        public object TypeInfo { get; set; }
    }

    public class GetPropertyDescriptorsEventArgs : EventArgs
    {
        public object TypeInfo { get; set; }
        public PropertyDescriptorCollection PropertyDescriptors { get; set; }
    }

    public class GetWorkerThreadRowInfoEventArgs : EventArgs
    {
        public object TypeInfo { get; set; }
        public object WorkerThreadRow { get; set; }
        public object RowInfo { get; set; }
    }

    public abstract class Command
    {
        public abstract void Accept(CommandQueue queue);
    }

    /// <summary>Reloads the list server.</summary>
    public class CommandRefresh : Command
    {
        public override void Accept(CommandQueue queue) => queue.Visit(this);
    }

    /// <summary>
    /// Runs commands against the list server that its owner hands out, and tells the owner after
    /// each one that its output is ready.
    /// </summary>
    public class CommandQueue : IDisposable
    {
        private readonly SynchronizationContext context;
        private readonly SendOrPostCallback outputReady;
        private readonly EventHandler<ListServerGetOrFreeEventArgs> listServerGet;
        private readonly EventHandler<ListServerGetOrFreeEventArgs> listServerFree;
        private readonly EventHandler<GetTypeInfoEventArgs> getTypeInfo;
        private object listServerSource;
        private object typeInfo;

        public CommandQueue(SynchronizationContext context, SendOrPostCallback somethingInTheOutputQueueCallback,
            EventHandler<ListServerGetOrFreeEventArgs> listServerGet, EventHandler<ListServerGetOrFreeEventArgs> listServerFree,
            EventHandler<GetTypeInfoEventArgs> getTypeInfo, EventHandler<GetWorkerThreadRowInfoEventArgs> getWorkerThreadRowInfo)
        {
            this.context = context;
            outputReady = somethingInTheOutputQueueCallback;
            this.listServerGet = listServerGet;
            this.listServerFree = listServerFree;
            this.getTypeInfo = getTypeInfo;
        }

        public IListServer ListServer
        {
            get
            {
                if (listServerSource == null)
                {
                    var e = new ListServerGetOrFreeEventArgs();
                    listServerGet?.Invoke(this, e);
                    listServerSource = e.ListServerSource;
                }
                return listServerSource as IListServer;
            }
        }

        public object TypeInfo
        {
            get
            {
                if (typeInfo == null)
                {
                    var e = new GetTypeInfoEventArgs { ListServerSource = ListServer };
                    getTypeInfo?.Invoke(this, e);
                    typeInfo = e.TypeInfo;
                }
                return typeInfo;
            }
        }

        public void Execute(Command command)
        {
            command.Accept(this);
            if (context != null) context.Post(outputReady, command);
            else outputReady?.Invoke(command);
        }

        protected internal virtual void Visit(CommandRefresh result)
        {
            ListServer?.Refresh();
        }

        public void Dispose()
        {
            if (listServerSource == null) return;
            listServerFree?.Invoke(this, new ListServerGetOrFreeEventArgs { ListServerSource = listServerSource });
            listServerSource = null;
        }
    }

    /// <summary>Shows an async list server as a server-mode list: each call goes to its list server.</summary>
    public class AsyncListServer2DatacontrollerProxy : IListServer
    {
        private readonly IAsyncListServer server;

        public AsyncListServer2DatacontrollerProxy(IAsyncListServer server)
        {
            this.server = server;
        }

        private IListServer List => server.Queue.ListServer;

        public event EventHandler<ServerModeExceptionThrownEventArgs> ExceptionThrown { add => List.ExceptionThrown += value; remove => List.ExceptionThrown -= value; }
        public event EventHandler<ServerModeInconsistencyDetectedEventArgs> InconsistencyDetected { add => List.InconsistencyDetected += value; remove => List.InconsistencyDetected -= value; }
        public void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount, ICollection<ServerModeSummaryDescriptor> groupSummaryInfo, ICollection<ServerModeSummaryDescriptor> totalSummaryInfo)
            => List.Apply(filterCriteria, sortInfo, groupCount, groupSummaryInfo, totalSummaryInfo);
        public int FindIncremental(CriteriaOperator expression, string value, int startIndex, bool searchUp, bool ignoreStartRow, bool allowLoop)
            => List.FindIncremental(expression, value, startIndex, searchUp, ignoreStartRow, allowLoop);
        public object[] GetUniqueColumnValues(CriteriaOperator expression, int maxCount, CriteriaOperator filterExpression, bool ignoreAppliedFilter)
            => List.GetUniqueColumnValues(expression, maxCount, filterExpression, ignoreAppliedFilter);
        public int LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp) => List.LocateByValue(expression, value, startIndex, searchUp);
        public int LocateByExpression(CriteriaOperator expression, int startIndex, bool searchUp) => List.LocateByExpression(expression, startIndex, searchUp);
        public List<ListSourceGroupInfo> GetGroupInfo(ListSourceGroupInfo parentGroup) => List.GetGroupInfo(parentGroup);
        public List<object> GetTotalSummary() => List.GetTotalSummary();
        public int GetRowIndexByKey(object key) => List.GetRowIndexByKey(key);
        public object GetRowKey(int index) => List.GetRowKey(index);
        public void Refresh() => server.Queue.Execute(new CommandRefresh());
        public bool PrefetchRows(ListSourceGroupInfo[] groupsToPrefetch, CancellationToken cancellationToken) => List.PrefetchRows(groupsToPrefetch, cancellationToken);

        public object this[int index] { get => List[index]; set => List[index] = value; }
        public int Count => List.Count;
        public bool IsReadOnly => List.IsReadOnly;
        public bool IsFixedSize => List.IsFixedSize;
        public object SyncRoot => List.SyncRoot;
        public bool IsSynchronized => List.IsSynchronized;
        public int Add(object value) => List.Add(value);
        public void Clear() => List.Clear();
        public bool Contains(object value) => List.Contains(value);
        public int IndexOf(object value) => List.IndexOf(value);
        public void Insert(int index, object value) => List.Insert(index, value);
        public void Remove(object value) => List.Remove(value);
        public void RemoveAt(int index) => List.RemoveAt(index);
        public void CopyTo(Array array, int index) => List.CopyTo(array, index);
        public IEnumerator GetEnumerator() => List.GetEnumerator();
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) => server.GetItemProperties();
        public string GetListName(PropertyDescriptor[] listAccessors) => List.GetListName(listAccessors);
    }
}
