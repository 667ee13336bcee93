// Stand-in for the DevExpress library (DevExpress.Data, DevExpress.Data.Helpers): the server-mode list
// interface that a data source implements for a grid (rows fetched on demand, sorted and filtered by the
// source), its descriptors and events, and a synchronous wrapper that shows such a list as a plain list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using DevExpress.Data.Filtering;

namespace DevExpress.Data
{
    public class ServerModeOrderDescriptor
    {
        public ServerModeOrderDescriptor(CriteriaOperator sortExpression, bool isDesc) { SortExpression = sortExpression; IsDesc = isDesc; }
        public CriteriaOperator SortExpression { get; }
        public bool IsDesc { get; }
    }
    public class ServerModeSummaryDescriptor
    {
        public ServerModeSummaryDescriptor(CriteriaOperator summaryExpression, Aggregate summaryType) { SummaryExpression = summaryExpression; SummaryType = summaryType; }
        public CriteriaOperator SummaryExpression { get; }
        public Aggregate SummaryType { get; }
    }
    public class ListSourceGroupInfo
    {
        public int Level { get; set; }
        public List<object> Summary { get; set; } = new List<object>();
    }
    public class ServerModeExceptionThrownEventArgs : EventArgs
    {
        public ServerModeExceptionThrownEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }
    public class ServerModeInconsistencyDetectedEventArgs : EventArgs
    {
        public ServerModeInconsistencyDetectedEventArgs(string message) { Message = message; }
        public string Message { get; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// What an async source shows for a row it has not fetched yet. This stand-in's grid fetches
    /// every row at once, so it shows none.
    /// </summary>
    public sealed class NotLoadedObject
    {
    }

    /// <summary>A list that sorts, filters, groups and sums on its own side (server mode).</summary>
    public interface IListServer : IList, ITypedList
    {
        event EventHandler<ServerModeExceptionThrownEventArgs> ExceptionThrown;
        event EventHandler<ServerModeInconsistencyDetectedEventArgs> InconsistencyDetected;
        void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount, ICollection<ServerModeSummaryDescriptor> groupSummaryInfo, ICollection<ServerModeSummaryDescriptor> totalSummaryInfo);
        int FindIncremental(CriteriaOperator expression, string value, int startIndex, bool searchUp, bool ignoreStartRow, bool allowLoop);
        object[] GetUniqueColumnValues(CriteriaOperator expression, int maxCount, CriteriaOperator filterExpression, bool ignoreAppliedFilter);
        int LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp);
        int LocateByExpression(CriteriaOperator expression, int startIndex, bool searchUp);
        List<ListSourceGroupInfo> GetGroupInfo(ListSourceGroupInfo parentGroup);
        List<object> GetTotalSummary();
        int GetRowIndexByKey(object key);
        object GetRowKey(int index);
        void Refresh();
        bool PrefetchRows(ListSourceGroupInfo[] groupsToPrefetch, CancellationToken cancellationToken);
    }
}

namespace DevExpress.Data.Helpers
{
    public class ListServerGetOrFreeEventArgs : EventArgs
    {
        public object ListServerSource { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>Shows a server-mode list as a plain list: reads go straight to the server.</summary>
    public class AsyncListWrapper : IList, ITypedList
    {
        public AsyncListWrapper(IListServer server) { Server = server; }
        public IListServer Server { get; }
        public bool IsValidState => Server != null;
        public object this[int index] { get => Server[index]; set => throw new NotSupportedException(); }
        public int Count => Server.Count;
        public bool IsReadOnly => true;
        public bool IsFixedSize => true;
        public object SyncRoot => Server.SyncRoot;
        public bool IsSynchronized => false;
        public int Add(object value) => throw new NotSupportedException();
        public void Clear() => throw new NotSupportedException();
        public bool Contains(object value) => Server.Contains(value);
        public int IndexOf(object value) => Server.IndexOf(value);
        public void Insert(int index, object value) => throw new NotSupportedException();
        public void Remove(object value) => throw new NotSupportedException();
        public void RemoveAt(int index) => throw new NotSupportedException();
        public void CopyTo(Array array, int index) => Server.CopyTo(array, index);
        public IEnumerator GetEnumerator() => Server.GetEnumerator();
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) => Server.GetItemProperties(listAccessors);
        public string GetListName(PropertyDescriptor[] listAccessors) => Server.GetListName(listAccessors);
    }
}
