/*
 * Plain holders describing a histogram query: a time range, number of bins, source table, grouping
 * column and grouping items, plus a wrapper for a result DataTable. No member runs a query, and
 * every property only stores what it is given.
 */
namespace App.Maintenance
{
    /// <summary>
    /// Wraps a DataTable reference so it can be passed around and filled later; Table stays null
    /// until assigned.
    /// </summary>
    public sealed class TableHolder
    {
        public System.Data.DataTable Table = null;
    }

    public sealed class HistogramQuery
    {
        /// <summary>
        /// Both bounds start at DateTime.MinValue and BinCount at 0 until a caller sets them.
        /// </summary>
        private System.DateTime start = System.DateTime.MinValue;

        private System.DateTime end = System.DateTime.MinValue;

        private int binCount = 0;

        private string tableName;

        public System.DateTime Start
        {
            get
            {
                return this.start;
            }

            set
            {
                this.start = value;
            }
        }

        public System.DateTime End
        {
            get
            {
                return this.end;
            }

            set
            {
                this.end = value;
            }
        }

        public int BinCount
        {
            get
            {
                return this.binCount;
            }

            set
            {
                this.binCount = value;
            }
        }

        public string TableName
        {
            get
            {
                return this.tableName;
            }

            set
            {
                this.tableName = value;
            }
        }

        private string groupBy;

        public string GroupBy
        {
            get
            {
                return this.groupBy;
            }

            set
            {
                this.groupBy = value;
            }
        }

        public sealed class GroupByItem
        {
            public GroupByItem(string column, string test)
            {
                // Turns a column name into an event name, so "DoorColumn" becomes "EventDoor", the
                // same prefix BuildHistogram strips when naming series. Replace removes every
                // "Column" occurrence, not only a trailing one.
                this.Name = "Event" + column.Replace("Column", "");
                this.Test = test;
            }

            private string name;

            public string Name
            {
                get
                {
                    return this.name;
                }

                private set
                {
                    this.name = value;
                }
            }

            private string test;

            public string Test
            {
                get
                {
                    return this.test;
                }

                private set
                {
                    this.test = value;
                }
            }
        }

        /// <summary>
        /// Null until assigned, so readers must check it before iterating.
        /// </summary>
        private System.Collections.Generic.List<HistogramQuery.GroupByItem>
            groupByItems = null;

        public System.Collections.Generic.List<HistogramQuery.GroupByItem>
            GroupByItems
        {
            get
            {
                return this.groupByItems;
            }

            set
            {
                this.groupByItems = value;
            }
        }
    }
}
