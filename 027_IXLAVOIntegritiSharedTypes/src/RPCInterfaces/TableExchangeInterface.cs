/*
 * Result types for table import and query operations. An import summary holds an overall progress
 * status and, for each imported type name, counts of successful, warned and failed records. Query
 * completion args hold the number of records returned. Items is null until assigned.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Messages;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class ImportOperationSummary
    {
        public ImportOperationSummary ()
        {
        }

        public ProgressEventArgs.ProgressStatus Result { get; set; }
        public List<Item> Items { get; set; }

        public class Item
        {
            public Item()
            {
            }

            public string TypeName { get; set; }
            public int SuccessCount { get; set; }
            public int WarningCount { get; set; }
            public int FailedCount { get; set; }
        }
    }

    public class QueryCompletedEventArgs : EventArgs
    {
        public QueryCompletedEventArgs(int recordCount)
        {
            RecordCount = recordCount;
        }

        public int RecordCount { get; private set; }
    }
}
