/*
 * Builds a tree of diff results. A collection holds child DiffResult entries, and when asked for
 * data items it nests all of its children's items under one item that carries its own ItemName,
 * placed after whatever the base class supplies.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using IntegritiDiff;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using MoreLinq;
using System.Collections.Concurrent;
using IntegritiDiff.DataSource;

namespace App.Differencing
{
    public sealed class DiffCollection : DiffResult
    {

        /// <summary>
        /// Initialised here so Entries and AddEntry work straight after construction.
        /// </summary>
        private List<DiffResult> entries = new List<DiffResult>();
        public DiffCollection(string name) : base(name)
        {
        }

        public List<DiffResult> Entries
        {
            get
            {
                return entries;
            }
            private set
            {
                entries = value;
            }
        }

        public void AddEntry(DiffResult entry)
        {
            Entries.Add(entry);
        }

        /// <summary>
        /// Children are flattened into one list first. For example, two entries yielding three and
        /// two items give a single added item holding five.
        /// </summary>
        public override List<SourecDataItem> GetDataItems()
        {
            List<SourecDataItem> list = base.GetDataItems();
            List<SourecDataItem> list2 = new List<SourecDataItem>();
            foreach (DiffResult current in Entries)
            {
                list2.AddRange(current.GetDataItems());
            }
            list.Add(new SourecDataItem(ItemName, list2));
            return list;
        }
    }
}
